/*
 * Drives the main menu: inspector-assigned buttons call these public handlers, which play a click
 * sound, toggle panels (play button, level selection, mission panels, exit dialogue), log Firebase
 * Analytics events and pass store product ids to IAPPlugin. The mission handlers write the chosen
 * mission number into the static Constants.selectedMission for later code to read. Start runs once
 * before the handlers: it can wipe saved prefs, sets up OneSignal through SocialMediaHandler and
 * forces a 1280x720 fullscreen resolution.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
using UnityEngine.Advertisements;
public class menus : MonoBehaviour {

	public GameObject missionSelection;
	public GameObject levelSelection;
	public GameObject removeAdsMainBtn;
	public GameObject privacyPolicyButton;

	public Button playBtn;

	public GameObject mission1;
	public GameObject mission2;
	public GameObject mission3;
	public GameObject mission4;

	/// <summary>
	/// When ticked in the inspector, every PlayerPrefs key, including "RemoveAds", is deleted each
	/// time Start runs.
	/// </summary>
	public bool clearPrefs;

	public AudioSource btnClicked;
	public GameObject ExitDialogue;
	// Use this for initialization

	void Start ()
	{

		if(clearPrefs)
		{
			PlayerPrefs.DeleteAll();
		}

		if(PlayerPrefs.GetInt("RemoveAds")==0)
		{
		}
		
		// Any exception from the OneSignal setup is caught and dropped, so the resolution call
		// below still runs.
		try
		{
			SocialMediaHandler.Instance.InitOneSignal();
		}
		catch(System.Exception)
		{
		
		}



		Screen.SetResolution(1280, 720, true);
	}

	/// <summary>
	/// The product id string comes from the button's OnClick argument and goes unchanged to
	/// IAPPlugin.BuyProduct.
	/// </summary>
	public void RemoveAdsPressed(string my_removeAds)
	{
		
		IAPPlugin.BuyProduct(my_removeAds);

		FirebaseAnalytics.LogEvent("Inapp","Main_Menu_Screen_Remove_Ads_BtnClick",1);
	}

	public void UnlockLevelsPressed(string my_unlockLevels)
	{
		IAPPlugin.BuyProduct(my_unlockLevels);

		FirebaseAnalytics.LogEvent("Inapp","Level_Selection_Screen_UnlockLevels_BtnClick",1);
	}

	public void Checking_unlock_Button()
	{
		// Stores 10 in "currentLevel" directly, with no purchase step.
		PlayerPrefs.SetInt("currentLevel",10);
	}

	public void OnplayBtn()
	{
		btnClicked.Play();
		playBtn.gameObject.SetActive(false);
		levelSelection.SetActive(true);

		if(PlayerPrefs.GetInt("RemoveAds")==0)
		{
		}

		FirebaseAnalytics.LogEvent("Main_Menu_Screen","Play_BtnClick",1);
		FirebaseAnalytics.LogEvent("Level_Selection_Screen","Screen_Open",1);
	}

	/// <summary>
	/// Each onMissionN shows only its own panel and sets selectedMission to N (1 to 4); panels
	/// opened earlier stay active.
	/// </summary>
	public void onMission1()
	{
		btnClicked.Play();
		mission1.SetActive(true);
		Constants.selectedMission = 1;
	}
	public void onMission2()
	{
		btnClicked.Play();
		mission2.SetActive(true);
		Constants.selectedMission = 2;
	}
	public void onMission3()
	{
		btnClicked.Play();
		mission3.SetActive(true);
		Constants.selectedMission = 3;
	}
	public void onMission4()
	{
		btnClicked.Play();
		mission4.SetActive(true);
		Constants.selectedMission = 4;
	}
	public void more_apps()
	{
		btnClicked.Play();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		FirebaseAnalytics.LogEvent("Main_Menu_Screen","MoreApps_BtnClick",1);
	}
	public void rate_us()
	{
		btnClicked.Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.incredible.monster.robot.city.rescue.mission");
		FirebaseAnalytics.LogEvent("Main_Menu_Screen","RateUs_BtnClick",1);
	}

	public void OnExitPressed()
	{
		btnClicked.Play();

		if(PlayerPrefs.GetInt("RemoveAds")==0)
		{
		}
		ExitDialogue.SetActive(true);
		FirebaseAnalytics.LogEvent("Main_Menu_Screen","Exit_BtnClick",1);
	}

	public void OnExitYes()
	{
		Application.Quit();
		FirebaseAnalytics.LogEvent("Main_Menu_Screen","Exit_Yes_BtnClick",1);
	}

	public void OnExitNo()
	{
		btnClicked.Play();

		ExitDialogue.SetActive(false);
		FirebaseAnalytics.LogEvent("Main_Menu_Screen","Exit_No_BtnClick",1);
	}

	public void PrivacyPolicy()
	{
		Application.OpenURL("http://studio.example/privacy.htm");

		FirebaseAnalytics.LogEvent("Main_Menu_Screen","PrivacyPolicy_BtnClick",1);
	}

	/// <summary>
	/// Hides missionSelection, while levelSelectionBack hides levelSelection; both bring back the
	/// play button.
	/// </summary>
	public void missionSelectionBack()
	{
		btnClicked.Play();
		missionSelection.SetActive(false);
		playBtn.gameObject.SetActive(true);
	}
	public void levelSelectionBack()
	{
		levelSelection.SetActive(false);
		playBtn.gameObject.SetActive(true);
		FirebaseAnalytics.LogEvent("Level_Selection_Screen","Back_BtnClick",1);
	}
}
