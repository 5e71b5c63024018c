// Stand-ins for the outside plugins and services the scripts call: Firebase analytics, LeanTween,
// the CnControls touchpad, the store billing plugin (IAPPlugin), the ConsoliAds ad network and the
// OneSignal push service. Each prints what it does; none reaches a server.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    /// <summary>Stand-in for the analytics server: keeps each event in a list and prints it.</summary>
    public static class FirebaseAnalytics
    {
        public static readonly List<string> logged = new List<string>();
        public static void LogEvent(string name, string parameter, object value)
        {
            logged.Add($"{name} {parameter}={value}");
            Console.WriteLine("[analytics] " + logged[^1]);
        }
    }
}

/// <summary>Stand-in for the Firebase plugin's helper: hands text and number values on to analytics.</summary>
public static class FirebaseManager
{
    public static void LogEvent(string name, string parameter, object value) => Firebase.Analytics.FirebaseAnalytics.LogEvent(name, parameter, value);
}

/// <summary>Stand-in for LeanTween: moves localScale x or y linearly over game time; a new tween of the same
/// object and axis replaces the old.</summary>
public static class LeanTween
{
    internal class Tween { public GameObject target; public int axis; public float from, to, seconds, elapsed; }
    internal static readonly List<Tween> tweens = new List<Tween>();
    public static void scaleX(GameObject target, float to, float seconds) => Add(target, 0, to, seconds);
    public static void scaleY(GameObject target, float to, float seconds) => Add(target, 1, to, seconds);

    static void Add(GameObject target, int axis, float to, float seconds)
    {
        tweens.RemoveAll(t => t.target == target && t.axis == axis);
        var scale = target.transform.localScale;
        tweens.Add(new Tween { target = target, axis = axis, from = axis == 0 ? scale.x : scale.y, to = to, seconds = seconds });
    }

    internal static void Step(float dt)
    {
        foreach (var t in tweens)
        {
            t.elapsed += dt;
            float value = t.from + (t.to - t.from) * Math.Min(1, t.elapsed / t.seconds);
            var scale = t.target.transform.localScale;
            if (t.axis == 0) scale.x = value; else scale.y = value;
            t.target.transform.localScale = scale;
        }
        tweens.RemoveAll(t => t.elapsed >= t.seconds);
    }
}

namespace CnControls
{
    /// <summary>Stand-in for the CnControls touch area: reads the last finger drag that the host delivers.</summary>
    public class Touchpad : MonoBehaviour
    {
        float dx;
        public void OnDrag(float x, float y) { dx = x; }
        public void OnPointerUp() { dx = 0; }
        public float gethorizentalaxis() => dx;
    }
}

/// <summary>Stand-in for the store billing plugin: it answers unpaid and grants nothing. Only a test may switch
/// it to paid; then a purchase raises purchaseSucceeded with the product id.</summary>
public static class IAPPlugin
{
    internal static bool paid;
    public static event Action<string> purchaseSucceeded;
    public static void BuyProduct(string productId)
    {
        Console.WriteLine($"[store] purchase of {productId} " + (paid ? "succeeded" : "failed: not paid"));
        if (paid) purchaseSucceeded?.Invoke(productId);
    }
}

/// <summary>Stand-in for the ConsoliAds ad network: prints each ad it shows; one rewarded video loads at a time.</summary>
public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;
    bool rewardedLoaded;
    static void Show(string ad) => Console.WriteLine("[ads] " + ad);
    public void ShowBanner(int place) => Show("banner " + place);
    public void HideBanner() => Show("banner hidden");
    public void ShowInterstitial(int place) => Show("interstitial " + place);
    public bool IsInterstitialAvailable(int place) => true;
    public void LoadRewarded(int place) => rewardedLoaded = true;
    public bool IsRewardedVideoAvailable(int place) => rewardedLoaded;
    public void ShowRewardedVideo(int place)
    {
        rewardedLoaded = false;
        Show("rewarded video " + place);
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
}

/// <summary>Stand-in for the OneSignal push service: registers the app id; an empty id throws.</summary>
public static class OneSignal
{
    public static string appId;
    public static void Init(string id)
    {
        if (string.IsNullOrEmpty(id)) throw new ArgumentException("OneSignal needs an app id");
        appId = id;
        Console.WriteLine("[push] registered app " + id);
    }
}
