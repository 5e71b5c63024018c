using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// The player's health and its bar.
/// </summary>
public class healthController : MonoBehaviour
{
    public float currentHealth = 100.0f;
    public float totalHealth = 100.0f;
    public Image healthBar;

    public void healthDeduct(float amount)
    {
        currentHealth = System.Math.Max(0, currentHealth - amount);
        FindObjectOfType<hudscript>().UpdatHealthBar(currentHealth);
        healthBar.fillAmount = currentHealth / totalHealth;
    }
}
