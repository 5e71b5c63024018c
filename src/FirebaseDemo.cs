/*
 * UI button handlers that log events through FirebaseManager, one with a fixed string and one with
 * a running count, plus a scene switch.
 */
using UnityEngine;
using UnityEngine.UI;


public class FirebaseDemo : MonoBehaviour
{
    private float clickCount;

    public void OnStringButtonClicked()
    {
        FirebaseManager.LogEvent("StringButtonClicked", "Progress", "100");
    }

    public void OnFloatButtonClicked()
    {
        // Incremented before logging, so the first click reports 1.
        clickCount++;
        FirebaseManager.LogEvent("FloatButtonClicked", "Count", clickCount);
    }

    public void OnGooglePlayButtonClicked()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("GooglePlayGamesDemo");
    }
}
