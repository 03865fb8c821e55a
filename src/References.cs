/*
 * Scene-wide singleton holding the HUD, effect and camera objects that gameplay scripts reach
 * through Instance. When LevelManager spawns the player, it calls SpawnPlayerAndEnemies, which
 * wires the player into the map, spawner, stats and camera and starts timed enemy waves sized by
 * device memory. It also handles pausing and holds the enemy damage and XP multipliers that
 * LevelManager raises on each load.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class References : SingletonForScripts<References> {

    [HideInInspector]
    public GameObject player;

    public GameObject blackSmoke;

    public GameObject fireSmoke;

    public GameObject buildingExplosionEffect;

    public Button sprintButton;

    public Button stompButton;

    public MapCanvasController mapController;

    public Image healthSprite;

    public Image targetXpSprite;

    public Image rageSprite;

    public GameObject rageButton;

    public Text endlessXpText;

    public Text targetXpText;

    public GameObject hud;

    public GameObject highDeviceStompEffect;

    public GameObject lowDeviceStompEffect;

    public Animator hurtEffectAnimator;

    public GameObject survivalText;

    public EnemySpawner es;
    public int numberOfEnemiesHighEndDevice = 3;

    public int numberOfEnemiesLowEndDevice = 1; 

    /// <summary>
    /// The number of enemies per wave, chosen in Start from device memory.
    /// </summary>
    private int actuallEnemies;

    public GameObject propDestructionEffect;

    public GameObject radar;

    public GameObject mainCam;

    [HideInInspector]
    public bool isPause = false;

    /// <summary>
    /// Both start at 1, and LevelManager.LoadLevel adds to them on every load.
    /// </summary>
    public float enemyDamageMultiplier = 1;

    public float enemyXpMultiplier = 1;

    void Start()
    {
        // systemMemorySize is in megabytes; above 1600, each wave uses the high-end count,
        // otherwise the low-end count.
        if (SystemInfo.systemMemorySize > 1600)
            actuallEnemies = numberOfEnemiesHighEndDevice;
        else
            actuallEnemies = numberOfEnemiesLowEndDevice;
    }

    void Update()
    {
        // isPause stops Escape from stacking pause menus; it is set only when a pause menu is
        // actually created.
        if (Input.GetKeyUp(KeyCode.Escape) && !isPause)
        {
            OnPauseButtonClick();
        }
    }
    #region Spawning enemies
    /// <summary>
    /// Spawn player and enemies
    /// </summary>
    /// <param name="tempPlayer"></param>
    public void SpawnPlayerAndEnemies(GameObject tempPlayer)
    {
        // Stored for ActivateRageMode and for other scripts that read player.
        player = tempPlayer;


        mapController.Initialize(player.transform);
        es.player = player.transform;

        // This needs LevelManager.currentTargetXp, which LevelManager sets before LoadPlayer.
        player.GetComponent<PlayerStats>().SetTargetXp();

        mainCam.GetComponent<SmoothFollow>().SetTarget();

        StartCoroutine(SpawnEnemies());
    }


    IEnumerator SpawnEnemies()
    {
        // Level 0 has no enemies, and each later level adds one more enemy type before stopping.
        // For example, level 3 spawns foot soldiers at 5 s, police cars at 25 s and tanks at 45 s;
        // level 5 and above also get helicopters at 65 s and turrets at 85 s.
        if (Constants.selectedLevel == 0)
            yield break;

        yield return new WaitForSeconds(5);
        for (int i = 0; i < actuallEnemies; i++)
        {
            es.SpawnEnemy(EnemyType.footSoldier, 100);
        }

        if (Constants.selectedLevel == 1)
            yield break;

        yield return new WaitForSeconds(20);
        for (int i = 0; i < actuallEnemies; i++)
        {
            es.SpawnEnemy(EnemyType.policeCar, 100);
        }

        if (Constants.selectedLevel == 2)
            yield break;

        yield return new WaitForSeconds(20);
        for (int i = 0; i < actuallEnemies; i++)
        {
            es.SpawnEnemy(EnemyType.tank, 100);
        }

        if (Constants.selectedLevel == 3)
            yield break;

        yield return new WaitForSeconds(20);
        for (int i = 0; i < actuallEnemies; i++)
        {
            es.SpawnEnemy(EnemyType.heli, 100);
        }
        if (Constants.selectedLevel == 4)
            yield break;

        yield return new WaitForSeconds(20);
        for (int i = 0; i < actuallEnemies; i++)
        {
            es.SpawnEnemy(EnemyType.turret, 100);
        }

    }

    #endregion

    /// <summary>
    /// OnpauseButton Click
    /// </summary>
    public void OnPauseButtonClick()
    {
        // If an object tagged LevelExit exists, no pause menu opens and isPause stays false, but
        // the HUD is still hidden and time still frozen below.
        if (!GameObject.FindGameObjectWithTag("LevelExit"))
        {
            Instantiate(Resources.Load("uGUIMenus/PauseMenu"));
            isPause = true;
        }
        hud.GetComponent<CanvasGroup>().alpha = 0;
        hud.GetComponent<CanvasGroup>().interactable = true;

        // A timeScale of 0 also halts the WaitForSeconds delays between spawn waves until
        // something restores it.
        Time.timeScale = 0;
    }

    public void ActivateRageMode()
    {
        rageButton.SetActive(false);
        // Needs player to have been set by SpawnPlayerAndEnemies and to carry an AttackController.
        player.GetComponent<AttackController>().StartRageMode();
    }
}
