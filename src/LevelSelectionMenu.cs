using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button per campaign level; those up to UserPrefs.currentLevel can be played, and the next
/// locked one can be unlocked by a rewarded ad.
/// </summary>
public class LevelSelectionMenu : MonoBehaviour
{
    /// <summary>
    /// Indexed by level, counted from 0.
    /// </summary>
    public Button[] levelButtons;

    public Button unlockNextLevel;

    /// <summary>
    /// Public so UnityAdsEventListener can refresh the menu after an unlock.
    /// </summary>
    public void Start()
    {
        for (int i = 0; i < levelButtons.Length; i++)
        {
            levelButtons[i].interactable = i <= UserPrefs.currentLevel;
        }
        unlockNextLevel.gameObject.SetActive(UserPrefs.currentLevel + 1 < levelButtons.Length);
    }

    public void OnLevelSelected(int level)
    {
        Constants.selectedLevel = level;
        SingeltonBase<GameManager>.Instance.SetGameState(GameManager.GameState.GAMEPLAY);
        SingeltonBase<GameManager>.Instance.LoadLoadingScreen(2);
    }

    /// <summary>
    /// UnityAdsEventListener grants the reward: with no other reward flag set, the next level.
    /// </summary>
    public void UnlockNextLevel()
    {
        UnityAdsHelper.ShowRewardedAd();
    }
}
