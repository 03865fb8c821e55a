using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Gets the ads ready and owns the level end flow while ads are on.
/// </summary>
public class AdsManager : SingeltonBase<AdsManager>
{
    public const string levelEndPlacement = "video";

    public void RequestForAd()
    {
        if (!Advertisement.isInitialized)
            UnityAdsHelper.Initialize();
    }

    /// <summary>
    /// Shows the level end ad, then the LevelComplete popup. It is not a rewarded ad, so it raises no
    /// reward.
    /// </summary>
    public void ShowLevelEndOrCategoryAd()
    {
        RequestForAd();
        Advertisement.Show(levelEndPlacement, new ShowOptions { resultCallback = result => ShowLevelCompletePopup() });
    }

    private void ShowLevelCompletePopup()
    {
        if (GameObject.FindWithTag(Tags.LevelComplete) == null)
            Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
    }
}
