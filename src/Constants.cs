/// <summary>
/// Game-wide values: the level being played and the upgrade rules, one entry per monster in the
/// order of UserPrefs.players.
/// </summary>
public static class Constants
{
    public static int selectedLevel;

    public static bool isLevelComplete;

    public static float[] maxHealth = { 200f, 220f, 240f, 260f };

    public static float[] maxAttackMultiplier = { 2f, 2.2f, 2.4f, 2.6f };

    public static int CoinsRequiredToUpgradePlayer = 100;

    public static float healthUpgradeValue = 20f;

    public static float attackMultiplierUpgradevalue = 0.2f;
}
