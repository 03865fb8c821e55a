/*
 * Runs a single gameplay level: on start it restores audio, requests an ad, logs the level start
 * and calls LoadLevel, which sets up campaign or survival mode, sets the XP goal, spawns the
 * chosen player and raises enemy difficulty. Other scripts end the level through LevelCompleted or
 * LevelFailed. Each of these acts only once per load and uses Invoke, by method name, to schedule
 * a sound after 2 seconds and a popup or ad after 3. State is shared with the static Constants,
 * Variables and UserPrefs classes and with the References singleton, which receives the spawned
 * player.
 */
using UnityEngine;

public class LevelManager : SingletonForScripts<LevelManager>
{
    /// <summary>
    /// Level complete state
    /// </summary>
    public bool isLevelComplete;

    /// <summary>
    /// Level fail state
    /// </summary>
    public bool isLevelFailed;

    /// <summary>
    /// Current Level
    /// </summary>
    public int currentLevel;

    /// <summary>
    /// Set by LoadLevel before LoadPlayer reads it; false means survival mode, which picks a random
    /// start position and ends on the endless-mode screen.
    /// </summary>
    public bool isCampaignMode;

    /// <summary>
    /// Indexed by LoadPlayer, which maps four player names to entries 0 to 3, so the array needs at
    /// least four prefabs.
    /// </summary>
    public GameObject[] playerPrefabs;

    public GameObject player;

    [System.Serializable]
    /// <summary>
    /// Level class
    /// </summary>
    public class Levels
    {
        public Transform levelStartPosition;

        public GameObject[] specialTargets;

        public GameObject[] healthTargets;
    }

    /// <summary>
    /// One entry per level, indexed by Constants.selectedLevel or by the LevelID passed to
    /// LoadLevel; survival mode may reuse any entry's start position.
    /// </summary>
    public Levels[] AllLevels;

    /// <summary>
    /// Written by SetTargetXps before the player is spawned, because spawning makes the player's
    /// stats read this goal.
    /// </summary>
    public float currentTargetXp;

    public GameObject specialTargetIndicator;

    public GameObject healthTargetIndicator;

    void Start()
    {

        if (UserPrefs.isSound)
            SingletonForScripts<SoundManager>.Instance.UnMuteSound();
        if (UserPrefs.isMusic)
            SingletonForScripts<SoundManager>.Instance.UnMuteMusic();

        SingeltonBase<AdsManager>.Instance.RequestForAd();

        // Analytics uses 1-based level numbers, so selectedLevel 0 is logged as level 1.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelStart:" + (Constants.selectedLevel + 1));

        //Load Level
        LoadLevel(Constants.selectedLevel);
    }

    /// <summary>
    /// Load the selected level
    /// </summary>
    /// <param name="LevelID"></param>
    public void LoadLevel(int LevelID)
    {
        //active special targets
        if (SingeltonBase<GameManager>.Instance.currentGameMode == GameManager.GameMode.SurvivalMode)
        {
            // isCampaignMode must be set here, before LoadPlayer, because it decides where the
            // player spawns.
            isCampaignMode = false;
            SetSurvivalMode();
        }
        else
        {
            isCampaignMode = true;
            SetSpecialTargets();
            SetHealthTargets();
        }

        //Set special target xps
        SetTargetXps(LevelID);

        //Spawns player prefab
        LoadPlayer(LevelID);

        //Set state
        isLevelComplete = false;
        // The static copy is reset together with the field so that a new load does not inherit a
        // completed state.
        Constants.isLevelComplete = isLevelComplete;
        isLevelFailed = false;

        //change difficulty of the levels
        SingletonForScripts<References>.Instance.enemyDamageMultiplier += 0.01f * LevelID;
        // Both multipliers are added to rather than replaced. For LevelID 5, enemy damage gains
        // 0.05 and enemy XP gains 0.5, so from their defaults of 1 they become 1.05 and 1.5 after
        // one load.
        SingletonForScripts<References>.Instance.enemyXpMultiplier += 0.1f * LevelID;
    }

