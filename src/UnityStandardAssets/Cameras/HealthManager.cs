using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    /// <summary>
    /// An enemy's health. At 0 the enemy counts as killed, its reward goes to the HUD, and it is
    /// removed.
    /// </summary>
    public class HealthManager : MonoBehaviour
    {
        public float currentHealth = 100.0f;

        void Update()
        {
            if (currentHealth > 0)
            {
                return;
            }
            Constants.enemiesKilled++;
            hudscript hud = FindObjectOfType<hudscript>();
            hud.reward += hud.levelReward;
            hud.UpdateScore();
            hud.enemyGapCall();
            Destroy(gameObject);
        }
    }
}
