/*
 * Tests for the menu scene and the Firebase demo, plus the GameTest base that the gameplay tests
 * share. Load resets every static that outlives a scene, registers the scene builders and builds
 * the scene. Do then passes commands to the host's Program.Run in order, and Find and Get look
 * objects up in the live scene. PlayerPrefs, Constants, Engine and Console are process-wide, so
 * the assembly attribute turns off parallel tests to keep them from sharing that state mid-run.
 * The tests cover startup, panels with their sounds and analytics, links, exit, purchases, level
 * buttons and level loading.
 */
using System.IO;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds scenes with the host's builders and drives them with its typed commands.</summary>
public abstract class GameTest
{
    /// <summary>Clears saves and statics, then loads the scene (Start runs on the first frame).</summary>
    protected static void Load(string scene, int level = 1)
    {
        // Each of these statics outlives a scene. Clearing them keeps one test's saves, analytics,
        // opened links, payments and ad state out of the next test.
        PlayerPrefs.DeleteAll();
        FirebaseAnalytics.logged.Clear();
        Application.openedURLs.Clear();
        Application.quitCalled = false;
        IAPPlugin.paid = false;
        ConsoliAds.Instance = new ConsoliAds();
        // A pause earlier in a test leaves timeScale at 0, and a scene reload does not reset it.
        Time.timeScale = 1;
        (Constants.selectedLevel, Constants.selectedMission, Constants.enemiesKilled) = (level, 1, 0);
        RobotTransformation.transformationMode = null;
        Scenes.Register();
        Engine.Load(scene);
    }

    protected static void Do(params string[] commands)
    {
        // Commands run synchronously. Only "frames" advances the engine, so calls and assertions
        // between frames see a still scene.
        foreach (var command in commands) Program.Run(command);
    }

    /// <summary>
    /// Throws when no object has that name, which the gameplay tests use to check that an object
    /// was removed.
    /// </summary>
    protected static GameObject Find(string name) => Program.Find(name);
    protected static T Get<T>() where T : Component => Object.FindObjectOfType<T>();
}

public class MenuTests : GameTest
{
    [Fact]
    public void MenuStartWipesSavesSetsUpPushAndResolutionEvenWhenPushFails()
    {
        // The empty id stands for a push setup that fails. The rest of Start must still clear the
        // saves and reset the resolution.
        foreach (var appId in new[] { "host-app", "" })
        {
            Load("menuScene");
            PlayerPrefs.SetInt("RemoveAds", 1);
            Get<menus>().clearPrefs = true;
            Get<SocialMediaHandler>().oneSignalAppId = appId;
            // Cleared first, so the assertion sees only the value set during this run.
            OneSignal.appId = null;
            // Set to 800 so that a reset to 1280 can be seen.
            Screen.width = 800;
            Do("frames 1");
            Assert.False(PlayerPrefs.HasKey("RemoveAds"));
            Assert.Equal(appId == "" ? null : appId, OneSignal.appId);
            Assert.Equal(1280, Screen.width);
        }
    }

    [Fact]
    public void PanelsOpenAndCloseWithSoundsAndEvents()
    {
        Load("menuScene");
        Do("frames 1", "call Play OnplayBtn");
        Assert.True(Find("LevelSelection").activeSelf);
        Assert.False(Find("Play").activeSelf);
        for (int m = 1; m <= 4; m++)
        {
            Do("call Menu onMission" + m);
            Assert.True(Find("Mission" + m).activeSelf);
            Assert.Equal(m, Constants.selectedMission);
        }
        Do("call Menu levelSelectionBack");
        Assert.False(Find("LevelSelection").activeSelf);
        Assert.True(Find("Play").activeSelf);
        Do("call Menu missionSelectionBack");
        // Six button sounds play across these seven presses.
        Assert.Equal(6, Get<menus>().btnClicked.plays);
        // Mission picks and missionSelectionBack log nothing, so only these three events are
        // expected, in this order.
        Assert.Equal(new[] { "Main_Menu_Screen Play_BtnClick=1", "Level_Selection_Screen Screen_Open=1", "Level_Selection_Screen Back_BtnClick=1" }, FirebaseAnalytics.logged);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Load("menuScene");
        Do("call Menu more_apps", "call Menu rate_us", "call Menu PrivacyPolicy");
        Assert.Equal(3, Application.openedURLs.Count);
        // The links are opened in the order pressed, so the third is the privacy policy.
        Assert.EndsWith("privacy.htm", Application.openedURLs[2]);
        Assert.Contains("Main_Menu_Screen RateUs_BtnClick=1", FirebaseAnalytics.logged);
    }

