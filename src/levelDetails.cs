using UnityEngine;

/// <summary>
/// Per-level data loaded from Resources: player start pose, enemy placements, a timer and the
/// instruction text.
/// </summary>
public class levelDetails : MonoBehaviour
{
    public Transform player;
    public enemyData[] enemies;
    public EnemyCopterData[] enemyCopter;
    public float timer;
    public string mainString;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
