using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
public class levelInfo : MonoBehaviour
{
    public GameObject openState;
    public GameObject closedState;
    public int levelNumb;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

  public void StartGame()
    {
        FindObjectOfType<menus>().btnClicked.Play();
        // The level is stored before the load so the loading and gameplay scenes read the chosen
        // level.
        Constants.selectedLevel = levelNumb;     // Assigning Level
        FirebaseAnalytics.LogEvent("Level_Selection_Screen"+levelNumb, "BtnClick", 1);
        SceneManager.LoadSceneAsync("LoadingScene");
    }
}
