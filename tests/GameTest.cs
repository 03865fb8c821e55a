using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world with PlayerPrefs of its own, on the example's scenes,
/// and reads what the game prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();

    static GameTest() => Scenes.Register();

    protected GameTest()
    {
        Host.Reset(Path.GetTempFileName());
        Console.SetOut(output);
        UserPrefs.UnlockPlayer = UserPrefs.RevivePlayer = UserPrefs.UnlockSurvivalMode = false;
        Variables.rateCount = 0;
    }

    protected string Printed => output.ToString();

    /// <summary>No script threw or logged an error.</summary>
    public void Dispose() => Assert.DoesNotContain("[error]", Printed);

    /// <summary>The Plugins scene, which goes on to the menu.</summary>
    protected static void StartAtMenu()
    {
        Host.LoadScene("Plugins");
        Host.Run(0.04f);
    }

    /// <summary>Starts a level as a returning player, whose tutorial is done.</summary>
    protected static void Play(int level, GameManager.GameMode mode = GameManager.GameMode.Campaign, bool tutorialDone = true)
    {
        StartAtMenu();
        PlayerPrefs.SetInt("TutorialComplete", tutorialDone ? 1 : 0);
        SingeltonBase<GameManager>.Instance.currentGameMode = mode;
        Constants.selectedLevel = level;
        Host.LoadScene("GamePlayScene");
        Host.Run(0.04f);
    }

    protected static bool Click(string name) => Program.Click(name);
    protected static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
    protected static GameObject Player => SingletonForScripts<LevelManager>.Instance.player;
    protected static AttackController Attack => Player.GetComponent<AttackController>();
    protected static PlayerStats Stats => Player.GetComponent<PlayerStats>();
    protected static References Refs => SingletonForScripts<References>.Instance;
    protected static int Count(string prefix) => Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith(prefix + "(Clone)"));

    /// <summary>Puts the monster at a point, facing +z, as walking there would.</summary>
    protected static void PlaceMonster(Vector3 position)
    {
        Player.transform.position = position;
        Player.transform.rotation = Quaternion.identity;
    }
}
