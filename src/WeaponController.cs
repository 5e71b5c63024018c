using UnityEngine;

/// <summary>
/// Keeps only the current weapon active.
/// </summary>
public class WeaponController : MonoBehaviour
{
    public int CurrentWeapon;
    public GameObject[] WeaponLists;

    void Update()
    {
        for (int i = 0; i < WeaponLists.Length; i++)
        {
            WeaponLists[i].SetActive(i == CurrentWeapon);
        }
    }
}