    /// <summary>
    /// Set target xp for level completion
    /// </summary>
    /// <param name="levelId"></param>
    private void SetTargetXps(int levelId)
    {
        // The goal grows linearly: level 0 needs 50 XP, and level 4 needs 50 + 4 × 15 = 110.
        currentTargetXp = 50 + (levelId * 15);
    }

    /// <summary>
    /// Set level completed
    /// </summary>
    public void LevelCompleted()
    {
        // Completion may be reported more than once; the flag makes sure the sound, save and popup
        // are scheduled only once.
        if (!isLevelComplete)
        {
            isLevelComplete = true;
            Constants.isLevelComplete = true;
            // Invoke finds the method by its string name, so renaming LevelCompleteEffectSound or
            // any other invoked method also requires changing these strings.
            Invoke("LevelCompleteEffectSound", 2f);
            // Outside Campaign mode only the sound is scheduled; no progress is saved and no popup
            // follows from here.
            if (SingeltonBase<GameManager>.Instance.currentGameMode == GameManager.GameMode.Campaign)
            {
                SingeltonBase<GameManager>.Instance.SaveNextLevel(Constants.selectedLevel);

                Variables.rateCount++;

                // rateCount grows with each campaign completion. While the rating has not been
                // given, every third completion (3, 6, 9 and so on) shows the rating prompt
                // instead of the completion popup.
                if(!UserPrefs.isRatesUS && Variables.rateCount %3 ==0)
                    Invoke("ShowRateUs", 3f);
                else
                    Invoke("ShowLevelCompletePopup", 3f);
            }
        }
    }

    /// <summary>
    /// Set level failed
    /// </summary>
    public void LevelFailed()
    {
        // Failure follows the same once-only pattern, but this flag is not copied into Constants.
        if (!isLevelFailed)
        {
            isLevelFailed = true;
            Invoke("LevelFailedEffectSound", 2f);
            Invoke("ShowLevelFailPopup", 3f);
        }
    }

