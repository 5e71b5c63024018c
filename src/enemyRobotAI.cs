using UnityEngine;

public class enemyRobotAI : MonoBehaviour
{
}
