using UnityEngine;

/// <summary>
/// The first menu: picks campaign or survival and opens player selection. Survival is unlocked by
/// a rewarded ad.
/// </summary>
public class MainMenu : MonoBehaviour {

    public void OnButtonPress(string name)
    {
        switch (name)
        {
            case "Campaign":
                OpenPlayerSelection(GameManager.GameMode.Campaign);
                break;
            case "Survival":
                if (UserPrefs.IsSurvivalModeUnlocked)
                {
                    OpenPlayerSelection(GameManager.GameMode.SurvivalMode);
                }
                else
                {
                    // UnityAdsEventListener grants the reward when the ad finishes.
                    UserPrefs.UnlockSurvivalMode = true;
                    UnityAdsHelper.ShowRewardedAd();
                }
                break;
        }
    }

    void OpenPlayerSelection(GameManager.GameMode mode)
    {
        SingeltonBase<GameManager>.Instance.currentGameMode = mode;
        Instantiate(Resources.Load("uGUIMenus/PlayerSelectionMenu"));
        Destroy(this.gameObject);
    }
}
