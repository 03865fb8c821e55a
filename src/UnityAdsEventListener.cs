/*
 * Keeps one persistent listener and, after SetListeners, handles ad outcomes raised by
 * UnityAdsHelper. A finished ad clears the first pending UserPrefs flag (unlock player, revive,
 * survival mode); with none pending it advances currentLevel and shows a popup. A failed ad shows
 * a popup.
 */
using System;
using UnityEngine;

/// <summary>
/// Handles the results of shown ads and grants the matching reward.
/// </summary>
public class UnityAdsEventListener : MonoBehaviour
{
    #region Delegates
    private static Action onFinished;
    private static Action onFailed;
    private static Action onSkipped;
    #endregion

    void Awake()
    {
        // When another instance already exists, this one destroys its own GameObject.
        if (FindObjectsOfType<UnityAdsEventListener>().Length > 1)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Each call adds the handlers again, so repeated calls make every outcome run them more than
    /// once.
    /// </summary>
    public static void SetListeners()
    {
        UnityAdsHelper.onFinished += OnAdFinished;
        UnityAdsHelper.onFailed += OnAdFailed;
        UnityAdsHelper.onSkipped += OnAdSkipped;
    }

    private static void OnAdFinished()
    {
        if (UserPrefs.UnlockPlayer)
        {
            UserPrefs.UnlockPlayer = false;
        }
        else if (UserPrefs.RevivePlayer)
        {
            UserPrefs.RevivePlayer = false;
        }
        else if (UserPrefs.UnlockSurvivalMode)
        {
                UserPrefs.UnlockSurvivalMode = false;
                UserPrefs.IsSurvivalModeUnlocked = true;
                UserPrefs.Save();
        }
        else
        {
            // Levels advance only while currentLevel is 23 or less, so it tops out at 24.
            if (UserPrefs.currentLevel <= 23)
            {
                UserPrefs.currentLevel += 1;
                UserPrefs.Save();

                //refresh level selection menu
                GameObject.FindWithTag("LevelSelectionMenu").GetComponent<LevelSelectionMenu>().Start();
                // The event logs currentLevel plus one after the increment, so going from 5 to 6
                // logs 7.
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelSelection:LevelUnlocked:" + (UserPrefs.currentLevel + 1));

                //popup
                Instantiate(Resources.Load("uGUIMenus/SucessfullyUnlocked"));
            }
        }
    }

    private static void OnAdFailed()
    { 
        //popup
        Instantiate(Resources.Load("uGUIMenus/NoMoreAds"));
    }

    private static void OnAdSkipped()
    {
    }
}
