using UnityEngine;
using UnityStandardAssets.Cameras;

/// <summary>
/// Damages the first enemy it reaches, other than the one that fired it, and is removed there.
/// </summary>
public class BulletScript : MonoBehaviour
{
    public GameObject fireSource;
    public float damage = 25.0f;

    private void OnTriggerEnter(Collider other)
    {
        HealthManager health = other.GetComponent<HealthManager>();
        if (health == null || other.gameObject == fireSource)
        {
            return;
        }
        health.currentHealth -= damage;
        Destroy(gameObject);
    }
}
