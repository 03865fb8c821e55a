/*
 * Checks level flow in the game scene: campaign and survival loading, enemy waves, building
 * damage, completion and failure, pausing, the camera, the tutorial and HUD widgets. Tests may
 * call Play more than once to start a fresh level, then advance simulated time and read UI text,
 * fill amounts, UserPrefs and object counts. UserPrefs.Load after an event proves the value was
 * written to storage, not just held in memory.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelLoad_PlacesTheMonster_MarksTargets_ShowsTheTarget_ScalesDifficulty()
    {
        Play(3);
        Transform start = Find<Transform>("LevelStart");
        Assert.Equal(start.position.x, Player.transform.position.x);
        Assert.Equal(start.position.z, Player.transform.position.z);
        Assert.Equal("0/95", Find<Text>("TargetXp").text);
        Assert.Equal(1, Count("SpecialTargetIndicator"));
        Assert.Equal("BuildingB", Object.FindObjectsOfType<Transform>().First(t => t.name == "SpecialTargetIndicator(Clone)").parent.name);
        // Level index 3 expects enemy damage at 1.03 and enemy XP at 1.3 times their base,
        // compared to 4 decimal places.
        Assert.Equal(1.03f, Refs.enemyDamageMultiplier, 4);
        Assert.Equal(1.3f, Refs.enemyXpMultiplier, 4);
        Assert.Equal(Refs.mainCam.GetComponent<SmoothFollow>().target, Player.GetComponent<ThirdPersonCharacter>().camTargetAerial.transform);

        // The best score is saved before the next Play so the survival HUD can show 42; survival
        // also hides the campaign target, the radar and the special-target marker.
        UserPrefs.highestEndlessXp = 42;
        UserPrefs.Save();
        Play(0, GameManager.GameMode.SurvivalMode);
        Assert.Equal("42", Find<Text>("EndlessXp").text);
        Assert.Null(Find<Text>("TargetXp"));
        Assert.False(Refs.radar.activeInHierarchy);
        Assert.Equal(0, Count("SpecialTargetIndicator"));
        Assert.True(Refs.survivalText.activeSelf);
        Host.Run(5f);
        Assert.False(Refs.survivalText.activeSelf);
    }

    [Fact]
    public void Waves_LevelNSpawnsTheFirstNWaves_LookShowsThem()
    {
        Play(2);
        Host.Run(5.1f);
        Assert.Equal(3, Count("FootSoldierGroup"));
        Program.Look();
        // The regex accepts any hundredths digit of the player's height, which settles near -2.
        Assert.Matches(@"  player KongRed\(Clone\): \(0\.00, -2\.0\d, 0\.00\) heading 0\n", Printed);
        Assert.Contains("  world BuildingB (BreakableBuilding): (8.00, 0.00, 4.00)\n", Printed);
        Assert.Equal(9, Printed.Split('\n').Count(l => l.StartsWith("  world FootSoldier (Enemy): ")));
        // Within 80 s more, level 2 brings three police cars but no tanks; level 5 has three
        // tanks, three helis and three turrets by 85.1 s.
        Host.Run(80f);
        Assert.Equal(3, Count("PoliceCar"));
        Assert.Equal(0, Count("Tank"));

        Play(5);
        Host.Run(85.1f);
        Assert.Equal(3, Count("Tank"));
        Assert.Equal(3, Count("Heli"));
        Assert.Equal(3, Count("Turret"));
    }

    [Fact]
    public void Buildings_SmokeThenFireThenCollapse_GiveXpCoinsAndHealth()
    {
        Play(0);
        BuildingBehavior a = Find<BuildingBehavior>("BuildingA");
        // Damage adds up: 30 shows black smoke, and 70 swaps it for fire smoke after a frame. At
        // 90 the building collapses, moving to layer 15, paying 20 XP and dropping out of
        // Attack.buildings; it then sinks and is destroyed with its fire by 3.5 s.
        a.Damage(20f);
        a.Damage(10f);
        Assert.Equal(1, Count("BlackSmoke"));
        a.Damage(30f);
        a.Damage(10f);
        Host.Frame();
        Assert.Equal(0, Count("BlackSmoke"));
        Assert.Equal(1, Count("FireSmoke"));
        Assert.Contains("[sound] BUILDINGHIT", Printed);
        a.Damage(20f);
        Assert.Equal(15, a.gameObject.layer);
        Assert.Equal(20f, Stats.currentXp);
        Assert.DoesNotContain(Attack.buildings, t => t == a.transform);
        Host.Run(1f);
        Assert.True(a.transform.position.y < -3f);
        Host.Run(2.5f);
        Assert.False(a);
        Assert.Equal(0, Count("FireSmoke"));

        BuildingBehavior b = Find<BuildingBehavior>("BuildingB");
        Transform piece = b.breakableChild.transform.GetChild(0);
        // 90 damage collapses building B at once; within 0.5 s its pieces are unparented and
        // flying, and it pays 10 bonus coins.
        b.Damage(90f);
        Host.Run(0.5f);
        Assert.False(b);
        Assert.Null(piece.parent);
        Assert.True(piece.GetComponent<Rigidbody>().velocity.magnitude > 0f);
        Assert.Equal(10, Stats.currentBonusCoins);

        Attack.Damage(50f);
        // Destroying a building heals the monster: 50 damage leaves 50, building C restores 20,
        // and the health bar reads 70/100 = 0.7.
        Find<BuildingBehavior>("BuildingC").Damage(90f);
        Assert.Equal(70f, Attack.health);
        Assert.Equal(0.7f, Refs.healthSprite.fillAmount, 3);
    }

    [Fact]
    public void LevelEnd_XpFillsTheBar_CompletesOnce_AddsCoins_UnlocksTheNext_ShowsTheAdThenThePopup()
    {
        Play(0);
        Stats.AddXp(29.5f);
        // 29.5 XP shows as 30/50 and the bar fills 0.6, so both use the rounded value; the raw
        // 29.5/50 = 0.59 would fail the 3-decimal check.
        Assert.Equal("30/50", Find<Text>("TargetXp").text);
        Assert.Equal(0.6f, Refs.targetXpSprite.fillAmount, 3);
        Stats.AddBonusCoins();
        Stats.AddXp(20f);
        Stats.AddXp(20f);
        // 69.5 XP passes the target of 50 and completes the level once: 27 coins are banked, the
        // rate counter goes to 1 and the HUD is hidden.
        Assert.True(SingletonForScripts<LevelManager>.Instance.isLevelComplete);
        Assert.Equal(27, UserPrefs.totalCoins);
        Assert.Equal(1, Variables.rateCount);
        Assert.Equal(0f, Refs.hud.GetComponent<CanvasGroup>().alpha);
        Host.Run(3.1f);
        Assert.Contains("[sound] LEVELCOMPLETIONSOUND", Printed);
        Assert.Contains("[ads] video: Finished", Printed);
        Assert.Equal(1, Count("LevelComplete"));
        UserPrefs.Load();
        Assert.Equal(1, UserPrefs.currentLevel);
        Assert.Equal(27, UserPrefs.totalCoins);
        Assert.Equal(50f, UserPrefs.highestEndlessXp);
    }

    [Fact]
    public void LevelEnd_Branches_RatePromptEveryThirdWin_NoAdsMeansPopupAtOnce_LastLevelStays_SurvivalRaisesBest()
    {
        Play(GameManager.lastLevel);
        UserPrefs.currentLevel = GameManager.lastLevel;
        Variables.rateCount = 2;
        Stats.AddXp(1000f);
        // With rateCount at 2 this is the third win, so the Enjoying prompt replaces
        // LevelComplete; at the last level currentLevel is not raised.
        Host.Run(3.1f);
        Assert.Equal(1, Count("Enjoying"));
        Assert.Equal(0, Count("LevelComplete"));
        Assert.Equal(GameManager.lastLevel, UserPrefs.currentLevel);

        Play(1);
        // With ads skipped, 65 XP on level 1 still completes, and the popup comes with no video
        // line printed.
        UserPrefs.isIgnoreAds = true;
        Stats.AddXp(65f);
        Host.Run(3.1f);
        Assert.Equal(1, Count("LevelComplete"));
        Assert.DoesNotContain("[ads] video", Printed);

        Play(0, GameManager.GameMode.SurvivalMode);
        float best = UserPrefs.highestEndlessXp;
        Stats.AddXp(10.2f);
        Host.Run(1.1f);
        // The stored best rises by 11 within 1.1 s of adding 10.2 XP, while the label shows best +
        // 10.2 rounded; survival never counts as complete.
        Assert.Equal(best + 11f, UserPrefs.highestEndlessXp);
        UserPrefs.Load();
        Assert.Equal(best + 11f, UserPrefs.highestEndlessXp);
        Assert.Equal(Mathf.RoundToInt(best + 10.2f).ToString(), Find<Text>("EndlessXp").text);
        Assert.False(SingletonForScripts<LevelManager>.Instance.isLevelComplete);
    }

    [Fact]
    public void PlayerDeath_LowersTheBar_FailsOnce_ReviveBringsBackHalf()
    {
        Play(0);
        Attack.Damage(40f);
        // 40 damage leaves 60/100 = 0.6 on the bar; the second 60 lands on a dead monster and must
        // not fail the level twice, hence exactly one failure sound.
        Assert.Equal(0.6f, Refs.healthSprite.fillAmount, 3);
        Attack.Damage(60f);
        Attack.Damage(60f);
        Assert.True(Attack.isDead);
        Host.Run(3.1f);
        Assert.Equal(1, Count("Revive"));
        Assert.Equal(1, Printed.Split('\n').Count(l => l == "[sound] LEVELFAILURESOUND"));
        Stats.AddXp(50f);
        Assert.False(SingletonForScripts<LevelManager>.Instance.isLevelComplete);

        Attack.RevivePlayer();
        Assert.False(Attack.isDead);
        Assert.Equal(50f, Attack.health);

        UserPrefs.isIgnoreAds = true;
        Attack.Damage(50f);
        Host.Run(3.1f);
        // With ads skipped, death opens LevelFail instead of Revive, and in survival it opens
        // EndlessModeEnd.
        Assert.Equal(1, Count("LevelFail"));
        Play(0, GameManager.GameMode.SurvivalMode);
        UserPrefs.isIgnoreAds = true;
        Attack.Damage(100f);
        Host.Run(3.1f);
        Assert.Equal(1, Count("EndlessModeEnd"));
    }

    [Fact]
    public void Pause_EscapeOrTheButtonOpensThePauseMenuAndStopsTime()
    {
        Play(0);
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        // A second Escape a frame later still leaves one pause menu, with timeScale 0, so
        // Time.time does not advance over a simulated second.
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1, Count("PauseMenu"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Refs.isPause);
        float time = Time.time;
        Host.Run(1f);
        Assert.Equal(time, Time.time);

        Play(0);
        Click("Pause");
        Assert.Equal(1, Count("PauseMenu"));
        Assert.Equal(0f, Refs.hud.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void Camera_Follows_ViewButtonToggles_ChangePlayerSwaps_FieldOfViewChanges()
    {
        Play(0);
        CrossPlatformInputManager.SetAxis("Vertical", 1f);
        Host.Run(2f);
        Transform cam = Refs.mainCam.transform;
        Transform target = Player.GetComponent<ThirdPersonCharacter>().camTargetAerial.transform;
        // After 2 s of walking forward, the follow camera trails the aerial target by under 12
        // units in z.
        Assert.True(cam.position.z < target.position.z && cam.position.z > target.position.z - 12f);

        Click("CameraView");
        Assert.Same(Player.GetComponent<ThirdPersonCharacter>().camTargetBack.transform, cam.parent);
        Assert.False(cam.GetComponent<SmoothFollow>().enabled);
        Click("CameraView");
        Assert.Null(cam.parent);
        Assert.True(cam.GetComponent<SmoothFollow>().enabled);

        CameraPosition views = cam.GetComponent<CameraPosition>();
        // The first swap to kong enters its back view, swapping to golem returns to the follow
        // camera, and the third swap brings kong back in back view.
        Click("ChangePlayer");
        Assert.True(views.kong.activeSelf);
        Assert.Same(views.kong, Refs.player);
        Assert.Same(views.kong.GetComponent<ThirdPersonCharacter>().camTargetBack.transform, cam.parent);
        Click("ChangePlayer");
        Assert.True(views.golem.activeSelf && !views.kong.activeSelf);
        Assert.Null(cam.parent);
        Assert.True(cam.gameObject.activeInHierarchy && cam.GetComponent<SmoothFollow>().enabled);
        Click("ChangePlayer");
        Assert.Same(views.kong.GetComponent<ThirdPersonCharacter>().camTargetBack.transform, cam.parent);
        Click("FovUp");
        Assert.Equal(65f, cam.GetComponent<Camera>().fieldOfView);
        Assert.Equal("65", views.fov.text);
    }

    [Fact]
    public void Tutorial_WalksItsFivePanels_AndIsNotShownOnceFinished()
    {
        Play(0, tutorialDone: false);
        GameObject[] panels = Object.FindObjectOfType<TutorialManager>().tutorialPannels;
        Assert.True(panels[0].activeSelf);
        // Attack is refused while panel 0 is up; a tenth of a second of forward input closes it.
        Assert.False(Click("Attack"));
        CrossPlatformInputManager.SetAxis("Vertical", 1f);
        Host.Run(0.1f);
        CrossPlatformInputManager.SetAxis("Vertical", 0f);
        Assert.False(panels[0].activeSelf);
        // Each later panel follows 3.1 s after its action (Attack, Stomp, CameraView), and MapOK
        // closes panel 4.
        Host.Run(3.1f);
        Assert.True(panels[1].activeSelf);
        Click("Attack");
        Host.Run(3.1f);
        Assert.True(panels[2].activeSelf && !panels[1].activeSelf);
        Click("Stomp");
        Host.Run(3.1f);
        Assert.True(panels[3].activeSelf && !panels[2].activeSelf);
        Click("CameraView");
        Host.Run(3.1f);
        Assert.True(panels[4].activeSelf);
        Click("MapOK");
        Assert.False(panels[4].activeSelf);

        Host.LoadScene("GamePlayScene");
        Host.Run(0.04f);
        Assert.False(TutorialManager.instance.isTutorialActive);
        Assert.True(Click("Attack"));
    }

    [Fact]
    public void Widgets_MinimapArrowFollowsHeading_ComboTimerRefills_HealthBarClamps()
    {
        Play(0);
        Player.transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Frame();
        // A heading of 90° turns the minimap arrow to 270° about z, which is -90° wrapped into
        // 0–360.
        Assert.Equal(270f, Refs.mapController.arrow.ArrowRect.rotation.eulerAngles.z, 1);
        Assert.Equal(50f, Find<InnerMap>("InnerMap").getMapRadius());

        ComboAttackTimer combo = Find<ComboAttackTimer>("Combo");
        Click("Combo");
        Assert.False(Click("Combo"));
        // The combo locks after one use; its refill bar is 0.7–0.8 full after 1 s and hidden by 4
        // s, when Combo works again.
        Host.Run(1f);
        Assert.InRange(combo.RefillBar.fillAmount, 0.7f, 0.8f);
        Host.Run(3f);
        Assert.False(combo.RefillBar.gameObject.activeSelf);
        Assert.True(Click("Combo"));

        PlayerHealthBarController bar = Find<PlayerHealthBarController>("HealthBar");
        bar.setHealth(0.5f);
        // 0.5 plus 0.7 would give 1.2, but the health fill is clamped to 1.
        bar.increaseHealth(0.7f);
        Assert.Equal(1f, Refs.healthSprite.fillAmount);
    }
}
