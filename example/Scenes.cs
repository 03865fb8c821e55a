/*
 * Builds every scene and prefab of the game in code. Register hands the four scene builders and
 * three menu prefabs to Host, and Host.LoadScene later runs a builder. A builder creates the
 * objects, adds behaviours and fills their fields before any Awake runs, because LoadScene wakes
 * the roots only once the build returns. Prefabs made through Host.Prefab are assets outside the
 * world: when one is instantiated, fields that point into its own tree are remapped to the copies,
 * while assets outside it, such as the shared blast effect, stay shared. The helpers at the end
 * create plain or UI objects under a parent, and Register must run before any scene loads or menu
 * resource is loaded.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part: the game's scenes and prefabs built in code, as the scene and prefab files
/// would hold them. Art, sounds and the movie are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer numbers used both as object layers and as bit masks built with 1 &lt;&lt; layer; 4 is
    /// Unity's built-in Water layer.
    /// </summary>
    public const int PlayerLayer = 8, EnemyLayer = 9, BuildingLayer = 10, PropLayer = 11, WaterLayer = 4;
    /// <summary>
    /// One past the last level index, so levels are numbered 0 through GameManager.lastLevel.
    /// </summary>
    public const int LevelCount = GameManager.lastLevel + 1;

    /// <summary>
    /// Host.SceneName finds a scene by these indices, so each index must stay unique; AddScene keys
    /// on the name, so a repeated name replaces the earlier builder.
    /// </summary>
    public static void Register()
    {
        QualitySettings.names = new[] { "HalfRes", "FullRes" };
        Host.AddScene(0, "Splash", Splash);
        Host.AddScene(1, "Plugins", Plugins);
        Host.AddScene(2, "GamePlayScene", GamePlay);
        Host.AddScene(3, "MenuScene", Menu);
        // The menu prefabs are built once, here, and stored under these paths; Menu instantiates
        // MainMenu from its path through Resources.Load.
        Host.AddResource("uGUIMenus/MainMenu", MainMenu());
        Host.AddResource("uGUIMenus/PlayerSelectionMenu", PlayerSelection());
        Host.AddResource("uGUIMenus/LevelSelectionMenu", LevelSelection());
    }

    static void Splash()
    {
        GameObject splash = Obj("Splash");
        // The splash object starts inactive and reaches the movie player only through its private
        // originalSplash field.
        splash.SetActive(false);
        IntroMoviePlayer intro = Obj("IntroMoviePlayer").AddComponent<IntroMoviePlayer>();
        Set(intro, "movieFileName", "intro");
        Set(intro, "originalSplash", splash);
        Obj("Quality").AddComponent<Quality>();
    }

    static void Plugins()
    {
        Obj("GameManager").AddComponent<GameManager>();
        // One empty clip per SoundState name, named after it, in the order Enum.GetNames returns,
        // which is by underlying value; adding a state adds a clip.
        Obj("SoundManager").AddComponent<SoundManager>().clips =
            Enum.GetNames(typeof(GameManager.SoundState)).Select(n => new AudioClip { name = n }).ToArray();
        Obj("GAManager").AddComponent<GAManager>();
        Obj("AdsManager").AddComponent<AdsManager>();
        Obj("UnityAdsExample").AddComponent<UnityAdsExample>();
        Obj("UnityAdsEventListener").AddComponent<UnityAdsEventListener>();
        Obj("LeaderboardManager").AddComponent<LeaderboardManager>().Leaderboard_ID = "YOUR_LEADERBOARD_ID";
    }

    static void Menu()
    {
        // MainCamera turns the camera to look at the origin.
        MainCamera(new Vector3(0, 5, -15));
        Object.Instantiate(Resources.Load("uGUIMenus/MainMenu"));

        GameObject board = Ui("LeaderBoard", null);
        // Both handlers sit on one panel, and each button below calls one of their methods through
        // an ordinary runtime listener.
        LeaderBoardUIHandler handler = board.AddComponent<LeaderBoardUIHandler>();
        LeaderBoard leaderBoard = board.AddComponent<LeaderBoard>();
        Btn("SignIn", board.transform, handler.SignIn);
        Btn("SubmitScore", board.transform, handler.SubmitScore);
        Btn("ShowLeaderBoard", board.transform, handler.showLeaderBoard);
        Btn("SignOut", board.transform, handler.SignOut);
        Btn("LeaderBoard", board.transform, leaderBoard.ShowLeaderBoard);

        GameObject share = Ui("ShareMenu", null);
        SocialMediaButtonsHandler social = share.AddComponent<SocialMediaButtonsHandler>();
        social.Share_DropDown = Ui("ShareDropDown", share.transform);
        // The drop-down exists from the start but at scale zero, so it takes up no space on
        // screen.
        social.Share_DropDown.transform.localScale = Vector3.zero;
        Btn("Social", share.transform, social.OnSocialBtnClick);
        Btn("Share", share.transform, social.ShareButton);
        // Each share button gets an ITweenMagic whose start is the button's own position and whose
        // end is 100 units to the right at the same height; Facebook, Twitter and ConnectLine
        // stand at y 0, 50 and 100.
        ITweenMagic Mover(string name, float y)
        {
            ITweenMagic m = Btn(name, share.transform).gameObject.AddComponent<ITweenMagic>();
            m.startPosition = m.transform.position = new Vector3(0, y, 0);
            m.endPosition = new Vector3(100, y, 0);
            return m;
        }
        social.facebookButton = Mover("Facebook", 0);
        social.twitterButton = Mover("Twitter", 50);
        social.connectline = Mover("ConnectLine", 100);

        // The menu monster stands at z -5 and its AI target at z 5.
        GameObject monster = Obj("MenuMonster", null, new Vector3(0, 0, -5));
        AICharacterControl ai = monster.AddComponent<AICharacterControl>();
        // Disabled: Host's frame loop skips disabled behaviours, so this one gets neither Start
        // nor Update.
        monster.AddComponent<ThirdPersonUserControl>().enabled = false;
        monster.AddComponent<MainMenuPlayerAI>();
        // Nothing above adds an Animator or a NavMeshAgent, so these lines rely on adding
        // AICharacterControl having brought them along; if either is missing, GetComponent gives
        // nothing and the line throws.
        monster.GetComponent<Animator>().events["OnGround"] = "AttackHitEvent";
        monster.GetComponent<NavMeshAgent>().stoppingDistance = 1f;
        ai.target = Obj("MenuMonsterTarget", null, new Vector3(0, 0, 5)).transform;
    }

    static GameObject MainMenu() => Host.Prefab("MainMenu", g =>
    {
        g.tag = Tags.MainMenu;
        // Both buttons go to the same OnButtonPress and are told apart only by their string
        // argument.
        MainMenu menu = g.AddComponent<MainMenu>();
        Btn("Campaign", g.transform, menu, "OnButtonPress", "Campaign");
        Btn("Survival", g.transform, menu, "OnButtonPress", "Survival");
    });

    static GameObject PlayerSelection() => Host.Prefab("PlayerSelectionMenu", g =>
    {
        g.tag = Tags.PlayerSelectionMenu;
        PlayerSelectionMenu menu = g.AddComponent<PlayerSelectionMenu>();
        menu.selectedPlayer = "KongRed";
        // The Select uses the one-argument Ui overload, making one UI object per name; only index
        // 0, matching selectedPlayer, starts active, along with its stats.
        menu.players = new[] { "KongRed", "KongBlue", "GolemBrown", "GolemOrange" }.Select(Ui).ToArray();
        for (int i = 0; i < menu.players.Length; i++)
        {
            menu.players[i].transform.SetParent(g.transform, false);
            menu.players[i].SetActive(i == 0);
            GameObject stats = Ui("Stats" + i, g.transform);
            Transform bars = Ui("Bars", Ui("Panel", stats.transform).transform).transform;
            // One entry per player in the same order, so index i of players and of playerStats
            // describe the same character; the three bars start full, since Img's default fill is
            // 1.
            menu.playerStats.Add(new PlayerSelectionMenu.PlayerAttributes { dexterity = Img("Dexterity", bars), health = Img("Health", bars), stamina = Img("Stamina", bars) });
            stats.SetActive(i == 0);
        }
        // Next and Previous share one method and pass +1 or -1 as the step.
        menu.next = Btn("Next", g.transform, menu, "OnPlayerSelected", 1);
        menu.previous = Btn("Previous", g.transform, menu, "OnPlayerSelected", -1);
        menu.play = Btn("Play", g.transform, menu, "OnButtonPress", "Play");
        menu.upgrade = Btn("Upgrade", g.transform, menu, "UpgradePlayer");
        menu.unlockPlayer = Btn("UnlockPlayer", g.transform, menu, "OnButtonPress", "UnlockPlayer");
        Btn("FreeCoins", g.transform, menu, "OnButtonPress", "FreeCoins");
        Btn("Back", g.transform, menu, "OnButtonPress", "Back");
        menu.locked = Img("Locked", g.transform);
        // Shows the upgrade price from Constants as text.
        menu.upgradeCoinsText = Txt("UpgradeCoins", g.transform, Constants.CoinsRequiredToUpgradePlayer.ToString());
        menu.coins = Txt("Coins", g.transform);
    });

    static GameObject LevelSelection() => Host.Prefab("LevelSelectionMenu", g =>
    {
        g.tag = Tags.levelSelectionMenu;
        LevelSelectionMenu menu = g.AddComponent<LevelSelectionMenu>();
        // Button names count from 1 but pass a zero-based index: with LevelCount 3, Level1, Level2
        // and Level3 pass 0, 1 and 2.
        menu.levelButtons = Enumerable.Range(0, LevelCount).Select(i => Btn("Level" + (i + 1), g.transform, menu, "OnLevelSelected", i)).ToArray();
        menu.unlockNextLevel = Btn("UnlockNextLevel", g.transform, menu, "UnlockNextLevel");
    });

    static void GamePlay()
    {
        // A 1000 by 1 by 1000 box centred at y -0.5 spans y -1 to 0, so its top face is the ground
        // at y 0 on which everything else stands.
        Obj("Ground", null, new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
        GameObject cam = MainCamera(new Vector3(0, 8, -10));
        // The follow and the two camera views share the camera object; CamStats fields that are
        // not set keep their defaults.
        SmoothFollow follow = cam.AddComponent<SmoothFollow>();
        follow.rotationDamping = 3f;
        follow.heightDamping = 2f;
        follow.height = 8f;
        CameraPosition views = cam.AddComponent<CameraPosition>();
        views.aerialViewCamPositon = new CameraPosition.CamStats { distance = 10, height = 8, rotationDamping = 3, playerTurnOffset = 1 };
        views.backViewCamPositon = new CameraPosition.CamStats { playerTurnOffset = 0.5f };
        // Kong and Golem are whole monsters placed in the scene but inactive; see SceneMonster.
        views.kong = SceneMonster("Kong");
        views.golem = SceneMonster("Golem");

        GameObject hud = Ui("Hud", null);
        hud.AddComponent<CanvasGroup>();
        Transform h = hud.transform;
        views.fov = Txt("Fov", h, "60");

        // References gets the camera, the HUD, the effect assets and the controls built here, all
        // set before any Awake runs.
        References refs = Obj("References").AddComponent<References>();
        refs.mainCam = cam;
        refs.hud = hud;
        refs.blackSmoke = Effect("BlackSmoke");
        refs.fireSmoke = Effect("FireSmoke");
        refs.buildingExplosionEffect = Effect("BuildingExplosion");
        refs.highDeviceStompEffect = Effect("StompEffect");
        refs.lowDeviceStompEffect = Effect("LowStompEffect");
        refs.propDestructionEffect = Effect("PropDestruction");
        // Sprint, Stomp and Attack press CrossPlatformInput buttons; Attack is kept only in a
        // local variable and handed to the tutorial further down.
        refs.sprintButton = InputButton("Sprint", h);
        refs.stompButton = InputButton("Stomp", h);
        Button attack = InputButton("Attack", h);
        // The rage button starts hidden.
        refs.rageButton = Btn("Rage", h, refs, "ActivateRageMode").gameObject;
        refs.rageButton.SetActive(false);
        Btn("Pause", h, refs, "OnPauseButtonClick");
        Button camChange = Btn("CameraView", h, views, "ChangeCameraPosition");
        Btn("ChangePlayer", h, views, "ChangePlayer");
        // FovUp and FovDown call the same ChangeDistance, passing +5 and -5.
        Btn("FovUp", h, views, "ChangeDistance", 5f);
        Btn("FovDown", h, views, "ChangeDistance", -5f);
        refs.healthSprite = Img("HealthBar", h);
        refs.healthSprite.gameObject.AddComponent<PlayerHealthBarController>();
        Transform xpPanel = Ui("TargetXpPanel", h).transform;
        // The target XP and rage bars start empty at fill 0, while the health bar starts full.
        refs.targetXpSprite = Img("TargetXpBar", Ui("TargetXpFrame", xpPanel).transform, 0f);
        refs.targetXpText = Txt("TargetXp", xpPanel);
        refs.rageSprite = Img("RageBar", h, 0f);
        // The endless XP panel and the survival text both start hidden.
        GameObject endless = Ui("EndlessXpPanel", h);
        endless.AddComponent<Animator>();
        refs.endlessXpText = Txt("EndlessXp", endless.transform);
        endless.SetActive(false);
        refs.survivalText = Txt("SurvivalText", h, "Survival").gameObject;
        refs.survivalText.SetActive(false);
        refs.hurtEffectAnimator = Ui("HurtEffect", h).AddComponent<Animator>();
        refs.radar = Ui("MiniMap", h);
        refs.mapController = refs.radar.AddComponent<MapCanvasController>();
        Img("InnerMap", refs.radar.transform).gameObject.AddComponent<InnerMap>();
        refs.mapController.arrow = Img("MapArrow", refs.radar.transform).gameObject.AddComponent<MapArrow>();
        // Combo is created without a click action; its click reaches ComboAttackTimer.UsedCombo
        // through a persistent listener with no argument, and its refill image starts hidden.
        Button combo = Btn("Combo", h);
        combo.gameObject.AddComponent<CanvasGroup>();
        ComboAttackTimer timer = combo.gameObject.AddComponent<ComboAttackTimer>();
        timer.ComboAttackTime = 4f;
        timer.RefillBar = Img("ComboRefill", combo.transform);
        timer.RefillBar.gameObject.SetActive(false);
        combo.onClick.AddPersistentListener(timer, "UsedCombo");

        // One blast asset is used by the missile, every vehicle, the wrecked helicopter and the
        // traffic car; it lies outside their trees, so instantiating them copies the reference,
        // not the effect.
        GameObject blast = Effect("BlastEffect");
        GameObject missile = Host.Prefab("Missile", g =>
        {
            // The missile's box is 0.5 by 0.5 by 1 and its Rigidbody has gravity off.
            Enemy(g, new Vector3(0.5f, 0.5f, 1f));
            g.AddComponent<Rigidbody>().useGravity = false;
            MissileMover m = g.AddComponent<MissileMover>();
            m.blastEffect = blast;
            m.speed = 3000f;
        });
        EnemySpawner es = refs.es = Obj("EnemySpawner").AddComponent<EnemySpawner>();
        // A group of three soldiers under one parent that holds the only NavMeshAgent; the
        // soldiers stand at x -2, 0 and 2, from i * 2 - 2.
        es.footSoldier = Host.Prefab("FootSoldierGroup", g =>
        {
            NavMeshAgent agent = g.AddComponent<NavMeshAgent>();
            for (int i = 0; i < 3; i++)
            {
                GameObject s = Obj("FootSoldier", g.transform, new Vector3(i * 2 - 2, 0, 0));
                Enemy(s, new Vector3(1, 2, 1)).AddComponent<Animator>();
                FootSoldierController f = s.AddComponent<FootSoldierController>();
                // Effect makes a new asset on each call, so each soldier gets its own DeadEffect.
                f.deadEffect = Effect("DeadEffect");
                f.expGivenByEnemy = 5f;
                f.healthTakenByEnemy = 2f;
                f.canShoot = true;
                f.muzzle = Obj("Muzzle", s.transform);
                f.shootPoint = Obj("ShootPoint", s.transform, new Vector3(0, 1.5f, 0.6f)).transform;
                f.fireRate = 1f;
                f.rayDistance = 80f;
                // All three share the group's agent; when the group is instantiated, this
                // reference moves to the copy's agent because it lies inside the copied tree.
                f.agent = agent;
                // 1 << 8 = 256: the mask holds only PlayerLayer.
                f.lm = 1 << PlayerLayer;
            }
        });
        // The police car gets no missile, so canShoot is false; the tank and the helicopter fire
        // the missile prefab; the turret, at speed 0, gets no NavMeshAgent.
        es.policeCar = Vehicle("PoliceCar", null, 8f, 0f, blast);
        es.tank = Vehicle("Tank", missile, 4f, 20f, blast);
        es.heli = Vehicle("Heli", missile, 6f, 25f, blast);
        // These fields are written on the helicopter asset itself, so every copy made from it
        // carries them.
        EnemyController heli = es.heli.GetComponent<EnemyController>();
        heli.lockYPosition = true;
        heli.yPosition = 3f;
        heli.destroyedHeli = Host.Prefab("DestroyedHeli", g =>
        {
            g.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
            g.AddComponent<Rigidbody>();
            g.AddComponent<DestroyedHeli>().blastEffect = blast;
        });
        es.turret = Vehicle("Turret", missile, 0f, 0f, blast);

        Transform start = Obj("LevelStart").transform;
        // A and C are unbreakable and B is breakable; B becomes every level's special target and C
        // every level's health target.
        BuildingBehavior a = Building("BuildingA", new Vector3(0, 0, 4), false);
        BuildingBehavior b = Building("BuildingB", new Vector3(8, 0, 4), true);
        BuildingBehavior c = Building("BuildingC", new Vector3(-8, 0, 4), false);
        LevelManager levels = Obj("LevelManager").AddComponent<LevelManager>();
        // Player prefabs are listed in the same order of names as the player selection menu.
        levels.playerPrefabs = new[] { "KongRed", "KongBlue", "GolemBrown", "GolemOrange" }.Select(Monster).ToArray();
        // Every level shares the one start point, special target and health target built in this
        // scene.
        levels.AllLevels = Enumerable.Range(0, LevelCount).Select(i => new LevelManager.Levels
        {
            levelStartPosition = start,
            specialTargets = new[] { b.gameObject },
            healthTargets = new[] { c.gameObject }
        }).ToArray();
        levels.specialTargetIndicator = Effect("SpecialTargetIndicator");
        levels.healthTargetIndicator = Effect("HealthTargetIndicator");

        TutorialManager tutorial = Obj("TutorialManager").AddComponent<TutorialManager>();
        // Five text panels, all hidden at start; the MapOK button sits on the last one, index 4.
        tutorial.tutorialPannels = Enumerable.Range(0, 5).Select(i => Txt("TutorialPanel" + i, h, "tutorial step " + i).gameObject).ToArray();
        foreach (GameObject panel in tutorial.tutorialPannels) panel.SetActive(false);
        Btn("MapOK", tutorial.tutorialPannels[4].transform, tutorial, "mapTutorialOK");
        tutorial.attackButton = attack.gameObject;
        tutorial.hasteButton = refs.sprintButton.gameObject;
        tutorial.aoeButton = refs.stompButton.gameObject;
        tutorial.camChangeButton = camChange.gameObject;

        // Prop sets the tag and layer, and each prop then gets its own collider.
        Prop("Tree", new Vector3(3, 0, -3)).AddComponent<BoxCollider>().size = new Vector3(1, 4, 1);
        Prop("Pole", new Vector3(-3, 0, -3)).AddComponent<MeshCollider>();
        // The traffic car is tagged Enemy on EnemyLayer, with a 2 by 1.5 by 4 box whose centre is
        // at y 0.75, so the box rests on the ground.
        GameObject car = Enemy(Obj("TrafficCar", null, new Vector3(15, 0, 0)), new Vector3(2, 1.5f, 4));
        car.AddComponent<TrafficAI>().blastEffect = blast;
        GameObject water = Obj("Water", null, new Vector3(0, 0, -20));
        water.layer = WaterLayer;
        // A 10 by 4 by 10 trigger on layer 4: it reports overlaps without blocking movement.
        BoxCollider waterBox = water.AddComponent<BoxCollider>();
        waterBox.size = new Vector3(10, 4, 10);
        waterBox.isTrigger = true;
    }

    /// <summary>A playable monster: what LevelManager spawns.</summary>
    static GameObject Monster(string name) => Host.Prefab(name, MonsterParts);

    /// <summary>The camera's spare monsters that ChangePlayer swaps in, each a whole monster.</summary>
    static GameObject SceneMonster(string name)
    {
        // Unlike the Monster prefab, this object is in the world; being inactive, it is skipped by
        // Host.Wake, so its Awake waits until it is switched on.
        GameObject g = Obj(name);
        MonsterParts(g);
        g.SetActive(false);
        return g;
    }

    static void MonsterParts(GameObject g)
    {
        // Used both for the player prefabs and for the camera's scene monsters, so both get the
        // same parts.
        g.tag = Tags.player;
        g.layer = PlayerLayer;
        ThirdPersonCharacter character = g.AddComponent<ThirdPersonCharacter>();
        // Nothing here adds the capsule; GetComponent must find one that came with
        // ThirdPersonCharacter, or capsule is null and the next line throws. Radius 1 and height 4
        // centred at y 2 span y 0 to 4.
        CapsuleCollider capsule = g.GetComponent<CapsuleCollider>();
        capsule.radius = 1f;
        capsule.height = 4f;
        capsule.center = new Vector3(0, 2, 0);
        // Camera targets are children placed at y 3, and at y 5 and 8 units behind.
        character.camTargetAerial = Obj("CamTargetAerial", g.transform, new Vector3(0, 3, 0));
        character.camTargetBack = Obj("CamTargetBack", g.transform, new Vector3(0, 5, -8));
        g.AddComponent<ThirdPersonUserControl>();
        // Sets the private move-speed multiplier through reflection.
        Set(character, "m_MoveSpeedMultiplier", 10f);
        Animator animator = g.GetComponent<Animator>();
        animator.events["Attack"] = "AttackHitEvent";
        animator.events["Stomp"] = "StompHitEvent";
        AttackController attack = g.AddComponent<AttackController>();
        // Shift binds tighter than |, so this is 512 + 1024 + 2048 = 3584, holding the enemy,
        // building and prop layers; attack and stomp share this one mask.
        attack.attackMask = attack.stompMask = 1 << EnemyLayer | 1 << BuildingLayer | 1 << PropLayer;
        attack.sphereCastDirection = Obj("SphereCastDirection", g.transform, new Vector3(0, 4, 1.5f)).transform;
        // Stomp and its effect share one point, 2 units ahead at ground level.
        attack.stompPosition = attack.stompEffectPosition = Obj("StompPosition", g.transform, new Vector3(0, 0, 2)).transform;
        attack.leftFoot = Obj("LeftFoot", g.transform, new Vector3(-0.5f, 0, 0)).transform;
        attack.rightFoot = Obj("RightFoot", g.transform, new Vector3(0.5f, 0, 0)).transform;
        attack.footCrackEffect = Effect("FootCrack");
        attack.waterSplash = Effect("WaterSplash");
        g.AddComponent<PlayerStats>();
    }

    static GameObject Vehicle(string name, GameObject missile, float speed, float stoppingDistance, GameObject blast) => Host.Prefab(name, g =>
    {
        // Every vehicle gets a 2 by 2 by 4 Enemy box.
        Enemy(g, new Vector3(2, 2, 4));
        EnemyController e = g.AddComponent<EnemyController>();
        e.blastEffect = blast;
        e.expGivenByEnemy = 10f;
        e.healthTakenByEnemy = 10f;
        // Only vehicles given a missile can shoot.
        e.canShoot = missile != null;
        e.missile = missile;
        e.fireRate = 3f;
        e.shootPoint = Obj("ShootPoint", g.transform, new Vector3(0, 1, 3.5f)).transform;
        // A speed of 0 leaves the vehicle with no NavMeshAgent at all.
        if (speed > 0)
        {
            NavMeshAgent agent = g.AddComponent<NavMeshAgent>();
            agent.speed = speed;
            agent.stoppingDistance = stoppingDistance;
        }
        g.AddComponent<AudioSource>();
        // RenderingOrNot on the Model child points at this vehicle's own EnemyController; when the
        // prefab is instantiated, that reference moves to the copy's controller.
        Obj("Model", g.transform).AddComponent<RenderingOrNot>().ec = e;
    });

    static GameObject Enemy(GameObject g, Vector3 size)
    {
        g.tag = Tags.Enemy;
        g.layer = EnemyLayer;
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = size;
        // Centring the box at half height puts its bottom at the object's origin: size (2, 2, 4)
        // gives centre y 1 and a box from y 0 to 2.
        box.center = new Vector3(0, size.y / 2, 0);
        return g;
    }

    static BuildingBehavior Building(string name, Vector3 position, bool breakable)
    {
        GameObject g = Obj(name, null, position);
        // The tag is the only thing that tells breakable and unbreakable buildings apart; both get
        // the same 4 by 10 by 4 box.
        g.tag = breakable ? Tags.BreakableBuilding : Tags.UnBreakableBuilding;
        g.layer = BuildingLayer;
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(4, 10, 4);
        // Centre y 5 with height 10 makes the box stand from y 0 to 10.
        box.center = new Vector3(0, 5, 0);
        BuildingBehavior building = g.AddComponent<BuildingBehavior>();
        if (breakable)
        {
            building.breakableChild = Obj("Pieces", g.transform);
            for (int i = 0; i < 4; i++)
                Obj("Piece", building.breakableChild.transform, new Vector3(i % 2 * 2 - 1, 2 + i / 2 * 5, 0)).AddComponent<Rigidbody>().useGravity = false;
        }
        return building;
    }

    static GameObject Prop(string name, Vector3 position)
    {
        GameObject g = Obj(name, null, position);
        g.tag = Tags.Prop;
        g.layer = PropLayer;
        return g;
    }

    static GameObject MainCamera(Vector3 position)
    {
        GameObject g = Obj("Main Camera", null, position);
        g.tag = Tags.mainCamera;
        g.AddComponent<Camera>();
        // Every camera made here looks at the world origin from wherever it is placed.
        g.transform.LookAt(Vector3.zero);
        return g;
    }

    /// <summary>
    /// An empty prefab named after the effect; each call makes a separate asset.
    /// </summary>
    static GameObject Effect(string name) => Host.Prefab(name, null);

    static GameObject Obj(string name, Transform parent = null, Vector3 position = default)
    {
        GameObject g = new GameObject(name);
        // worldPositionStays is false, so position is local to the parent; with no parent it is a
        // world position.
        g.transform.SetParent(parent, false);
        g.transform.localPosition = position;
        return g;
    }

    static GameObject Ui(string name) => Ui(name, null);

    static GameObject Ui(string name, Transform parent)
    {
        // UI objects get a RectTransform from the start instead of a plain Transform.
        GameObject g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent, false);
        return g;
    }

    static Image Img(string name, Transform parent, float fill = 1f)
    {
        Image image = Ui(name, parent).AddComponent<Image>();
        image.fillAmount = fill;
        return image;
    }

    static Text Txt(string name, Transform parent, string text = "")
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, UnityAction click = null)
    {
        GameObject g = Ui(name, parent);
        g.AddComponent<Image>();
        Button b = g.AddComponent<Button>();
        // A click given here becomes an ordinary runtime listener, unlike the persistent listener
        // of the overload below.
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    /// <summary>A button wired as in the editor, to a method of an object, with its argument.</summary>
    static Button Btn(string name, Transform parent, Object target, string method, object argument = null)
    {
        Button b = Btn(name, parent);
        b.onClick.AddPersistentListener(target, method, argument);
        return b;
    }

    /// <summary>An on-screen control: it presses the CrossPlatformInput button of its name, with its
    /// refill image as child 0.</summary>
    static Button InputButton(string name, Transform parent)
    {
        // The lambda captures name, so each click sets that button down in
        // CrossPlatformInputManager.
        Button b = Btn(name, parent, () => CrossPlatformInputManager.SetButtonDown(name));
        Img(name + "Fill", b.transform).gameObject.SetActive(false);
        return b;
    }

    /// <summary>Sets a private serialized field, as the inspector does.</summary>
    static void Set(object target, string field, object value)
        => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
