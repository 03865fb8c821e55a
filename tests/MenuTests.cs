/*
 * Runs the menu flow from the splash scene: the intro, character selection and upgrades, choosing
 * a campaign level or survival, leaderboards, rewarded ads, the share menu, sound and the walking
 * menu monster. StartAtMenu places a test at the main menu, and buttons are pressed with Click,
 * whose result shows whether the press was accepted. UserPrefs.Load after an action checks that it
 * was saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    [Fact]
    public void Start_PlaysTheIntroAndReachesTheMenu_QualityFollowsMemory()
    {
        // 1024 of memory gives quality level 0 and 2048 gives level 1.
        Host.SetMemory(1024);
        Host.LoadScene("Splash");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        // 0.1 s is enough to play the intro movie, load the Plugins scene and reach MenuScene.
        Host.Run(0.1f);
        Assert.Contains("[movie] intro.mp4", Printed);
        Assert.Contains("[scene] Plugins", Printed);
        Assert.Equal("MenuScene", Host.scene);
        Assert.NotNull(GameObject.FindWithTag(Tags.MainMenu));

        Host.SetMemory(2048);
        Host.LoadScene("Splash");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void CharacterSelection_ShowsEachMonster_LockedOnesCannotPlayUntilUnlocked()
    {
        StartAtMenu();
        Click("Campaign");
        PlayerSelectionMenu menu = Object.FindObjectOfType<PlayerSelectionMenu>();
        // Stat bars are fractions of a maximum: KongBlue's expected fills are 100/220 for health
        // and 1/2.2 for dexterity.
        Assert.Equal(0.5f, menu.playerStats[0].health.fillAmount);
        Assert.False(menu.previous.interactable);

        Assert.True(Click("Next"));
        Assert.Equal("KongBlue", menu.selectedPlayer);
        Assert.True(menu.players[1].activeSelf && !menu.players[0].activeSelf);
        // The stats panel is the great-grandparent of the dexterity image.
        Assert.True(menu.playerStats[1].dexterity.transform.parent.parent.parent.gameObject.activeSelf);
        Assert.Equal(100f / 220f, menu.playerStats[1].health.fillAmount, 3);
        Assert.Equal(1f / 2.2f, menu.playerStats[1].dexterity.fillAmount, 3);
        Assert.True(menu.locked.gameObject.activeSelf);
        // A locked monster cannot be played; UnlockNow unlocks it and saves that, and Play then
        // passes KongBlue to GameManager.
        Assert.False(Click("Play"));

        menu.UnlockNow();
        Assert.True(Click("Play"));
        UserPrefs.Load();
        Assert.True(UserPrefs.players[1].isUnlocked);
        Assert.Equal("KongBlue", SingeltonBase<GameManager>.Instance.selectedPlayer);
    }

    [Fact]
    public void Upgrade_SpendsCoinsAndSaves_TooFewOpensOutOfCoins_TheCapRemovesIt()
    {
        StartAtMenu();
        UserPrefs.totalCoins = 50;
        UserPrefs.Save();
        Click("Campaign");
        Click("Upgrade");
        Assert.NotNull(GameObject.FindWithTag("LevelOutOfCoins"));
        Assert.Equal(50, UserPrefs.totalCoins);
        Assert.Equal(100f, UserPrefs.players[0].health);

        UserPrefs.totalCoins = 500;
        Click("Upgrade");
        // Each upgrade costs 100 coins and raises health by 20 and the attack multiplier to 1.2 on
        // the first step. So 500 coins buy five upgrades, taking health from 100 to 200 and coins
        // to 0, after which Upgrade is refused.
        Assert.Equal(400, UserPrefs.totalCoins);
        Assert.Equal(1.2f, UserPrefs.players[0].attackMultiplier, 3);
        Assert.Equal("400", Find<Text>("Coins").text);
        UserPrefs.Load();
        Assert.Equal(120f, UserPrefs.players[0].health);

        for (int i = 0; i < 4; i++) Click("Upgrade");
        Assert.Equal(200f, UserPrefs.players[0].health);
        Assert.False(Click("Upgrade"));
        Assert.Equal(0, UserPrefs.totalCoins);
    }

    [Fact]
    public void Play_CampaignChoosesAnUnlockedLevel_SurvivalIsUnlockedByAnAdThenGoesStraightIn()
    {
        StartAtMenu();
        // currentLevel 1 unlocks the first two levels: Level3 is refused, while Level2 loads as
        // zero-based selectedLevel 1.
        UserPrefs.currentLevel = 1;
        UserPrefs.Save();
        Click("Campaign");
        Click("Play");
        Assert.NotNull(GameObject.FindWithTag(Tags.levelSelectionMenu));
        Assert.Equal(GameManager.GameState.LEVELSELECTION, SingeltonBase<GameManager>.Instance.currentGameState);
        Assert.False(Click("Level3"));
        Assert.True(Click("Level2"));
        Assert.Equal("GamePlayScene", Host.scene);
        Assert.Equal(1, Constants.selectedLevel);
        Assert.Equal(GameManager.GameState.GAMEPLAY, SingeltonBase<GameManager>.Instance.currentGameState);

        Host.LoadScene("MenuScene");
        // The first Survival click plays a rewarded ad that unlocks and saves the mode, staying on
        // the menu; the second leaves the menu, and Play then starts a non-campaign level.
        Click("Survival");
        Assert.Contains("[ads] rewardedVideo: Finished", Printed);
        Assert.NotNull(GameObject.FindWithTag(Tags.MainMenu));
        UserPrefs.Load();
        Assert.True(UserPrefs.IsSurvivalModeUnlocked);
        Click("Survival");
        Assert.Null(GameObject.FindWithTag(Tags.MainMenu));
        Click("Play");
        Host.Frame();
        Assert.Equal("GamePlayScene", Host.scene);
        Assert.False(SingletonForScripts<LevelManager>.Instance.isCampaignMode);
    }

    [Fact]
    public void Leaderboards_SignInSubmitShowAndSignOut()
    {
        StartAtMenu();
        Assert.Contains("Successfully Signed-in to LeaderBoard", Printed);
        Click("SubmitScore");
        Click("ShowLeaderBoard");
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: local player 3000", Printed);

        UserPrefs.highestEndlessXp = 4200.4f;
        // After 2 s, the best score of 4200.4 shows on the leaderboard as 4200.
        Host.Run(2f);
        Click("LeaderBoard");
        Assert.Contains("local player 4200", Printed);
        Assert.Contains("Design event: ShowLeaderBoard", Printed);

        Click("SignOut");
        Assert.False(Social.localUser.authenticated);
        Click("LeaderBoard");
        // Once signed out, pressing LeaderBoard signs in again.
        Assert.Contains("Sign-in to LeaderBoard Successfully", Printed);
    }

    [Fact]
    public void RewardedAds_GrantEachFlagOnce_ElseUnlockTheNextLevel_FailureOpensNoMoreAds()
    {
        StartAtMenu();
        Click("Campaign");
        Click("Play");
        UserPrefs.UnlockPlayer = UserPrefs.UnlockSurvivalMode = true;
        // Each rewarded ad clears one pending flag, UnlockPlayer first and then survival, without
        // raising the level; only with no flags left does the third ad unlock level index 1.
        Click("UnlockNextLevel");
        Assert.False(UserPrefs.UnlockPlayer);
        Assert.True(UserPrefs.UnlockSurvivalMode);
        Click("UnlockNextLevel");
        Assert.True(UserPrefs.IsSurvivalModeUnlocked);
        Assert.Equal(0, UserPrefs.currentLevel);

        Click("UnlockNextLevel");
        Assert.Equal(1, UserPrefs.currentLevel);
        Assert.NotNull(GameObject.FindWithTag("SucessfullyUnlocked"));
        Assert.True(Click("Level2"));

        Host.LoadScene("MenuScene");
        Click("Campaign");
        Click("Play");
        // A failed ad opens NoMoreAds and leaves the level as it was.
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Failed;
        Click("UnlockNextLevel");
        Assert.NotNull(GameObject.FindWithTag("NoMoreAds"));
        Assert.Equal(1, UserPrefs.currentLevel);
    }

    [Fact]
    public void ShareMenu_DropDownZoomsInAndOut_ButtonsMoveForwardAndBack()
    {
        StartAtMenu();
        Transform dropDown = Object.FindObjectOfType<SocialMediaButtonsHandler>().Share_DropDown.transform;
        Click("Social");
        // Each Social click toggles the drop-down: full size after 0.2 s, shrunk to zero after 0.6
        // s.
        Host.Run(0.2f);
        Assert.Equal(Vector3.one, dropDown.localScale);
        Click("Social");
        Host.Run(0.6f);
        Assert.Equal(Vector3.zero, dropDown.localScale);

        ITweenMagic facebook = Find<ITweenMagic>("Facebook");
        // Share moves that button to its end position within 0.6 s, and a second Share brings it
        // back to the start.
        Click("Share");
        Host.Run(0.6f);
        Assert.Equal(facebook.endPosition, facebook.transform.position);
        Click("Share");
        Host.Run(0.6f);
        Assert.Equal(facebook.startPosition, facebook.transform.position);
    }

    [Fact]
    public void Sound_EachStatePlaysItsClip_MutedPlaysNothing_MenuMonsterHitPlaysHitSound()
    {
        StartAtMenu();
        Assert.Contains("[sound] HITSOUND", Printed);
        SoundManager sound = SingletonForScripts<SoundManager>.Instance;
        sound.PlaySound(GameManager.SoundState.PUNCHSOUND);
        // EndsWith makes sure PUNCHSOUND is the latest line, not one printed earlier.
        Assert.EndsWith("[sound] PUNCHSOUND\n", Printed);

        // With sound off, PlaySound prints nothing.
        UserPrefs.isSound = false;
        sound.PlaySound(GameManager.SoundState.TREEHIT);
        Assert.DoesNotContain("[sound] TREEHIT", Printed);
    }

    [Fact]
    public void MenuMonster_WalksToItsTarget_DestroyAfterRemovesIt_SpritesFoundByName()
    {
        StartAtMenu();
        AICharacterControl monster = Object.FindObjectOfType<AICharacterControl>();
        Host.Run(5f);
        Vector3 gap = monster.target.position - monster.transform.position;
        // Only the horizontal gap counts; the monster must get within 1.5 units of its target in 5
        // s.
        Assert.True(new Vector3(gap.x, 0, gap.z).magnitude <= 1.5f);

        destroyAfter timer = monster.gameObject.AddComponent<destroyAfter>();
        timer.secondsToDestroy = 1f;
        // With a 1 s setting, destroyAfter removes the monster between 0.9 s and 1.1 s.
        Host.Run(0.9f);
        Assert.True(monster);
        Host.Run(0.2f);
        Assert.False(monster);

        ReferenceScript references = new GameObject().AddComponent<ReferenceScript>();
        references.sprites = new[] { new Sprite { name = "coin" }, new Sprite { name = "gem" } };
        Assert.Same(references.sprites[1], references.GetSprite("gem"));
        // GetSprite matches names exactly, so Gem does not find gem.
        Assert.Null(references.GetSprite("Gem"));
    }
}
