using UnityEngine;

/// <summary>
/// One enemy placement in a level: its position, and how far it chases and attacks.
/// </summary>
public class enemyData : MonoBehaviour
{
    public float followDistance;
    public float attackThreshold;
}
