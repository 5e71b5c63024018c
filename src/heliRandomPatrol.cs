using UnityEngine;

public class heliRandomPatrol : MonoBehaviour
{
}
