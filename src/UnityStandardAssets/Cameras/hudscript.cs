using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityStandardAssets.Cameras;
using Firebase.Analytics;
namespace UnityStandardAssets.Cameras
{
public class hudscript : MonoBehaviour
{
    public GameObject crosshair , gameScreen , pauseScreen , rateScreen , levelFailed , levelComplete , missionDetails;      // let the Screens active or deactive according to the game flow
    /// <summary>
    /// This is static, so its value outlives this HUD. Start reloads it from PlayerPrefs on every
    /// gameplay scene.
    /// </summary>
    public static int jumpcount;
    public GameObject bikeControls, robotControls, carControls, heliControls;
    public GameObject JumpPanel,JumpRewardedButton;
    public int reward , levelReward;
    public float totalTime = 100.0f , totalHealth = 100.0f , remTime ;
    public AudioSource btnClicked , completeSound , failedSound , rewardSound , hitSound;        // write sounds from inspector of the respective sound type to play later

    public Text completeReward;        // write the text from the inspector which have to be shown at the Level complete Screen
    public Text hudtext;          // write the text from the inspector which have to be shown at Gameplay Screen
    public Text weaponText;          // write the text  to set the weapon bullets number 

    public Image timeBar;            // write the image used as a time left bar from inspector
    public Image healthBar;            // write the image used as a healthbar from inspector
    public GameObject[] GamePlayObjects;            // write the All UI , buttons from inspector which is active in gameplay that needs to be deactivated when player kill by an enemy and displaying the level fails screen
    public Text JumpText;
    private int currentWeapon;
    private WeaponController weaponManager;

