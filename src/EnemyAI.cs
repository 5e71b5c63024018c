using UnityEngine;
using UnityStandardAssets.Cameras;

/// <summary>
/// Chases the player within chaseRange and, within attackRange, stands and drains its health.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    public float chaseRange;
    public float attackRange;
    public float damagePerSecond = 10.0f;

    void Update()
    {
        ThidPersonExampleController player = FindObjectOfType<ThidPersonExampleController>();
        healthController health = player.GetComponent<healthController>();
        UnityEngine.AI.NavMeshAgent agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        float distance = Vector3.Distance(transform.position, player.transform.position);
        if (distance <= attackRange)
        {
            agent.SetDestination(transform.position);
            if (health.currentHealth > 0)
            {
                health.healthDeduct(damagePerSecond * Time.deltaTime);
                if (health.currentHealth <= 0)
                {
                    FindObjectOfType<hudscript>().playerGapCall();
                }
            }
        }
        else if (distance <= chaseRange)
        {
            agent.SetDestination(player.transform.position);
        }
    }
}
