using UnityEngine;
using UnityEngine.UI;

public class SocialMediaHandler : MonoBehaviour
{
    public static SocialMediaHandler Instance;
    public string oneSignalAppId;

    void Awake()
    {
        // Each Awake overwrites the static Instance, so with several handlers the last one to wake
        // is the one reached through it.
        Instance = this;
    }

    public void InitOneSignal()
    {
        // Nothing here calls InitOneSignal, so it runs only when other code calls it, using the
        // Inspector-set app id.
        OneSignal.Init(oneSignalAppId);
    }

    // Use this for initialization
    void Start()
    {
        

    }


  public void RemoveAds(string productId)
    {
        // Only starts the purchase of the given product.
        IAPPlugin.BuyProduct(productId);
    }

        // Update is called once per frame
    void Update()
    {
    }
}
