/// <summary>
/// Handles finished store purchases. A plain class, so Instance exists before any OnEnable.
/// </summary>
public class InAppConsoli
{
    public const string RemoveAdsProduct = "remove_ads";
    public const string UnlockLevelsProduct = "unlock_levels";

    public static InAppConsoli Instance = new InAppConsoli();

    public event System.Action UnlockLevels;

    InAppConsoli()
    {
        IAPPlugin.purchaseSucceeded += OnPurchaseSucceeded;
    }

    void OnPurchaseSucceeded(string productId)
    {
        if (productId == RemoveAdsProduct)
        {
            UnityEngine.PlayerPrefs.SetInt("RemoveAds", 1);
        }
        else if (productId == UnlockLevelsProduct)
        {
            gameData.SetCurrentLevel(20);
            UnlockLevels?.Invoke();
        }
    }
}