    public GameObject lookText, moveText, Arrows, moveImage, miniMap, SwipeHand;
    public GameObject touchToMove, touchToLook;
    public GameObject player , crossHair;   // write the player object from inspector to which the script is attached
    public Camera mainCamera;
    public Transform [] bulletSpawnPoints;               // write the bullets transforms from where the bullets are spawned
    public GameObject bulletPrefab;                      // write the bullet gameobject from inspector which have to be fired
    public GameObject JumpButton;
    private IEnumerator runningTimer;
    /// <summary>
    /// This subscribes to a static event and is paired with the removal in OnDisable. Without that
    /// pair, a disabled or destroyed HUD would still receive reward callbacks.
    /// </summary>
    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += Jump_WatchVideoReward;
    }

    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= Jump_WatchVideoReward;        
    }

    // Use this for initialization
    void Start ()
    {
            // A missing "RemoveAds" key reads as 0, so ads stay on unless removal was saved.
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
                ConsoliAds.Instance.HideBanner();
        
        // The count persists through PlayerPrefs. With no saved key it starts at 3, and that
        // default is not written until the first jump.
        if (PlayerPrefs.HasKey("jumpCounter"))
        {
            jumpcount = PlayerPrefs.GetInt("jumpCounter");
            JumpText.text = "Jumps = " + jumpcount;
        }
        else
        {
            jumpcount = 3;
            JumpText.text = "Jumps = " + jumpcount;
        }

        Camera.main.enabled = true ; 
        RobotTransformation.isTransformed = false ; 
	   // This resets the global time scale and the transformation flag, so a freshly loaded level
	   // starts unpaused and ShowUI picks the robot controls.
	   Time.timeScale = 1.0f;
       robotControls.SetActive(true);
                    bikeControls.SetActive(false);
        carControls.SetActive(false);
        heliControls.SetActive(false);

        // Level 1 has unlimited jumps, so the ad button only appears on later levels once the
        // count reaches zero.
        if (Constants.selectedLevel==1||jumpcount>0)
        {
            JumpRewardedButton.SetActive(false);
        }
        else
        {
            JumpRewardedButton.SetActive(true);
        }
        if (Constants.selectedLevel == 1)
        {
            JumpText.text = "Jumps = Unlimited";
        }
   
        weaponManager = FindObjectOfType<WeaponController>();

        // The gameplay scene starting marks the end of the loading screen, so both events are
        // logged here.
        FirebaseAnalytics.LogEvent("Loading_Screen", "Screen_Closed", 1);
        FirebaseAnalytics.LogEvent("Gameplay_Screen", "Screen_Opened", 1);

    }
    IEnumerator touchDisplayDisable()
    {
        yield return new WaitForSeconds(5f);
       
        lookText.GetComponent<Text>().enabled = false;
        moveText.GetComponent<Text>().enabled = false;
       
    }

    public void onMenuPressed()
    {
        btnClicked.Play();                                               //playing the button sound
        if(PlayerPrefs.GetInt("RemoveAds") == 0)
        ConsoliAds.Instance.ShowInterstitial(1);
        // Time.timeScale is global and survives scene loads, so leaving from the pause screen
        // would otherwise start the menu frozen.
        Time.timeScale = 1.0f ;                                          // Make time normal to avoid infinite issue
        SceneManager.LoadSceneAsync("menuScene");       // Loads the menu scene on button pressed
    }


	/// <summary>
	/// This wraps to the first weapon after the last one. For example, with 3 weapons, index 2 goes
	/// to 0.
	/// </summary>
	public void ChangeWeapon()
    {
        weaponManager.CurrentWeapon++;
        if (weaponManager.CurrentWeapon >= weaponManager.WeaponLists.Length)
        {
            weaponManager.CurrentWeapon = 0;
        }
    }


    public void onNextPressed()
    {
        btnClicked.Play();                                // playing the button sound
        // Level 20 is the cap; pressing Next on level 20 reloads level 20.
        if (Constants.selectedLevel < 20) { Constants.selectedLevel++; }
        SceneManager.LoadSceneAsync("LoadingScene");    
        FirebaseAnalytics.LogEvent("Gameplay_Screen", "Next_BtnClick", 1);

    }

    public void onRetryPressed()                           // Reload the current Scene on retry Btn Pressed
    {
        btnClicked.Play();
        // The loading scene reloads gameplay with selectedLevel unchanged, which restarts the same
        // level.
        SceneManager.LoadSceneAsync("LoadingScene");  
        FirebaseAnalytics.LogEvent("Gameplay_Screen", "Restart_BtnClick", 1);
    }

    public void onZoomPressed()                       // Make the crosshair image active for zooming to aim the shoot at enemies.
    {
        btnClicked.Play();
        crosshair.SetActive(true);
        FindObjectOfType<RotateCamera>().enabled = false;
    }

    public void ResumeGame()                            // This Function is called when player resumes the game , it makes timer going / normal 
    {
        btnClicked.Play();
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
            ConsoliAds.Instance.HideBanner();
        Time.timeScale = 1.0f;
        pauseScreen.SetActive(false);
        gameScreen.SetActive(true);
        FirebaseAnalytics.LogEvent("Gameplay_Screen", "Resume_BtnClick", 1);

    }
    public void PauseGame()                             // Pausing the game if paused 
    {
        btnClicked.Play();
        if(PlayerPrefs.GetInt("RemoveAds")==0)
        { ConsoliAds.Instance.ShowInterstitial(3);
        ConsoliAds.Instance.ShowBanner(0);
        }
        // A time scale of 0 also halts the WaitForSeconds coroutines (timer, gap checks, jump
        // cooldown), because they run on scaled time.
        Time.timeScale = 0.0f;
        pauseScreen.SetActive(true);
        gameScreen.SetActive(false);
        FirebaseAnalytics.LogEvent("Gameplay_Screen", "Pause_BtnClick", 1);
        FirebaseAnalytics.LogEvent("Gameplay_Screen", "Panel_Opened", 1);
    }


    public void RemoveAdsPressed(string my_removeAds)       // from IAP button.
    {
        FirebaseAnalytics.LogEvent("Inapp", "Gameplay_Screen_Remove_Ads_BtnClick", 1);
    }
        public void OnJumpHandler()

        {
            // When the player is out of jumps on level 2 or later, this freezes time, hides the
            // controls and offers the refill panel.
            if(Constants.selectedLevel >=2 && jumpcount == 0)
            {
                Time.timeScale = 0;
                HideUI();
                    JumpPanel.SetActive(true);
                JumpRewardedButton.SetActive(false);
            }
           
        }
    /// <summary>
    /// This refills to 3 both in memory and in PlayerPrefs, and restores time and controls left
    /// frozen by the jump panel.
    /// </summary>
    public void Jump_WatchVideoReward()
    {
        Time.timeScale = 1.0f;
        ShowUI();
        JumpPanel.SetActive(false);
        JumpRewardedButton.SetActive(false);
        PlayerPrefs.SetInt("jumpCounter", 3);
        jumpcount = 3;
        JumpText.text = "Jumps = " + jumpcount;
    }

    /// <summary>
    /// Declining the refill resumes play with zero jumps and keeps the ad button visible for later.
    /// Nothing is written to PlayerPrefs.
    /// </summary>
    public void Jump_WatchVideoReward_back()
    {
        Time.timeScale = 1.0f;
        ShowUI();
        JumpPanel.SetActive(false);
        JumpRewardedButton.SetActive(true);
        jumpcount = 0;
        JumpText.text = "Jumps = " + jumpcount;
    }
    /// <summary>
    /// On levels 2 and up each call spends one jump and saves the count under "jumpCounter", so it
    /// carries over to later levels and sessions. Level 1 only gets the button cooldown.
    /// </summary>
    public void jumpFuncCounter()
    {
            if (Constants.selectedLevel >= 2) 
        { 
            if(jumpcount==0)
            {
                Time.timeScale = 0;
                HideUI();
                JumpPanel.SetActive(true);
                JumpRewardedButton.SetActive(true);
                jumpcount = 0;
            }
            else { jumpcount--; }
                PlayerPrefs.SetInt("jumpCounter", jumpcount);
            if(jumpcount == 0)
            {
                JumpRewardedButton.SetActive(true);
            }
            JumpText.text = "Jumps = " + jumpcount;

            // The count stops at zero, and the label never shows less than 0.
            if (jumpcount < 0)
            {
                JumpText.text = "Jumps = " + 0;
            }
            if (Constants.selectedLevel == 1)
            {
                JumpText.text = "Jumps = Unlimited";
            }
            }
        // Every jump press, on any level, locks the jump button for the fillBar cooldown.
        StartCoroutine(fillBar());

    }

    /// <summary>
    /// Jumps are refilled as soon as the ad is shown, not when it finishes. The completion event
    /// then calls the same refill again, which just sets the count to 3 a second time. If no
    /// rewarded video is ready, an interstitial grants the same refill.
    /// </summary>
    public void ShowRewardedVideoAd()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(4))
        {
            ConsoliAds.Instance.ShowRewardedVideo(4);
            Jump_WatchVideoReward();
            ConsoliAds.Instance.LoadRewarded(4);
        }
        else if (ConsoliAds.Instance.IsInterstitialAvailable(0))
        {

            ConsoliAds.Instance.ShowInterstitial(0);
            Jump_WatchVideoReward();

        }
            // A rewarded reload is requested on every call, including when neither ad was
            // available.
            ConsoliAds.Instance.LoadRewarded(4);
    }


    public void OnDonePressed()                             // Reseleting the game to its normal state e.g Enemy firing , player falling from height 
    {
        btnClicked.Play();                                 // Playing the button sound
        gameScreen.SetActive(true);
        missionDetails.SetActive(false);
        miniMap.SetActive(true);
       
        moveText.SetActive(true);
        lookText.SetActive(true);
        if (gameData.GetFirstTimeStatus() == 0)
        {
            SwipeHand.SetActive(true);
            StartCoroutine(SwipeHandDisableWait());
        }
        StartCoroutine(runningTimer = timer());
        StartCoroutine(touchDisplayDisable());
        enemyCopterAI[] enemyCopters = FindObjectsOfType<enemyCopterAI>();              // Following code enables all the scripts disable while mission display Time
        foreach(enemyCopterAI copter in enemyCopters)
        {   
            copter.enabled = true;
            copter.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        }

        EnemyAI[] enemies = FindObjectsOfType<EnemyAI>();
        foreach(EnemyAI enemy in enemies)
        {
            enemy.enabled = true;
            enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
            enemy.GetComponent<heliRandomPatrol>().enabled = true;
        }
    }

    IEnumerator SwipeHandDisableWait()
    {
        yield return new WaitForSeconds(2);
        SwipeHand.SetActive(false);
        gameData.SetFirstTimeStatus();
    }

    public void DisplayLevelComplete()                        // Code to make Level complete screen Visible 
    {
        Time.timeScale = 1.0f;                                // Setting to normal so that interstitial don't got displayed with Time stop 
        if (PlayerPrefs.GetInt("RemoveAds") == 0) 
        {
            ConsoliAds.Instance.ShowInterstitial(2);
        }
        completeSound.Play();
        // Remaining robots are deactivated so they no longer act behind the complete screen.
        enemyRobotAI[] enemyArmy = FindObjectsOfType<enemyRobotAI>();
        foreach(enemyRobotAI robot in enemyArmy)
		{
			robot.gameObject.SetActive(false);
		}
        levelComplete.SetActive(true);
        gameScreen.SetActive(false);
        StopCoroutine(runningTimer);                          // The level is won, so time can no longer run out
        UpdateCompleteScore();
        // Progress only advances when the finished level is the furthest unlocked one. For
        // example, with current level 4, replaying level 2 leaves 4, while finishing level 4 makes
        // it 5.
        if(Constants.selectedLevel == gameData.GetCurrentLevel())
        {
            gameData.SetCurrentLevel(Constants.selectedLevel + 1);
        }
        // The mission follows the new current level: 6–10 gives 2, 11–15 gives 3, 16–20 gives 4.
        // Finishing level 5 therefore moves to mission 2.
        if(Constants.selectedMission == gameData.GetCurrentMission())
        {
            if(gameData.GetCurrentLevel() > 5 && gameData.GetCurrentLevel() <= 10)
            {
                gameData.SetCurrentMission(2);
            }
            if(gameData.GetCurrentLevel() > 10 && gameData.GetCurrentLevel() <= 15)
            {
                gameData.SetCurrentMission(3);
            }
            if(gameData.GetCurrentLevel() > 15 && gameData.GetCurrentLevel() <= 20)
            {
                gameData.SetCurrentMission(4);
            }
        }
        FirebaseAnalytics.LogEvent("Gameplay_Screen", "LevelComplete_Panel_Opened", 1);
        FirebaseAnalytics.LogEvent("Level_Progression" + Constants.selectedLevel, "Completed", 1);
    }

    public void DisplayLevelFailed()                         // Code to make Level failed screen Visible 
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(2);
        }
        failedSound.Play();
        gameScreen.SetActive(false);
        levelFailed.SetActive(true);

        // Enemies here are only stopped (scripts and agents disabled), not deactivated, and the
        // time scale is left unchanged.
        EnemyAI[] enemies = FindObjectsOfType<EnemyAI>();
        enemyCopterAI[] enemyCopters = FindObjectsOfType<enemyCopterAI>();
        foreach (EnemyAI enemy in enemies)
        {
            enemy.enabled = false;
            enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        }

        foreach (enemyCopterAI copter in enemyCopters)
        {
            copter.enabled = false;
            copter.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        }


        FirebaseAnalytics.LogEvent("Gameplay_Screen", "LevelFail_Panel_Opened", 1);
        FirebaseAnalytics.LogEvent("Level_Progression" + Constants.selectedLevel, "Failed", 1);
    }


    public void UpdatHealthBar(float currentHealth)         // Updating health bar on player attack or in do damage
    {
        if(currentHealth <= 30.0f && currentHealth > 0.0f && gameData.GetSoundStatus() == 1)
        {
        }
        // The time-out path zeroes health itself, after the count is over, and must run on to the failed screen.
        if(currentHealth <= 0.0f && remTime > 0)
        {
            StopCoroutine(runningTimer);                    // Stops time if health is finished
        }
    }

    public void UpdateCompleteScore()
    {
        completeReward.text = reward.ToString();            // Updating reward text
        gameData.SetRewardCoin(gameData.GetRewardCoin() + reward);
    }

    public void UpdateScore()
    {
        hudtext.text = reward.ToString();                   // Updating reward text
    }
    /// <summary>
    /// This counts down once per scaled second, so pausing stops the clock.
    /// </summary>
    IEnumerator timer()
    {
        remTime = totalTime;            
        while (remTime > 0)                              // Updates time and time bar till time reaches 0
        {
            yield return new WaitForSeconds(1.0f);
            remTime--;
            UpdateTimerBar(remTime);
            if (remTime < 10 && remTime > 0 && gameData.GetSoundStatus() == 1)
            {
            }
        }
        if(gameData.GetSoundStatus() == 1)
        {
            FindObjectOfType<ThidPersonExampleController>().GetComponent<healthController>().healthDeduct(100);      // Time end and player health finishes so mission fails
            yield return new WaitForSeconds(2.0f);
            DisplayLevelFailed();                        // Display Mission Failed
        }
    }
    public void UpdateTimerBar(float time)                      // Updates time bar
    {
        // totalTime must be above zero. For example, 25 remaining of 100 gives a fill of 0.25.
        timeBar.fillAmount = time / totalTime;
    }
    public void PunchBtnPressed()                               // Plays punch animation on button pressed
    {
        player.GetComponent<Animator>().SetTrigger("punch");
    }
    public void KickBtnPressed()                                // Plays Kick animation on button pressed
    {
        player.GetComponent<Animator>().SetTrigger("kick");
    }

    public void HideUI()
    {
        for (int i = 0;i < GamePlayObjects.Length; i++)
        {
            GamePlayObjects[i].SetActive(false) ;
        }
        robotControls.SetActive(false);
        bikeControls.SetActive(false);
        carControls.SetActive(false);
        heliControls.SetActive(false);
    }
    public void ShowUI()
    {
        for (int i = 0; i < GamePlayObjects.Length; i++)
        {
            GamePlayObjects[i].SetActive(true);
        }
        if (RobotTransformation.isTransformed)
        {
            robotControls.SetActive(false);



            // For an unrecognised mode, all control sets other than the robot's keep whatever
            // state they had.
            if (RobotTransformation.transformationMode == "bike")
            {
                bikeControls.SetActive(true);
                carControls.SetActive(false);
                heliControls.SetActive(false);
            }
            else if(RobotTransformation.transformationMode == "car")
            {
                bikeControls.SetActive(false);
                carControls.SetActive(true);
                heliControls.SetActive(false);
            }
            else if (RobotTransformation.transformationMode == "heli")
            {
                bikeControls.SetActive(false);
                carControls.SetActive(false);
                heliControls.SetActive(true);
            }

        }
        else if (!RobotTransformation.isTransformed)
        {
            robotControls.SetActive(true);
            bikeControls.SetActive(false);
            carControls.SetActive(false);
            heliControls.SetActive(false);
        }
    }

    public void DoFire()                                        // Setting the bullet to fire one by one and destroying it after 5sec
    {
        RaycastHit shot;
       // The crosshair's transform position is used as a screen-space point for the ray.
       Ray ray = mainCamera.ScreenPointToRay(crossHair.transform.position);

        foreach (Transform bulletSpawnPoint in bulletSpawnPoints)
        {
            var bullet = Instantiate(bulletPrefab, bulletSpawnPoint.position, bulletSpawnPoint.rotation);
            bullet.GetComponent<BulletScript>().fireSource = this.gameObject;
            // A bullet only gets velocity when the ray hits something within 10000 units.
            // Otherwise it stays at its spawn point until destroyed.
            if (Physics.Raycast(ray.origin, ray.direction, out shot, 10000))
            {
                bullet.transform.LookAt(shot.point);
                // With the default fixedDeltaTime of 0.02, the speed is 5000 × 0.02 = 100 units
                // per second.
                bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * 5000 * Time.fixedDeltaTime;
            }

            Destroy(bullet, 5.0f);
        }
    }

    public void enemyGapCall()                                  // This Function is called when a human damages a enemy
    {
        StartCoroutine(enemyGap());
    }

    public void playerGapCall()                                 // This Function is called when a enemy damages a human
    {
        StartCoroutine(playerGap());
    }
    IEnumerator enemyGap()
    {
        yield return new WaitForSeconds(2.0f);                     // wait for 2 second so that the enemy fall at last.
        // The level completes only when the kill count exactly equals the total. This is checked 2
        // seconds after each call while the complete screen is hidden, so two kills close together
        // complete the level once.
        if(Constants.enemiesKilled == Constants.totalEnemies && !levelComplete.activeSelf)     // When all enemies get killed
        {
            Constants.levelComplete = true;
            FindObjectOfType<hudscript>().DisplayLevelComplete();   // show level complete Screen
        }
    }

    IEnumerator playerGap()
    {
        yield return new WaitForSeconds(2.0f);                     // wait for 2 second so that the player fall at last.
        FindObjectOfType<hudscript>().DisplayLevelFailed();       // show level failed screen
    }
    IEnumerator fillBar()
    {
        // The cooldown uses scaled time, so a pause stretches it.
        JumpButton.GetComponent<Button>().interactable = false;
        yield return new WaitForSeconds(2.5f);
        JumpButton.GetComponent<Button>().interactable = true;
    }
}
}