    [Fact]
    public void ExitNoClosesTheDialogAndYesEndsTheHost()
    {
        Load("menuScene");
        Do("call Menu OnExitPressed", "call Menu OnExitNo");
        Assert.False(Find("ExitDialogue").activeSelf);
        var output = new StringWriter();
        System.Console.SetOut(output);
        // Scripted input drives the host's own loop. The echoed "> show" never appears, which
        // shows Main stops reading once Exit Yes quits.
        System.Console.SetIn(new StringReader("call Menu OnExitPressed\ncall Menu OnExitYes\nshow\n"));
        Program.Main();
        // Restores a flushing standard output so later tests print to the console again.
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("[quit]", output.ToString());
        Assert.DoesNotContain("> show", output.ToString());
    }

    [Fact]
    public void PurchasesAnswerUnpaidAndGrantNothing()
    {
        Load("menuScene");
        // With IAPPlugin.paid false, none of the three purchase calls grants anything. Only two of
        // them log an event starting with "Inapp".
        Do("frames 1", "call Menu RemoveAdsPressed " + InAppConsoli.RemoveAdsProduct, "call Menu UnlockLevelsPressed " + InAppConsoli.UnlockLevelsProduct,
            "call SocialMedia RemoveAds " + InAppConsoli.RemoveAdsProduct);
        Assert.False(PlayerPrefs.HasKey("RemoveAds"));
        Assert.Equal(1, gameData.GetCurrentLevel());
        Assert.False(Find("Level2").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Equal(2, FirebaseAnalytics.logged.Count(e => e.StartsWith("Inapp")));
    }

    [Fact]
    public void PaidPurchasesRemoveAdsAndUnlockEveryLevelAtOnce()
    {
        Load("menuScene");
        // Taken from the first build, before "load menuScene" replaces the scene.
        var unloaded = Find("Level20").GetComponent<UnityEngine.UI.Button>();
        Do("load menuScene", "frames 1");
        IAPPlugin.paid = true;
        // Once payment succeeds, Remove Ads is saved and Unlock Levels raises progress straight to
        // 20.
        Do("call Menu RemoveAdsPressed " + InAppConsoli.RemoveAdsProduct, "call Menu UnlockLevelsPressed " + InAppConsoli.UnlockLevelsProduct);
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Equal(20, gameData.GetCurrentLevel());
        Assert.True(Find("Level20").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(Find("Lock#20").activeSelf);
        // The unlock only touches the scene now loaded, so the button from the replaced scene
        // stays locked.
        Assert.False(unloaded.interactable);
    }

    [Fact]
    public void LevelButtonsOpenUpToTheSavedProgress()
    {
        Load("menuScene");
        // Written before the first frame, so Start reads progress 3 when it opens the buttons.
        PlayerPrefs.SetInt("currentLevel", 3);
        Do("frames 1");
        var open = Enumerable.Range(1, 20).Where(i => Find("Level" + i).GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Equal(new[] { 1, 2, 3 }, open);
        Assert.False(Find("Lock#3").activeSelf);
        Assert.True(Find("Lock#4").activeSelf);
        // This handler sets saved progress to 10.
        Do("call Menu Checking_unlock_Button");
        Assert.Equal(10, gameData.GetCurrentLevel());
    }

    [Fact]
    public void ALevelButtonLoadsTheLevelThroughTheLoadingScene()
    {
        Load("menuScene");
        // Pressing Level1 selects level 1, and one frame reaches LoadingScene. Gameplay follows
        // after two more frames.
        Do("frames 1", "call Play OnplayBtn", "call Menu onMission1", "call Level2 StartGame", "call Level1 StartGame", "frames 1");
        Assert.Equal(1, Constants.selectedLevel);
        Assert.Equal("LoadingScene", Engine.sceneName);
        Do("frames 2");
        Assert.Equal("ArmyRobotGamePlay", Engine.sceneName);
        // Exactly one logged event equals the Level1 click.
        Assert.Single(FirebaseAnalytics.logged, "Level_Selection_Screen1 BtnClick=1");
    }

    [Fact]
    public void FirebaseDemoLogsItsEventsAndLoadsTheGooglePlayDemo()
    {
        Load("FirebaseDemo");
        // The float button's count rises by one on each press, 1 and then 2. The Google Play
        // button loads its scene after one frame.
        Do("call FirebaseDemo OnStringButtonClicked", "call FirebaseDemo OnFloatButtonClicked", "call FirebaseDemo OnFloatButtonClicked",
            "call FirebaseDemo OnGooglePlayButtonClicked", "frames 1");
        Assert.Equal(new[] { "StringButtonClicked Progress=100", "FloatButtonClicked Count=1", "FloatButtonClicked Count=2" }, FirebaseAnalytics.logged);
        Assert.Equal("GooglePlayGamesDemo", Engine.sceneName);
    }
}
