using UnityEngine;

/// <summary>
/// Saved progress and settings, kept in PlayerPrefs.
/// </summary>
public static class gameData
{
    // The same key that menus.Checking_unlock_Button writes.
    public static int GetCurrentLevel() { return PlayerPrefs.GetInt("currentLevel", 1); }
    public static void SetCurrentLevel(int level) { PlayerPrefs.SetInt("currentLevel", level); }

    public static int GetCurrentMission() { return PlayerPrefs.GetInt("currentMission", 1); }
    public static void SetCurrentMission(int mission) { PlayerPrefs.SetInt("currentMission", mission); }

    // 0 until the first briefing has shown the swipe hint.
    public static int GetFirstTimeStatus() { return PlayerPrefs.GetInt("firstTime", 0); }
    public static void SetFirstTimeStatus() { PlayerPrefs.SetInt("firstTime", 1); }

    public static int GetSoundStatus() { return PlayerPrefs.GetInt("sound", 1); }

    public static int GetRewardCoin() { return PlayerPrefs.GetInt("rewardCoin", 0); }
    public static void SetRewardCoin(int coins) { PlayerPrefs.SetInt("rewardCoin", coins); }
}
