using UnityEngine;

/// <summary>
/// One enemy copter placement in a level.
/// </summary>
public class EnemyCopterData : MonoBehaviour
{
}
