using UnityEngine;

/// <summary>
/// The player's saved progress, read from and written to PlayerPrefs.
/// </summary>
public static class UserPrefs
{
    [System.Serializable]
    public class PlayersStats
    {
        public string name;
        public float health;
        public float attackMultiplier;
        public bool isUnlocked;
        public bool isUpgradable;
    }

    public static int totalCoins;

    /// <summary>
    /// The four monsters LevelManager knows, in the order of its player prefabs.
    /// </summary>
    public static PlayersStats[] players;

    public static float highestEndlessXp;

    public static bool isSound = true;

    public static bool isMusic = true;

    public static bool isIgnoreAds;

    public static bool isRatesUS;

    /// <summary>
    /// The highest unlocked level, counted from 0.
    /// </summary>
    public static int currentLevel;

    public static bool IsSurvivalModeUnlocked;

    /// <summary>
    /// Reward flags: the reward the next finished rewarded ad grants. They are not saved.
    /// </summary>
    public static bool UnlockPlayer, RevivePlayer, UnlockSurvivalMode;

    static readonly string[] playerNames = { "KongRed", "KongBlue", "GolemBrown", "GolemOrange" };

    /// <summary>
    /// Reads everything saved; what was never saved gets a fresh install's value.
    /// </summary>
    public static void Load()
    {
        totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
        highestEndlessXp = PlayerPrefs.GetFloat("highestEndlessXp", 0f);
        isSound = PlayerPrefs.GetInt("isSound", 1) == 1;
        isMusic = PlayerPrefs.GetInt("isMusic", 1) == 1;
        isIgnoreAds = PlayerPrefs.GetInt("isIgnoreAds", 0) == 1;
        isRatesUS = PlayerPrefs.GetInt("isRatesUS", 0) == 1;
        currentLevel = PlayerPrefs.GetInt("currentLevel", 0);
        IsSurvivalModeUnlocked = PlayerPrefs.GetInt("IsSurvivalModeUnlocked", 0) == 1;

        players = new PlayersStats[playerNames.Length];
        for (int i = 0; i < players.Length; i++)
        {
            string name = playerNames[i];
            players[i] = new PlayersStats
            {
                name = name,
                health = PlayerPrefs.GetFloat(name + "health", 100f),
                attackMultiplier = PlayerPrefs.GetFloat(name + "attackMultiplier", 1f),
                isUnlocked = PlayerPrefs.GetInt(name + "isUnlocked", i == 0 ? 1 : 0) == 1,
                isUpgradable = PlayerPrefs.GetInt(name + "isUpgradable", 1) == 1
            };
        }
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("totalCoins", totalCoins);
        PlayerPrefs.SetFloat("highestEndlessXp", highestEndlessXp);
        PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
        PlayerPrefs.SetInt("isMusic", isMusic ? 1 : 0);
        PlayerPrefs.SetInt("isIgnoreAds", isIgnoreAds ? 1 : 0);
        PlayerPrefs.SetInt("isRatesUS", isRatesUS ? 1 : 0);
        PlayerPrefs.SetInt("currentLevel", currentLevel);
        PlayerPrefs.SetInt("IsSurvivalModeUnlocked", IsSurvivalModeUnlocked ? 1 : 0);

        foreach (PlayersStats player in players)
        {
            PlayerPrefs.SetFloat(player.name + "health", player.health);
            PlayerPrefs.SetFloat(player.name + "attackMultiplier", player.attackMultiplier);
            PlayerPrefs.SetInt(player.name + "isUnlocked", player.isUnlocked ? 1 : 0);
            PlayerPrefs.SetInt(player.name + "isUpgradable", player.isUpgradable ? 1 : 0);
        }
        PlayerPrefs.Save();
    }
}
