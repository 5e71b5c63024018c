using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
public class loadingScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // This always loads the gameplay scene; which level plays is whatever
        // Constants.selectedLevel holds.
        SceneManager.LoadSceneAsync("ArmyRobotGamePlay");
        FirebaseAnalytics.LogEvent("Loading_Screen", "Screen_Opened", 1);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
