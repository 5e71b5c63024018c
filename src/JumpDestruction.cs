/*
 * Acts on objects entering this trigger. Anything tagged EnemyRobot has its HealthManager health
 * set to zero. Anything tagged EnemyCar is destroyed, with CarDestructionEffect spawned at its
 * position.
 */
using UnityEngine;

public class JumpDestruction : MonoBehaviour
{
    public GameObject CarDestructionEffect;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
       if(other.gameObject.CompareTag("EnemyRobot"))
        {
            other.gameObject.GetComponent<UnityStandardAssets.Cameras.HealthManager>().currentHealth = 0;
        }
        if (other.gameObject.CompareTag("EnemyCar"))
        {
            DestroyCar(other.gameObject);
        }
    }
    public void DestroyCar(GameObject other)
    {
        // The effect uses identity rotation, not the car's rotation.
        GameObject.Instantiate(CarDestructionEffect, other.transform.position, Quaternion.identity);
        Destroy(other);
    }
}
