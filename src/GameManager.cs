using UnityEngine;

/// <summary>
/// Keeps the game mode, the chosen monster and the game state across scenes, and moves between
/// scenes.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    public enum SoundState
    {
        HITSOUND,
        DESTROYEDSOUND,
        SOLDIERSHOOT,
        HUMANKILLSOUND,
        ROARSOUND,
        BUILDINGDESTROYED,
        BUILDINGHIT,
        TANKSHOOT,
        HELISHOOT,
        LEVELCOMPLETIONSOUND,
        LEVELFAILURESOUND,
        TREEHIT,
        POLLHIT,
        STOMPSOUND,
        PLAYERRUNSOUND,
        WATERSPLASHSOUND,
        PUNCHSOUND
    }

    public enum GameMode
    {
        Campaign,
        SurvivalMode
    }

    public enum GameState
    {
        LEVELSELECTION,
        GAMEPLAY
    }

    /// <summary>
    /// The last campaign level; UnityAdsEventListener keeps the same cap.
    /// </summary>
    public const int lastLevel = 24;

    public GameMode currentGameMode;

    public string selectedPlayer;

    public GameState currentGameState;

    /// <summary>
    /// Started in the Plugins scene, it reads the saved progress and goes on to the menu.
    /// </summary>
    void Start()
    {
        UserPrefs.Load();
        Application.LoadLevelAsync("MenuScene");
    }

    public void SetGameState(GameState state)
    {
        currentGameState = state;
    }

    /// <summary>
    /// Unlocks the level after the one won, never past the last level, and saves.
    /// </summary>
    public void SaveNextLevel(int level)
    {
        UserPrefs.currentLevel = Mathf.Min(lastLevel, Mathf.Max(UserPrefs.currentLevel, level + 1));
        UserPrefs.Save();
    }

    /// <summary>
    /// Loads the scene of that build index; 2 is the gameplay scene.
    /// </summary>
    public void LoadLoadingScreen(int sceneIndex)
    {
        Application.LoadLevelAsync(sceneIndex);
    }
}
