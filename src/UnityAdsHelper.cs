using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Initializes Unity Ads from the UnityAdsSettings asset and raises the result of each rewarded ad.
/// </summary>
public static class UnityAdsHelper
{
    public const string rewardedPlacement = "rewardedVideo";

    public static event Action onFinished;
    public static event Action onFailed;
    public static event Action onSkipped;

    private static bool listenersSet;

    public static void Initialize()
    {
        // Without a settings asset its defaults apply.
        UnityAdsSettings settings = Resources.Load<UnityAdsSettings>("UnityAdsSettings");
        if (settings == null)
            settings = ScriptableObject.CreateInstance<UnityAdsSettings>();
#if UNITY_IOS
        string gameId = settings.iosGameId;
#else
        string gameId = settings.androidGameId;
#endif
        if (!Advertisement.isInitialized)
            Advertisement.Initialize(gameId, settings.enableTestMode);

        // SetListeners adds its handlers on each call, so it is called once.
        if (!listenersSet)
        {
            listenersSet = true;
            UnityAdsEventListener.SetListeners();
        }
    }

    public static void ShowRewardedAd()
    {
        if (!Advertisement.isInitialized)
            Initialize();
        Advertisement.Show(rewardedPlacement, new ShowOptions { resultCallback = HandleShowResult });
    }

    private static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                onFinished?.Invoke();
                break;
            case ShowResult.Skipped:
                onSkipped?.Invoke();
                break;
            case ShowResult.Failed:
                onFailed?.Invoke();
                break;
        }
    }
}
