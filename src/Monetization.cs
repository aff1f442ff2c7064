/*
 * Keeps one persistent Monetization object that stores total USD spent on IAP in PlayerPrefs. Each
 * write of the total classifies the player into a spending tier and switches topic subscriptions,
 * subscribing that tier's topic and unsubscribing the other four. GetInstance creates the object
 * on demand when none exists yet.
 */
using UnityEngine;
using TopicsAndProperties;

public class Monetization : MonoBehaviour
{
    private static Monetization Instance;
    private float _totalUsdSpentOnIap;
    private string TotalUsdSpentOnIap_PP = "TotalUsdSpentOnIap";

    /// <summary>
    /// Updated only by the TotalUsdSpentOnIap setter; reading the total does not refresh it.
    /// </summary>
    public PlayerMonetizationState monetizationState;

    public static Monetization GetInstance()
    {
        if (Instance == null)
        {
            Instance = new GameObject("Monetization").AddComponent<Monetization>();
        }

        return Instance;
    }

    /// <summary>
    /// DontDestroyOnLoad runs before the duplicate check, and any second instance is then
    /// destroyed, leaving the first.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        DontDestroyOnLoad(gameObject);

        // Destroy any duplicate game object
        if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The getter reads PlayerPrefs with 0 as the default. Thresholds are strict: 500 gives
    /// SuperWhale and 500.01 gives SuperEpicWhale, while 30 or less, including 0, gives Minnow.
    /// </summary>
    public float TotalUsdSpentOnIap
    {
        get { return PlayerPrefs.GetFloat(TotalUsdSpentOnIap_PP, 0); }
        set
        {
            PlayerPrefs.SetFloat(TotalUsdSpentOnIap_PP, value);

            if (value > 500)
            {
                monetizationState = PlayerMonetizationState.SuperEpicWhale;
                TopicsManager.GetInstance().SubscribeToTopic("monet_seg_superepicwhale");
                TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "monet_seg_dolphin", "monet_seg_minnow", "monet_seg_superwhale", "monet_seg_whale" });
            }
            else if (value > 250)
            {
                monetizationState = PlayerMonetizationState.SuperWhale;
                TopicsManager.GetInstance().SubscribeToTopic("monet_seg_superwhale");
                TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "monet_seg_dolphin", "monet_seg_minnow", "monet_seg_superepicwhale", "monet_seg_whale" });
            }
            else if (value > 100)
            {
                monetizationState = PlayerMonetizationState.Whale;
                TopicsManager.GetInstance().SubscribeToTopic("monet_seg_whale");
                TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "monet_seg_dolphin", "monet_seg_minnow", "monet_seg_superwhale", "monet_seg_superepicwhale" });
            }
            else if (value > 30)
            {
                monetizationState = PlayerMonetizationState.Dolphin;
                TopicsManager.GetInstance().SubscribeToTopic("monet_seg_dolphin");
                TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "monet_seg_superepicwhale", "monet_seg_minnow", "monet_seg_superwhale", "monet_seg_whale" });
            }
            else
            {
                monetizationState = PlayerMonetizationState.Minnow;
                TopicsManager.GetInstance().SubscribeToTopic("monet_seg_minnow");
                TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { "monet_seg_dolphin", "monet_seg_superepicwhale", "monet_seg_superwhale", "monet_seg_whale" });
            }

        }
    }
}
