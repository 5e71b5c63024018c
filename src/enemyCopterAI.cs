using UnityEngine;

public class enemyCopterAI : MonoBehaviour
{
}
