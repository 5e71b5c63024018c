using UnityEngine;

public class ThidPersonExampleController : MonoBehaviour
{
}