    /// <summary>
    /// Play effect sound on level complete.
    /// </summary>
    void LevelCompleteEffectSound()
    {
        // Music is silenced while the effect source is kept, so the jingle plays alone; this step
        // is skipped when music is off in the prefs.
        if (UserPrefs.isMusic)
            SingletonForScripts<SoundManager>.Instance.muteMusicExceptEffectSource();
        SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELCOMPLETIONSOUND);
    }

    /// <summary>
    /// Play effect sound on level fail.
    /// </summary>
    void LevelFailedEffectSound()
    {
        if (UserPrefs.isMusic)
            SingletonForScripts<SoundManager>.Instance.muteMusicExceptEffectSource();
        SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELFAILURESOUND);
    }

    void ShowLevelCompletePopup()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelComplete:" + (Constants.selectedLevel + 1));

        // Restores normal speed in case the pause menu in References had set timeScale to 0.
        Time.timeScale = 1;
        //Check level complete popup if not show
        Variables.isLevelComplete = true;

        // Players who ignore ads get the completion popup directly; otherwise AdsManager shows an
        // end-of-level ad, and no popup is created here.
        if (UserPrefs.isIgnoreAds)
        {
            // The tag check stops a second copy from opening if one is already shown.
            if (GameObject.FindWithTag("LevelComplete") == null)
                Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
        }
        else
        {
            SingeltonBase<AdsManager>.Instance.ShowLevelEndOrCategoryAd();
        }

    }

    void ShowLevelFailPopup()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelFail:" + (Constants.selectedLevel + 1));
        Time.timeScale = 1;
        Variables.isLevelFail = true;

        if (UserPrefs.isIgnoreAds)
        {
            // When ads are not ignored, failure always leads to the revive popup; otherwise
            // campaign and survival modes have separate end screens.
            if (isCampaignMode)
            {
                if (GameObject.FindWithTag("LevelFail") == null)
                    Instantiate(Resources.Load("uGUIMenus/LevelFail"));
            }
            else
            {
                if (GameObject.FindWithTag("EndlessModeEnd") == null)
                    Instantiate(Resources.Load("uGUIMenus/EndlessModeEnd"));
            }
        }
        else
        {
            ShowRevivePopup();
        }
    }

    void ShowRevivePopup()
    {
        if (GameObject.FindWithTag("Revive") == null)
            Instantiate(Resources.Load("uGUIMenus/Revive"));
    }

    void ShowRateUs()
    {
        // The duplicate check works only if the Enjoying prefab carries the RateUs tag.
        if (GameObject.FindWithTag("RateUs") == null)
            Instantiate(Resources.Load("uGUIMenus/Enjoying"));
    }

    void SetSpecialTargets()
    {
        // Creates one indicator per special target of the selected level. Each indicator is
        // dropped to a fixed height of -3 and parented to its target, so it moves with the target
        // and is destroyed with it.
        foreach (GameObject target in AllLevels[Constants.selectedLevel].specialTargets)
        {
            GameObject go = Instantiate(specialTargetIndicator, target.transform.position, Quaternion.identity);
            go.transform.position = new Vector3(go.transform.position.x, -3, go.transform.position.z);
            go.transform.parent = target.transform;
        }
    }

    void SetHealthTargets()
    {
        // Same steps as for special targets, using the health indicator prefab.
        foreach (GameObject target in AllLevels[Constants.selectedLevel].healthTargets)
        {
            GameObject go = Instantiate(healthTargetIndicator, target.transform.position, Quaternion.identity);
            go.transform.position = new Vector3(go.transform.position.x, -3, go.transform.position.z);
            go.transform.parent = target.transform;
        }
    }

    void SetSurvivalMode()
    {
        // The XP goal panel is the grandparent of the goal sprite; survival mode hides it and
        // shows the best endless XP instead.
        SingletonForScripts<References>.Instance.targetXpSprite.transform.parent.parent.gameObject.SetActive(false);
        SingletonForScripts<References>.Instance.endlessXpText.text = UserPrefs.highestEndlessXp.ToString();
        SingletonForScripts<References>.Instance.endlessXpText.transform.parent.gameObject.SetActive(true);
        SingletonForScripts<References>.Instance.radar.SetActive(false);
        SingletonForScripts<References>.Instance.survivalText.SetActive(true);
        // The survival banner stays on screen for 5 seconds.
        Invoke("DisableSurvivalOverlay", 5);
    }

    void DisableSurvivalOverlay()
    {
        SingletonForScripts<References>.Instance.survivalText.SetActive(false);
    }

    void LoadPlayer(int LevelId)
    {
        GameObject tempPlayer;
        switch (SingeltonBase<GameManager>.Instance.selectedPlayer)
        {
            // Names must match the GameObject names chosen in the selection menu. Any other name,
            // such as that menu's default "Kong", falls through to prefab 0.
            case "KongRed":
                tempPlayer = playerPrefabs[0];
                break;
            case "KongBlue":
                tempPlayer = playerPrefabs[1];
                break;
            case "GolemBrown":
                tempPlayer = playerPrefabs[2];
                break;
            case "GolemOrange":
                tempPlayer = playerPrefabs[3];
                break;
            default:
                tempPlayer = playerPrefabs[0];
                break;

        }
        player = Instantiate(tempPlayer);
        // References hands the new player to the map, spawner, stats and camera before the player
        // is moved to its start point below.
        SingletonForScripts<References>.Instance.SpawnPlayerAndEnemies(player);

        if (FindObjectOfType<SmoothFollow>())
            FindObjectOfType<SmoothFollow>().SetTarget();

        if (isCampaignMode)
        {
            // Campaign spawns use LevelId while the indicators use Constants.selectedLevel; Start
            // passes selectedLevel, so both refer to the same level.
            player.transform.position = AllLevels[LevelId].levelStartPosition.position;
            player.transform.eulerAngles = AllLevels[LevelId].levelStartPosition.eulerAngles;
        }
        else
        {
            // Random.Range with integer arguments excludes the upper bound, so any level's start
            // point from 0 to Length - 1 can be picked.
            int random = Random.Range(0, AllLevels.Length);
            player.transform.position = AllLevels[random].levelStartPosition.position;
            player.transform.eulerAngles = AllLevels[random].levelStartPosition.eulerAngles;
        }
    }
}
