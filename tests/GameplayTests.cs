/*
 * Tests for the gameplay scene. Each test loads ArmyRobotGamePlay at a chosen level through the
 * shared GameTest helpers, drives it with host commands, and then checks HUD fields, saved prefs,
 * the static Constants and the poses of objects. Only Load clears saves and statics, so any Play
 * call starts clean. A retry or next press inside a test reloads the scene but keeps PlayerPrefs,
 * which lets tests check what survives a reload. The commands are "frames", "call", "put", "aim",
 * "drag" and "release", and they run strictly in order, so each assertion sees everything done
 * before it.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;
using Object = UnityEngine.Object;

public class GameplayTests : GameTest
{
    /// <summary>
    /// Evaluated on every use, so after a retry or next reload it finds the HUD of the scene now
    /// loaded.
    /// </summary>
    static hudscript Hud => Get<hudscript>();
    /// <summary>
    /// Only objects carrying EnemyAI count, and the list is queried again on each use, so objects
    /// that have been removed drop out of it.
    /// </summary>
    static GameObject[] Enemies => Object.FindObjectsOfType<EnemyAI>().Select(e => e.gameObject).ToArray();

    /// <summary>
    /// Loads the level, runs one frame so every Start method runs, and then presses Done. Passing
    /// done as false leaves the level in its state before Done.
    /// </summary>
    static void Play(int level, bool done = true)
    {
        Load("ArmyRobotGamePlay", level);
        Do("frames 1");
        if (done) Do("call HUD OnDonePressed");
    }

    [Fact]
    public void TheLevelFileSpawnsThePlayerEnemiesTotalsTextAndTime()
    {
        Load("ArmyRobotGamePlay", 9);
        // The player is moved before the first frame, so returning to the origin shows that Start
        // places it from the level file.
        Find("Player").transform.position = new Vector3(5, 0, 5);
        Do("frames 1");
        Assert.Equal(0, Find("Player").transform.position.magnitude);
        // Compared as ToString text, which rounds to two decimals, in the order FindObjectsOfType
        // returns the enemies.
        Assert.Equal(new[] { "(0, 0, 15)", "(-4, 0, 20)", "(4, 0, 25)" }, Enemies.Select(e => e.transform.position.ToString()));
        Assert.All(Object.FindObjectsOfType<EnemyAI>(), e => Assert.Equal((22f, 3f), (e.chaseRange, e.attackRange)));
        Assert.Equal(3, Constants.totalEnemies);
        Assert.Equal("Destroy all 3 enemy robots before the time runs out.", Find("Instructions").GetComponent<Text>().text);
        Assert.Equal(140, Hud.totalTime);
    }

    [Fact]
    public void DoneSwitchesEnemiesOnAndStartsTheTimerAndHints()
    {
        Play(1, false);
        // Level 1 shows unlimited jumps and no refill button even before Done.
        Assert.Equal("Jumps = Unlimited", Hud.JumpText.text);
        Assert.False(Hud.JumpRewardedButton.activeSelf);
        Do("call HUD OnDonePressed", "frames 100");
        Assert.All(Object.FindObjectsOfType<EnemyAI>(), e => Assert.True(e.enabled));
        // Checked to three decimals, so changing the frame step or level 1's time moves this
        // value.
        Assert.Equal(58f / 60, Hud.timeBar.fillAmount, 3);
        Assert.False(Hud.SwipeHand.activeSelf);
        // The first Done stores the first-time status that the hint flow reads.
        Assert.Equal(1, gameData.GetFirstTimeStatus());
        Assert.True(Hud.lookText.GetComponent<Text>().enabled);
        Do("frames 150");
        // After 150 more frames both look and move hints are hidden.
        Assert.False(Hud.lookText.GetComponent<Text>().enabled || Hud.moveText.GetComponent<Text>().enabled);
        // A retry passes through LoadingScene. "frames 3" covers leaving this scene, leaving
        // LoadingScene and running Start again. The saved first-time status survives, so the swipe
        // hand stays hidden.
        Do("call HUD onRetryPressed", "frames 3", "call HUD OnDonePressed");
        Assert.False(Hud.SwipeHand.activeSelf);
    }

    [Fact]
    public void PauseResumeMenuNextAndRetry()
    {
        Play(20);
        // Pausing right after Done freezes time: over 100 frames the bar stays full.
        Do("call HUD PauseGame", "frames 100");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Hud.pauseScreen.activeSelf);
        Assert.Equal(1, Hud.timeBar.fillAmount);
        Do("call HUD ResumeGame", "frames 50");
        Assert.False(Hud.pauseScreen.activeSelf);
        Assert.True(Hud.timeBar.fillAmount < 1);
        // Level 20 is the last of the 20 menu levels, so Next keeps selectedLevel at 20 and still
        // goes to LoadingScene.
        Do("call HUD onNextPressed", "frames 1");
        Assert.Equal((20, "LoadingScene"), (Constants.selectedLevel, Engine.sceneName));
        Play(3);
        // From level 3, Next raises selectedLevel to 4. Three frames reach gameplay again: one
        // frame to LoadingScene and two more to ArmyRobotGamePlay.
        Do("call HUD onNextPressed", "frames 3");
        Assert.Equal((4, "ArmyRobotGamePlay"), (Constants.selectedLevel, Engine.sceneName));
        Do("call HUD onRetryPressed", "frames 1");
        Assert.Equal((4, "LoadingScene"), (Constants.selectedLevel, Engine.sceneName));
        Play(4);
        // Going to the menu from a paused game has to put timeScale back to 1.
        Do("call HUD PauseGame", "call HUD onMenuPressed", "frames 1");
        Assert.Equal(("menuScene", 1f), (Engine.sceneName, Time.timeScale));
    }

    [Fact]
    public void JumpsAreSpentAndSavedWithACooldownUntilTheRefillPanel()
    {
        Play(2);
        // Two presses in the same frame both count. jumpCounter then reads 2, and two more presses
        // below bring the text to 0.
        Do("call JumpButton jumpFuncCounter", "call JumpButton jumpFuncCounter");
        Assert.Equal(2, PlayerPrefs.GetInt("jumpCounter"));
        // 124 frames after the presses the button is still locked. The next step waits one more
        // frame before pressing again.
        Do("frames 124");
        Assert.False(Hud.JumpButton.GetComponent<Button>().interactable);
        Do("frames 1", "call JumpButton jumpFuncCounter", "frames 125", "call JumpButton jumpFuncCounter");
        Assert.Equal("Jumps = 0", Hud.JumpText.text);
        Assert.True(Hud.JumpRewardedButton.activeSelf);
        // With no jumps left, OnJumpHandler pauses the game, opens the refill panel and hides the
        // jump button.
        Do("call HUD OnJumpHandler");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Hud.JumpPanel.activeSelf);
        Assert.False(Find("JumpButton").activeSelf);
        // Going back resumes the game and restores both buttons without granting any jumps.
        Do("call HUD Jump_WatchVideoReward_back");
        Assert.Equal((1f, "Jumps = 0"), (Time.timeScale, Hud.JumpText.text));
        Assert.True(Hud.JumpRewardedButton.activeSelf && Find("JumpButton").activeSelf);
        // The spent count lives in PlayerPrefs, which a retry does not clear, so the level still
        // starts with 0 jumps.
        Do("call HUD onRetryPressed", "frames 3");
        Assert.Equal("Jumps = 0", Hud.JumpText.text);
        Assert.True(Hud.JumpRewardedButton.activeSelf);
        // With 0 jumps, a press after Done opens the panel again and leaves jumpCounter at 0.
        Do("call HUD OnDonePressed", "call JumpButton jumpFuncCounter");
        Assert.Equal((0, true), (PlayerPrefs.GetInt("jumpCounter"), Hud.JumpPanel.activeSelf));
    }

    [Fact]
    public void RefillsComeFromARewardedVideoElseAnInterstitial()
    {
        Play(2);
        // Sets the static count directly, so the refill can be checked without spending jumps
        // first.
        hudscript.jumpcount = 0;
        Do("call HUD OnJumpHandler", "call HUD ShowRewardedVideoAd");
        // The rewarded video grants 3 jumps, writes the same 3 to jumpCounter and unpauses the
        // game.
        Assert.Equal((3, 3, 1f), (hudscript.jumpcount, PlayerPrefs.GetInt("jumpCounter"), Time.timeScale));
        Assert.True(ConsoliAds.Instance.IsRewardedVideoAvailable(4));
        int videos = 0;
        System.Action watched = () => videos++;
        // The completed event is static and outlives Load, which only replaces Instance. The
        // handler is removed right after the call so it cannot count videos in later tests.
        ConsoliAds.onRewardedVideoAdCompletedEvent += watched;
        Do("call HUD ShowRewardedVideoAd");
        ConsoliAds.onRewardedVideoAdCompletedEvent -= watched;
        Assert.Equal(1, videos);
    }

    [Fact]
    public void LevelOneJumpsAreUnlimited()
    {
        Play(1);
        // On level 1, presses neither save a count nor open the refill panel.
        Do("call JumpButton jumpFuncCounter", "frames 125", "call JumpButton jumpFuncCounter", "call HUD OnJumpHandler");
        Assert.False(PlayerPrefs.HasKey("jumpCounter"));
        Assert.Equal("Jumps = Unlimited", Hud.JumpText.text);
        Assert.False(Hud.JumpPanel.activeSelf);
    }

    [Fact]
    public void BulletsGoWhereTheCrosshairPointsAndDamageEnemies()
    {
        Play(1);
        // After the fire button's shot the single enemy is at 50 health. The direct shot that
        // follows takes it to 25.
        Do("call FireButton DoFire", "frames 10");
        var enemy = Enemies.Single().GetComponent<HealthManager>();
        Assert.Equal(50, enemy.currentHealth);
        Do("call Player bulletInstantiate", "frames 10");
        Assert.Equal(25, enemy.currentHealth);
        // Firing has turned the player to face along +z.
        Assert.True(Find("Player").transform.forward.z > 0.99f);
        // "aim 0 0" puts the crosshair at the screen's corner, so neither shot hits and health
        // stays at 25.
        Do("aim 0 0", "call Player bulletInstantiate", "call FireButton DoFire", "frames 10");
        Assert.Equal(25, enemy.currentHealth);
        // Two presses show the rocket and hide the gun. A third press brings CurrentWeapon back to
        // 0.
        Do("call HUD ChangeWeapon", "call HUD ChangeWeapon", "frames 1");
        Assert.True(Find("Rocket").activeSelf && !Find("Gun").activeSelf);
        Do("call HUD ChangeWeapon", "call HUD PunchBtnPressed", "call HUD KickBtnPressed");
        Assert.Equal(0, Get<WeaponController>().CurrentWeapon);
        // The Animator records triggers in order, so punch must come before kick.
        Assert.Equal(new[] { "punch", "kick" }, Get<Animator>().triggers);
    }

    [Fact]
    public void ZoomTogglesCrosshairOrbitPoseButtonsAndMarker()
    {
        Play(1);
        // Zooming in shows the crosshair, stops orbiting, hides the vehicle buttons, pulls the
        // camera to z = -2 and shows the marker.
        Do("call MainCamera onZoomPressed", "frames 25");
        Assert.True(Hud.crosshair.activeSelf);
        Assert.False(Get<RotateCamera>().enabled || Find("BikeButton").activeSelf);
        Assert.Equal(-2, Hud.mainCamera.transform.position.z);
        Assert.True(Find("RedMarker").activeSelf);
        Assert.InRange(Find("RedMarker").transform.localScale.y, 0.48f, 0.9f);
        // Zooming out recenters the crosshair to x = 640, half of the 1280-pixel screen, even
        // though it was aimed at 100. It also hides the crosshair and returns the camera to z =
        // -5.
        Do("aim 100 100", "call MainCamera onZoomPressed", "frames 1");
        Assert.Equal((640f, false), (Hud.crosshair.transform.position.x, Hud.crosshair.activeSelf));
        Assert.True(Get<RotateCamera>().enabled && Find("HeliButton").activeSelf);
        Assert.Equal(-5, Hud.mainCamera.transform.position.z);
        // The HUD's own zoom handler toggles the same state back on.
        Do("call HUD onZoomPressed");
        Assert.True(Hud.crosshair.activeSelf && !Get<RotateCamera>().enabled);
    }

    [Fact]
    public void TransformButtonsPickTheControls()
    {
        Play(1);
        foreach (var mode in new[] { "bike", "car", "heli", "robot" })
        {
            Do("call BikeButton OnTransformPressed " + mode);
            // Single fails if no panel or more than one panel is shown. For "heli" the one
            // expected is "HeliControls".
            var shown = new[] { "RobotControls", "BikeControls", "CarControls", "HeliControls" }.Where(c => Find(c).activeSelf);
            Assert.Equal(char.ToUpper(mode[0]) + mode.Substring(1) + "Controls", shown.Single());
        }
    }

    [Fact]
    public void KillingEveryEnemyCompletesTheLevelWithProgressAndCoins()
    {
        Play(5);
        Assert.Equal(2, Constants.totalEnemies);
        // Standing at (6, 0, 10) blows up the enemy car. Find throws once the car is gone, and the
        // explosion clone is left active.
        Do("put Player 6 0 10", "frames 1");
        Assert.True(Find("CarExplosion(Clone)").activeSelf);
        Assert.Throws<System.Exception>(() => Find("EnemyCar"));
        // Saved progress is set to the level being played, so completing it is allowed to advance.
        gameData.SetCurrentLevel(5);
        // Standing at (0, 0, 15) for 110 frames does not complete the level. The player must be
        // put on the remaining enemy's own position.
        Do("put Player 0 0 15", "frames 110");
        Assert.False(Hud.levelComplete.activeSelf);
        Find("Player").transform.position = Enemies.Single().transform.position;
        Do("frames 110");
        Assert.True(Hud.levelComplete.activeSelf);
        Assert.Equal("200", Hud.completeReward.text);
        Assert.Equal((6, 2, 200), (gameData.GetCurrentLevel(), gameData.GetCurrentMission(), gameData.GetRewardCoin()));
        // After completion the timer no longer runs, so 5000 more frames never fail the level.
        Do("frames 5000");
        Assert.False(Hud.levelFailed.activeSelf);
        // Load clears the coins, so the second completion again shows exactly one win sound and a
        // total of 200.
        Play(6);
        Do("put Player 0 0 15", "frames 1", "put Player -4 0 20", "frames 110");
        Assert.Equal((1, 200), (Hud.completeSound.plays, gameData.GetRewardCoin()));
    }

    [Fact]
    public void ProgressMovesOnlyFromTheFurthestLevelAndMissionsFollowTheBands()
    {
        // Each tuple is the level played, the saved progress, and the level and mission expected
        // afterwards. From level 2 with progress 4 nothing moves. Finishing the furthest level
        // raises progress by one: 6 gives mission 2, 11 gives 3, 16 gives 4.
        foreach (var (level, saved, expectedLevel, expectedMission) in new[] { (2, 4, 4, 1), (5, 5, 6, 2), (10, 10, 11, 3), (15, 15, 16, 4) })
        {
            Play(level, false);
            gameData.SetCurrentLevel(saved);
            // Called directly, without Done, so only the progress logic runs.
            Hud.DisplayLevelComplete();
            Assert.Equal((expectedLevel, expectedMission), (gameData.GetCurrentLevel(), gameData.GetCurrentMission()));
        }
    }

    [Fact]
    public void EnemyAttacksDrainHealthAndFailTheLevelOnceWithTheTimerStopped()
    {
        Play(1);
        Do("frames 250");
        // After 250 frames near the enemy, the player is hurt but still alive.
        Assert.InRange(Find("Player").GetComponent<healthController>().currentHealth, 1, 99);
        // The bar shows health out of 100. For example, 60 health gives a fill of 0.6.
        Assert.Equal(Find("Player").GetComponent<healthController>().currentHealth / 100, Hud.healthBar.fillAmount, 3);
        Do("frames 500");
        float left = Hud.timeBar.fillAmount;
        Do("frames 4000");
        // Once the level fails, the timer bar stops draining.
        Assert.Equal(left, Hud.timeBar.fillAmount);
        Assert.True(Hud.levelFailed.activeSelf);
        // Failing plays the sound exactly once, not on every later frame.
        Assert.Equal(1, Hud.failedSound.plays);
        Assert.False(Enemies.Single().GetComponent<EnemyAI>().enabled);
    }

    [Fact]
    public void TimeRunningOutFailsTheLevel()
    {
        Play(1);
        // With the enemy moved far away, no attack lands. The timer alone fails the level on frame
        // 3100, not on frame 3099.
        Do("put Enemy(Clone) 0 0 100", "frames 3099");
        Assert.False(Hud.levelFailed.activeSelf);
        Do("frames 1");
        Assert.True(Hud.levelFailed.activeSelf);
        // Failing by time also sets the player's health to 0.
        Assert.Equal(0, Find("Player").GetComponent<healthController>().currentHealth);
    }

    [Fact]
    public void TheCameraTurnsWithTheTouchpadAndThePointerFacesItsTarget()
    {
        Play(1);
        // Dragging the touchpad for 100 frames and then releasing turns the camera rig to face +x.
        Do("drag 9 4", "frames 100", "release", "frames 10");
        Assert.Equal(1, Find("CameraRig").transform.forward.x, 3);
        Do("put Player 0 3 5", "frames 1");
        // With no object tagged hitPoint, the pointer faces +z.
        Assert.Equal(1, Find("Pointer").transform.forward.z, 3);
        // Once an object tagged hitPoint exists, the pointer turns toward it within one frame.
        new GameObject("Target") { tag = "hitPoint" }.transform.position = new Vector3(5, 3, 0);
        Do("frames 1");
        Assert.Equal(1, Find("Pointer").transform.forward.x, 3);
    }
}
