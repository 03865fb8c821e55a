/*
 * Drives the character selection screen. currentPlayer indexes players, playerStats and
 * UserPrefs.players in parallel, so all three must list the characters in the same order.
 * OnPlayerSelected steps the index and swaps the shown model and stats panel, then SetButtonStatus
 * redraws the stat bars and every button's state from saved data. Popups opened here are tracked
 * in popUp and isPopUp, so Escape closes an open popup before leaving the screen. PlayGame hands
 * the chosen name to GameManager before opening the next menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayerSelectionMenu : MonoBehaviour {

    [System.Serializable]
    public class PlayerAttributes
    {
        public Image dexterity;
        public Image health;
        public Image stamina;
    }

    public List<PlayerAttributes> playerStats = new List<PlayerAttributes>();

    #region Fields
    /// <summary>
    /// Keeps this default until the first OnPlayerSelected replaces it with the shown object's
    /// name.
    /// </summary>
    public string selectedPlayer = "Kong";
    public GameObject[] players;
    public Button next;
    public Button previous;
    public Image locked;
    public Button play;
    public Button upgrade;
    public Button unlockPlayer;
    public Text upgradeCoinsText;
    public Text coins;

    /// <summary>
    /// Shared index into players, playerStats, UserPrefs.players and the Constants maximum arrays.
    /// </summary>
    private int currentPlayer = 0;

    /// <summary>
    /// Set whenever this screen opens a popup and cleared only by BackButton.
    /// </summary>
    private bool isPopUp = false;

    private GameObject popUp;
    #endregion

    #region UnityStandardMethods
    void Start()
    {
        UserPrefs.Load();
        coins.text = UserPrefs.totalCoins.ToString();

        SetButtonStatus();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BackButton();
        }
    }

    public void OnBecameVisible()
    {
        coins.text = UserPrefs.totalCoins.ToString();
    }
    #endregion
    #region CustomMethods

    /// <summary>
    /// i is an offset such as +1 or -1, and there is no range check. The index stays inside players
    /// only because SetButtonStatus disables next and previous at the ends.
    /// </summary>
    public void OnPlayerSelected(int i)
    {
        players[currentPlayer].SetActive(false);
        SetStatsStatus(currentPlayer, false);

        currentPlayer += i;

        players[currentPlayer].SetActive(true);
        SetStatsStatus(currentPlayer, true);

        // The object's name becomes the player key that LevelManager maps to a prefab.
        selectedPlayer = players[currentPlayer].name;
        SetButtonStatus();
    }

    /// <summary>
    /// Set player stats status
    /// </summary>
    /// <param name="i"></param>
    /// <param name="value"></param>
    void SetStatsStatus(int i, bool value)
    {
        // Shows or hides the whole stats panel, which is the great-grandparent of the dexterity
        // bar.
        playerStats[i].dexterity.transform.parent.parent.parent.gameObject.SetActive(value);
    }

    void SetButtonStatus()
    {
        // Each bar fills as the current value over the character's maximum; for example, health 80
        // against a maximum of 100 gives a fill of 0.8.
        playerStats[currentPlayer].dexterity.fillAmount = UserPrefs.players[currentPlayer].attackMultiplier / Constants.maxAttackMultiplier[currentPlayer];
        playerStats[currentPlayer].stamina.fillAmount = UserPrefs.players[currentPlayer].attackMultiplier / Constants.maxAttackMultiplier[currentPlayer];
        playerStats[currentPlayer].health.fillAmount = UserPrefs.players[currentPlayer].health / Constants.maxHealth[currentPlayer];

        // Locked characters get a dimmed play and upgrade, a stopped iTween on play, and a visible
        // lock image and unlock button.
        if (UserPrefs.players[currentPlayer].isUnlocked)
        {
            locked.gameObject.SetActive(false);
            unlockPlayer.gameObject.SetActive(false);
            SetButtonProperties(play, true);
            if(play.GetComponent<iTween>())
                play.GetComponent<iTween>().enabled = true;
            SetButtonProperties(upgrade, true);
            SetButtonProperties(upgradeCoinsText, true);

        }
        else 
        {
            locked.gameObject.SetActive(true);
            unlockPlayer.gameObject.SetActive(true);
            SetButtonProperties(play, false);
            if(play.GetComponent<iTween>())
                play.GetComponent<iTween>().enabled = false;
            SetButtonProperties(upgrade, false);
            SetButtonProperties(upgradeCoinsText, false);
        }

        // With four players, index 3 dims next and index 0 dims previous.
        if (currentPlayer + 1 >= players.Length)
            SetButtonProperties(next, false);
        else
            SetButtonProperties(next, true);

        if (currentPlayer - 1 < 0)
            SetButtonProperties(previous, false);
        else
            SetButtonProperties(previous, true);

        //For removing upgrade button at campaign
        if(!UserPrefs.players[currentPlayer].isUpgradable)
        {
            // This runs after the lock check, so an unlocked character that can no longer be
            // upgraded still shows upgrade dimmed.
            SetButtonProperties(upgrade, false);
            SetButtonProperties(upgradeCoinsText, false);            
        }
        coins.text = UserPrefs.totalCoins.ToString();
    }

    void SetButtonProperties(Button b, bool value)
    {
        // Color is a struct, so it is copied, changed and assigned back; a disabled button is
        // drawn half transparent.
        Color tempColor = b.GetComponent<Image>().color;

        b.interactable = value;
        if (value)
            tempColor.a = 1f;
        else
            tempColor.a = 0.5f;

        b.GetComponent<Image>().color = tempColor;
    }

    /// <summary>
    /// The Text overload changes only transparency, since a Text has no interactable state.
    /// </summary>
    void SetButtonProperties(Text t, bool value)
    {
        Color tempColor = t.GetComponent<Text>().color;

        if (value)
            tempColor.a = 1f;
        else
            tempColor.a = 0.5f;

        t.GetComponent<Text>().color = tempColor;
    }

    public void OnButtonPress(string name)
    {
        // Names come from the UI buttons; an unknown name does nothing.
        switch (name)
        {
            case "Play":
                PlayGame();
                break;
            case "Back":
                Instantiate(Resources.Load("uGUIMenus/MainMenu"));
                Destroy(this.gameObject);
                break;
            case "UnlockPlayer":
                UnlockPlayer();
                break;
            case "FreeCoins":
                popUp = Instantiate(Resources.Load("uGUIMenus/FreeCoins")) as GameObject;
                isPopUp = true;
                break;
        }
    }

    void BackButton()
    {
        if(UserPrefs.isMusic)
            SingletonForScripts<SoundManager>.Instance.UnMuteMusic();
        if (UserPrefs.isSound)
            SingletonForScripts<SoundManager>.Instance.UnMuteSound();


        // If the flag is set but the popup has already been destroyed elsewhere, this press does
        // nothing and the flag stays set.
        if (isPopUp)
        {
            if (popUp)
            {
                Destroy(popUp);
                isPopUp = false;
                Time.timeScale = 1;
            }
        }
        else
        {
            // With no popup open, Escape returns to the main menu as the Back button does, after
            // unmuting audio according to the prefs.
            Instantiate(Resources.Load("uGUIMenus/MainMenu"));
            Destroy(this.gameObject);
        }
    }

    public void UpgradePlayer()
    {
        // An upgrade costs a fixed number of coins, adds fixed health and attack steps, and saves
        // at once.
        if (UserPrefs.totalCoins >= Constants.CoinsRequiredToUpgradePlayer)
        {
            UserPrefs.totalCoins -= Constants.CoinsRequiredToUpgradePlayer;
            UserPrefs.players[currentPlayer].health += Constants.healthUpgradeValue;
            UserPrefs.players[currentPlayer].attackMultiplier += Constants.attackMultiplierUpgradevalue;
            UserPrefs.Save();

            // Once health reaches the character's maximum, the character stops being upgradable,
            // and the SetButtonStatus call below dims the upgrade button.
            if(UserPrefs.players[currentPlayer].health >= Constants.maxHealth[currentPlayer])
            {
                UserPrefs.players[currentPlayer].isUpgradable = false;

                SetButtonProperties(upgrade, true);
            }
            
            UserPrefs.Save();
            popUp = Instantiate(Resources.Load("uGUIMenus/SucessfullyUpgraded")) as GameObject;
            isPopUp = true;

            SetButtonStatus();
        }
        else
        {
            // Without enough coins, the out-of-coins popup opens and nothing is spent.
            popUp = Instantiate(Resources.Load("uGUIMenus/LevelOutOfCoins")) as GameObject;
            isPopUp = true;
        }
    }

    void UnlockPlayer()
    {
        popUp = Instantiate(Resources.Load("uGUIMenus/UnlockPlayer")) as GameObject;
        isPopUp = true;
    }

    public void UnlockNow()
    {
        // Marks the current character unlocked and saves immediately; the refresh then enables
        // play and upgrade.
        UserPrefs.players[currentPlayer].isUnlocked = true;
        UserPrefs.Save();
        SetButtonStatus();
    }

    void PlayGame()
    {
        // Must be set before this menu is destroyed so that LevelManager.LoadPlayer spawns this
        // character.
        SingeltonBase<GameManager>.Instance.selectedPlayer = selectedPlayer;
        // Campaign goes through level selection; any other mode sets the gameplay state and starts
        // the loading screen at once.
        if (SingeltonBase<GameManager>.Instance.currentGameMode == GameManager.GameMode.Campaign)
        {
            Instantiate(Resources.Load("uGUIMenus/LevelSelectionMenu"));
            SingeltonBase<GameManager>.Instance.SetGameState(GameManager.GameState.LEVELSELECTION);
        }
        else
        {
            SingeltonBase<GameManager>.Instance.SetGameState(GameManager.GameState.GAMEPLAY);
            SingeltonBase<GameManager>.Instance.LoadLoadingScreen(2);
        }
        Destroy(this.gameObject);
    }

    #endregion
}
