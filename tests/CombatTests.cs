/*
 * Drives combat in the game scene through the GameTest helpers. Each test starts a level, presses
 * buttons, moves the joystick or spawns enemy prefabs, and advances simulated time. It then checks
 * health, XP, object counts and the sound lines in Printed. Positions and durations sit just
 * inside or outside reaches and timers, so changing the game's ranges or cooldowns moves these
 * thresholds.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

public class CombatTests : GameTest
{
    static EnemyController Spawn(GameObject prefab, Vector3 position)
        => Object.Instantiate(prefab, position, Quaternion.identity).GetComponent<EnemyController>();

    [Fact]
    public void Move_TheJoystickMovesTheMonster_SprintSpeedsItUpThenRefills()
    {
        Play(0);
        Vector3 start = Player.transform.position;
        CrossPlatformInputManager.SetAxis("Vertical", 1f);
        Host.Run(1f);
        float walked = Player.transform.position.z - start.z;
        Assert.True(walked > 2f);

        Click("Sprint");
        Vector3 before = Player.transform.position;
        Host.Run(1f);
        Assert.True(Player.transform.position.z - before.z > walked * 1.5f);
        Assert.False(Refs.sprintButton.interactable);
        // After 4.1 s more the sprint is over, and the refill image (the button's first child)
        // sits between 0.7 and 0.8; 15 s later the button is usable again.
        Host.Run(4.1f);
        Assert.False(Player.GetComponent<ThirdPersonCharacter>().sprint);
        Assert.InRange(Refs.sprintButton.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount, 0.7f, 0.8f);
        Host.Run(15f);
        Assert.True(Refs.sprintButton.interactable);
    }

    [Fact]
    public void PunchAndStomp_DamageWhatIsInReach_StompIsLockedUntilItsBarDrains()
    {
        Play(0);
        GameObject car = Find<TrafficAI>("TrafficCar").gameObject;
        // The car and tree sit on either side of the monster: the punch spares the car, while the
        // stomp destroys it and gives the tree a Rigidbody, after which the tree is gone within 3
        // s.
        car.transform.position = new Vector3(3, 0, 2);
        GameObject tree = Find<Transform>("Tree").gameObject;
        tree.transform.position = new Vector3(-2.6f, 0, 2);

        Click("Attack");
        BuildingBehavior a = Find<BuildingBehavior>("BuildingA");
        Assert.Equal(60f, a.health);
        Assert.True(car);

        Click("Stomp");
        Assert.Equal(30f, a.health);
        Assert.False(car);
        Assert.NotNull(tree.GetComponent<Rigidbody>());
        Assert.Contains("[sound] TREEHIT", Printed);
        Assert.Contains("[sound] DESTROYEDSOUND", Printed);
        Assert.False(Refs.stompButton.interactable);
        Assert.False(Click("Stomp"));
        // The stomp lock lasts between 19.9 s and 20.1 s; until then Click returns false.
        Host.Run(19.9f);
        Assert.False(Refs.stompButton.interactable);
        Host.Run(0.2f);
        Assert.True(Click("Stomp"));
        Host.Run(3f);
        Assert.False(tree);
    }

    [Fact]
    public void Rage_XpFillsTheBar_TheButtonStartsIt_BuildingsFallToOneStomp_ItEnds()
    {
        Play(0, GameManager.GameMode.SurvivalMode);
        // 150 XP fills the rage bar: after 75 the fill is 0.5 and the button is still hidden, and
        // after the next 75 Rage can be pressed.
        Stats.AddXp(75f);
        Assert.Equal(0.5f, Refs.rageSprite.fillAmount);
        Assert.False(Refs.rageButton.activeSelf);
        Stats.AddXp(75f);
        Assert.True(Click("Rage"));
        ThirdPersonUserControl control = Player.GetComponent<ThirdPersonUserControl>();
        Assert.True(control.isRageActive);
        Assert.True(Player.GetComponent<ThirdPersonCharacter>().sprint);
        Stats.AddXp(75f);
        Assert.Equal(1f, Refs.rageSprite.fillAmount);

        // Beside building A, one stomp within 0.6 s of rage levels it; 10 s later rage has ended,
        // the bar is empty and the HUD is fully shown.
        PlaceMonster(new Vector3(0, -2, 1.5f));
        Host.Run(0.6f);
        Assert.False(Find<BuildingBehavior>("BuildingA"));
        Host.Run(10f);
        Assert.False(control.isRageActive);
        Assert.Equal(0f, Refs.rageSprite.fillAmount);
        Assert.Equal(1f, Refs.hud.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void Soldiers_ShootTheStillMonster_DieOnContact_TheLastOfAGroupRespawnsIt()
    {
        Play(0);
        GameObject group = Object.Instantiate(Refs.es.footSoldier, new Vector3(0, 0, -20), Quaternion.identity);
        Host.Run(1.1f);
        // 100 - 3 × 2 = 94: three soldier hits of 2 land within 1.1 s while the monster stands
        // still.
        Assert.Equal(100f - 3 * 2f, Attack.health);
        Assert.Contains("[sound] SOLDIERSHOOT", Printed);

        FootSoldierController[] soldiers = Enumerable.Range(0, 3).Select(i => group.transform.GetChild(i).GetComponent<FootSoldierController>()).ToArray();
        soldiers[0].Damage();
        soldiers[1].Damage();
        Host.Frame();
        Assert.Equal(1, Count("FootSoldierGroup"));
        // Touching the last soldier kills it and destroys its group; a new group keeps the count
        // at 1, and the three deaths total 15 XP.
        PlaceMonster(soldiers[2].transform.position);
        Host.Run(0.1f);
        Assert.False(group);
        Assert.Equal(1, Count("FootSoldierGroup"));
        Assert.Equal(15f, Stats.currentXp);
    }

    [Fact]
    public void Vehicles_ChaseAndFireMissiles_AMissileHurts_RammersHurtAndRespawn()
    {
        Play(0);
        EnemyController tank = Spawn(Refs.es.tank, new Vector3(0, 0, -40));
        Host.Run(2f);
        // Starting at z -40, the tank must gain over 5 in z within 2 s, then stop between z -21.5
        // and -19 while firing.
        Assert.True(tank.transform.position.z > -40f + 5f);
        Host.Run(4f);
        Assert.InRange(tank.transform.position.z, -21.5f, -19f);
        Assert.Contains("[sound] TANKSHOOT", Printed);
        Assert.True(Attack.health < 100f);

        float health = Attack.health;
        EnemyController police = Spawn(Refs.es.policeCar, new Vector3(10, 0, 0));
        Host.Run(2f);
        // A police car from x 10 rams within 2 s: it is destroyed, costs 10 health, gives 10 XP
        // and is replaced by one new car.
        Assert.False(police);
        Assert.Equal(health - 10f, Attack.health);
        Assert.Equal(1, Count("PoliceCar"));
        Assert.Equal(10f, Stats.currentXp);

        PlaceMonster(new Vector3(20, -2, 0));
        Spawn(Refs.es.turret, new Vector3(0, 0, 30));
        FootSoldierController soldier = Object.Instantiate(Refs.es.footSoldier, new Vector3(0, 0, -10), Quaternion.identity).GetComponentInChildren<FootSoldierController>();
        Host.Frame();
        // After the swap, within 3.1 s a missile homes on the new player's camTargetAerial and the
        // soldier's shoot point faces it within 1 degree.
        Click("ChangePlayer");
        Host.Run(3.1f);
        Transform aim = Refs.player.GetComponent<ThirdPersonCharacter>().camTargetAerial.transform;
        Assert.Contains(Object.FindObjectsOfType<MissileMover>(), m => m.target == aim);
        Assert.Equal(0f, Vector3.Angle(soldier.shootPoint.forward, aim.position - soldier.shootPoint.position), 1);
        Assert.True(Refs.player.GetComponent<AttackController>().health < 100f);
    }

    [Fact]
    public void EnemiesDie_ToPunches_GiveXp_RespawnTheirKind_ADestroyedHeliCrashes()
    {
        Play(0);
        PlaceMonster(new Vector3(0, -2, -10));
        Spawn(Refs.es.turret, new Vector3(0, 0, -7));
        Spawn(Refs.es.heli, new Vector3(1, 0, -8));
        Host.Frame();
        Click("Attack");
        Host.Frame();
        // One punch kills the turret and heli in reach for 20 XP; each kind respawns once, and the
        // heli's wreck is gone 2 s later, leaving a second blast.
        Assert.Equal(20f, Stats.currentXp);
        Assert.Equal(1, Count("Turret"));
        Assert.Equal(1, Count("Heli"));
        Assert.Equal(1, Count("DestroyedHeli"));
        Assert.Equal(1, Count("BlastEffect"));
        Host.Run(2f);
        Assert.Equal(0, Count("DestroyedHeli"));
        Assert.Equal(2, Count("BlastEffect"));
    }

    [Fact]
    public void RenderingOrNot_LetsAShooterShootOnlyWhileSeen()
    {
        Play(0);
        EnemyController turret = Spawn(Refs.es.turret, new Vector3(0, 0, 30));
        Host.Frame();
        // The test relies on z 30 being seen by the camera and z -40 not, so the turret shoots
        // only at the first spot.
        Assert.True(turret.shooting);
        turret.transform.position = new Vector3(0, 0, -40);
        Host.Frame();
        Assert.False(turret.shooting);
    }
}
