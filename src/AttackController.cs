using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.Characters.ThirdPerson;
using CrossPlatformInput = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;
using UnityEngine.UI;

/// <summary>
/// Attack controller for Player
/// </summary>
/// 
public class AttackController : MonoBehaviour
{
	/// <summary>
	/// The layer where lives the enemies
	/// </summary>
	public LayerMask attackMask;
	/// <summary>
	/// The layer where lives the bridge,building etc...
	/// </summary>
	public LayerMask stompMask;

	bool attack = false;
	bool stomp = false;
	bool sprint = false;
	bool canAttack;

	/// <summary>
	/// The radius of the sphere cast
	/// </summary>
	/// 
	public float spehereCastRadius = 1f;
	/// <summary>
	/// Radius of the overlap sphere used for the attack
	/// </summary>
	public float attackMaxDistance = 2f;
	/// <summary>
	/// Maximum distance to hit the aoe target
	/// </summary>
	public float stompMaxDistance = 3f;
	/// <summary>
	/// The duration of the sprint
	/// </summary>
	public float sprintDuration = 5f;
	/// <summary>
	/// The time to complete the sprint
	/// </summary>
	public float sprintResetDuration = 20f;
	/// <summary>
	/// The time to complete the stomp
	/// </summary>
	public float stompResetDuration = 20f;
	
	
	bool canSprint = true;
	bool canStomp = true;
	Animator m_Animator;
	/// <summary>
	/// The third person user control
	/// </summary>
	ThirdPersonUserControl tpu;
	/// <summary>
	/// The third person character
	/// </summary>
	ThirdPersonCharacter tpc;


	/// <summary>
	/// The force used to move props
	/// </summary>
	public float forceValueForProps = 1000f;
	/// <summary>
	/// The stomp point
	/// </summary>
	public Transform stompPosition;
	/// <summary>
	/// The sphere direction
	/// </summary>
	public Transform sphereCastDirection;
	/// <summary>
	/// The player's health
	/// </summary>
	public float health = 100f;
	/// <summary>
	/// To set the total health of the player
	/// </summary>
	
	float totalHealth = 100f;
	/// <summary>
	/// The damage value of stomp
	/// </summary>
	public float stompDamageValue = 30f;
	/// <summary>
	/// The rage duration in seconds
	/// </summary>
	public float rageDuration = 10f;
	/// <summary>
	/// The rage target xp.
	/// </summary>
	[HideInInspector]
	public float rageModeTargetXp = 150f;
	/// <summary>
	/// The sprint image
	/// </summary>
	Image sprintFillImg;
	/// <summary>
	/// The stomp image
	/// </summary>
	Image stompFillImg;
	/// <summary>
	/// To save isPlayerDead or Not
	/// </summary>
	/// 
	public bool isDead = false;

	/// <summary>
	/// The attack delay flag to wait for next stomp
	/// </summary>
    bool attackDelay = false;
	/// <summary>
	/// The stomp effect
	/// </summary>
	public GameObject stompEffect;
	/// <summary>
	/// The stomp effect position
	/// </summary>
	public Transform stompEffectPosition;
	/// <summary>
	/// The foot crack effect
	/// </summary>
	public GameObject footCrackEffect;
	/// <summary>
	/// The left foot.
	/// </summary>
	public Transform leftFoot;
	/// <summary>
	/// The right foot.
	/// </summary>
	public Transform rightFoot;
	/// <summary>
	/// The water splash prefab.
	/// </summary>
	public GameObject waterSplash;
	/// <summary>
	/// The current rage mode fill amount.
	/// </summary>
	public float currentRageFill;
	/// <summary>
	/// To check the device memory size more than 1.5 GB will return true and based on this we will initialize the special effect prefabs
	/// </summary>
	bool isHighDevice;


	/// <summary>
	/// To call tutorial for first time
	/// </summary>
	bool callTutorialOnce = true;
	/// <summary>
	/// To call special attack tutorial for first time
	/// </summary>
	bool callSpecialTutorialOnce = true;
	[HideInInspector]
	/// <summary>
	/// The current buildings in the scene.useful for stomp attack
	/// </summary>
	public List<Transform> buildings = new List<Transform>();
	/// <summary>
	/// To check player is on water or not
	/// </summary>
	
	bool isOnWater;
	/// <summary>
	/// The hit effect animator to hurt effect on camera
	/// </summary>
	Animator hurtAnimator;
	/// <summary>
	/// The punch trail which attach to hand of player
	/// </summary>
	public GameObject PunchTrail;
	/// <summary>
	/// Set values on awake
	/// </summary>
	void Awake() 
	{
		m_Animator = GetComponent<Animator>();
	    tpu = GetComponent<ThirdPersonUserControl>();
		tpc = GetComponent<ThirdPersonCharacter>();
        hurtAnimator = SingletonForScripts<References>.Instance.hurtEffectAnimator;
	}

	/// <summary>
	/// To set some values and get component referances
	/// </summary>
    void Start()
    {
		sprintFillImg = SingletonForScripts<References>.Instance.sprintButton.transform.GetChild(0).GetComponent<Image>();
		stompFillImg = SingletonForScripts<References>.Instance.stompButton.transform.GetChild(0).GetComponent<Image>();
        if (SystemInfo.systemMemorySize > 1600)
        {
            isHighDevice = true;
            stompEffect = SingletonForScripts<References>.Instance.highDeviceStompEffect;
        }
        else
        {
            isHighDevice = false;
            stompEffect = SingletonForScripts<References>.Instance.lowDeviceStompEffect;
        }

        SetPlayerStats();
		if (FindObjectOfType<BuildingBehavior>())
		{
			foreach (var b in FindObjectsOfType<BuildingBehavior>())
			{
				buildings.Add(b.transform);
			}
		}
    }


	/// <summary>
	/// Used to get player stats from userprefs
	/// </summary>
    void SetPlayerStats()
    {
		foreach (UserPrefs.PlayersStats player in UserPrefs.players)
		{
			if (player.name == SingeltonBase<GameManager>.Instance.selectedPlayer)
			{
				health = player.health;
				break;
			}
		}
		totalHealth = health;
    }
	/// <summary>
	/// Main update function called in every frame
	/// </summary>
	void Update()
	{
		// Movement and all three abilities are allowed only while layer 0 plays a state tagged
		// "Base", so mid-attack or mid-stomp animations lock the player in place.
		if (m_Animator.GetCurrentAnimatorStateInfo(0).IsTag("Base"))
		{
			canAttack = true;
			tpc.canMove = true;
		}
		else
		{
			canAttack = false;
			tpc.canMove = false;
		}
		if (canAttack)
		{
			if (CrossPlatformInput.GetButtonDown("Attack"))
			{
				Attack();
			}
			if (CrossPlatformInput.GetButtonDown("Stomp"))
			{
				
				if (canStomp)
				{
					Stomp();
				}
			}
			if (CrossPlatformInput.GetButtonDown("Sprint"))
			{
				if (canSprint)
				{
					Sprint();
				}

			}
			
		}
		// Pitch and roll are zeroed every frame, so LookAt toward a building in rage mode or
		// physics contacts can only turn the player around the vertical axis.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		
	}
	/// <summary>
	/// Main Attack function that will call when press attack button
	/// </summary>
	void Attack()
	{
		// Random.Range with ints excludes the upper bound, so this picks attack variant 1 or 2
		// only.
		int random = Random.Range(1, 3);
		m_Animator.SetInteger("Attack", random);
        // The Attack parameter is cleared after 0.1 s so it acts like a trigger; left at a nonzero
        // value the attack state would re-enter.
        Invoke("ResetAttack", 0.1f);

		// The one-shot flag keeps the tutorial steps from being advanced again on later attacks.
		if (TutorialManager.instance.isTutorialActive && callTutorialOnce)
		{
			callTutorialOnce = false;
            StartCoroutine(TutorialManager.instance.DeActiveTutorial(1, 0f));
            StartCoroutine(TutorialManager.instance.ActiveTutorial(2, 3f));
		}
	}

	void StartPunchTrail()
	{
	}
	void StopPunchTrail()
	{
	}

	/// <summary>
	/// A small delay to set values for attack
	/// </summary>
	void ResetAttack()
	{
		
		m_Animator.SetInteger("Attack", 0);
	}

	/// <summary>
	/// Turn off special tutorial if it still on the screen
	/// </summary>
	void DisableSpecialTutorial()
	{
		if (TutorialManager.instance.isTutorialActive && callSpecialTutorialOnce)
		{
			callSpecialTutorialOnce = false;
            StartCoroutine(TutorialManager.instance.DeActiveTutorial(2, 0f));
            StartCoroutine(TutorialManager.instance.ActiveTutorial(3, 3f));
		}
	}
	/// <summary>
	/// To control stomp behavior
	/// </summary>
	void Stomp()
	{
		m_Animator.SetTrigger("Stomp");
		DisableSpecialTutorial();
		canStomp = false;
		SingletonForScripts<References>.Instance.stompButton.interactable = false;
		SingletonForScripts<References>.Instance.stompButton.transform.GetChild(0).gameObject.SetActive(true);
		// 0.05 s matches the step used in StompFillImg; changing one without the other makes the
		// fill drain faster or slower than stompResetDuration.
		InvokeRepeating("StompFillImg", 0f, 0.05f);
		// Cooldown is also cleared by StompFillImg when the fill reaches zero, so ResetStomp can
		// run twice; it only sets flags, so the repeat is harmless.
		Invoke("ResetStomp", stompResetDuration);
	}
	/// <summary>
	/// To control sprint behavior
	/// </summary>
	void Sprint()
	{
		canSprint = false;
		tpc.sprint = true;
		SingletonForScripts<References>.Instance.sprintButton.interactable = false;
		SingletonForScripts<References>.Instance.sprintButton.transform.GetChild(0).gameObject.SetActive(true);
		DisableSpecialTutorial();
		InvokeRepeating("SprintFillImg", 0f, 0.05f);
		// StopSprint ends the speed boost after sprintDuration, while the button stays locked
		// until sprintResetDuration, e.g. 5 s of sprint then 15 s more of waiting.
		Invoke("StopSprint", sprintDuration);
		Invoke("ResetSprint", sprintResetDuration);
	}

	/// <summary>
	/// Stop the sprint mode if not in rage mode
	/// </summary>
	void StopSprint()
	{
		// While rage is active the sprint flag is left on, because rage mode relies on it and
		// clears it itself in StopRageMode.
		if (!tpu.isRageActive)
		{
			tpc.sprint = false;
		}
	}
	/// <summary>
	/// To manage the fill amount of sprint button
	/// </summary>
	void SprintFillImg()
	{
		// Each 0.05 s tick removes 0.05 / sprintResetDuration of the fill; with 20 s that is
		// 0.0025, so a full bar empties in 400 ticks.
		sprintFillImg.fillAmount -= ((1f / sprintResetDuration) * 0.05f);
		if (sprintFillImg.fillAmount <= 0)
		{
			SingletonForScripts<References>.Instance.sprintButton.transform.GetChild(0).gameObject.SetActive(false);
			// The fill is put back to 1 for the next use while its image is hidden.
			sprintFillImg.fillAmount = 1f;
			CancelInvoke("SprintFillImg");
			ResetSprint();
		}
	}
	/// <summary>
	/// To manage the fill amount of stomp button
	/// </summary>
	void StompFillImg()
	{
		// Same step as the sprint fill: with stompResetDuration 20 the bar drops 0.0025 per 0.05 s
		// tick.
		stompFillImg.fillAmount -= ((1f / stompResetDuration) * 0.05f);
		if (stompFillImg.fillAmount <= 0)
		{
			SingletonForScripts<References>.Instance.stompButton.transform.GetChild(0).gameObject.SetActive(false);
			stompFillImg.fillAmount = 1f;
			CancelInvoke("StompFillImg");
			ResetStomp();
		}
	}
	/// <summary>
	/// To reset the sprint
	/// </summary>
	void ResetSprint()
	{
		SingletonForScripts<References>.Instance.sprintButton.interactable = true;
		canSprint = true;
	}
	/// <summary>
	/// To reset the stomp
	/// </summary>
	void ResetStomp()
	{
		SingletonForScripts<References>.Instance.stompButton.interactable = true;
		canStomp = true;
	}
	/// <summary>
	/// To control the sphere cast of [The ray that used for to hit the enemies in front of you]
	/// </summary>
	/// <param name="rayLength">Ray length.</param>
	/// <param name="lMask">Layer Mask.</param>
	void DrawSphereCast(float rayLength, LayerMask lMask)
	{
		RaycastHit hit;
		bool thingsInFront = Physics.SphereCast(sphereCastDirection.position, spehereCastRadius, sphereCastDirection.forward, out hit, rayLength, lMask);
		Debug.DrawRay(sphereCastDirection.position, sphereCastDirection.forward * rayLength, Color.red, 3f);
		if (thingsInFront)
		{
			if (hit.collider.CompareTag("UnBreakableBuilding") || hit.collider.CompareTag("BreakableBuilding"))
			{
				// Assumes every building-tagged collider carries a BuildingBehavior; without one
				// this throws.
				hit.collider.gameObject.GetComponent<BuildingBehavior>().Damage(30f);
			}
		}
	}

	/// <summary>
	/// To control the over lapse sphere cast of [This one used for impact effect on stomp attack]
	/// </summary>
	/// <param name="sphereRadius">Sphere radius.</param>
	/// <param name="lMask">Layer Mask.</param>
	/// <param name="impactPosition">Impact position.</param>
	void DrawOverlapseSphere(float sphereRadius, LayerMask lMask, Transform impactPosition)
	{
		Collider[] overlapseSphereColliders = Physics.OverlapSphere(impactPosition.position, sphereRadius, lMask);
		foreach (var c in overlapseSphereColliders)
		{
			if (c.CompareTag("UnBreakableBuilding") || c.CompareTag("BreakableBuilding"))
			{
				// In rage mode a stomp deals the building's current health as damage, levelling it
				// in one hit.
				if (tpu.isRageActive)
				{
					c.gameObject.GetComponent<BuildingBehavior>().Damage(c.gameObject.GetComponent<BuildingBehavior>().health);
				}
				else
				{
					c.gameObject.GetComponent<BuildingBehavior>().Damage(stompDamageValue);
				}
			}
			else if (c.CompareTag("Enemy"))
			{
				// Enemy-tagged objects are checked against each enemy type in turn and only the
				// first matching component is damaged.
				if (c.GetComponent<EnemyController>())
				{
					c.GetComponent<EnemyController>().Damage();
				}
				else if (c.GetComponent<FootSoldierController>())
				{
					c.GetComponent<FootSoldierController>().Damage();
				}
				else if (c.GetComponent<TrafficAI>())
				{
					c.GetComponent<TrafficAI>().Damage();
				}
                else if (c.GetComponent<MissileMover>())
                {
                    c.GetComponent<MissileMover>().Damage();
                }

			}
			else if (c.CompareTag("prop"))
			{

				DestroyProps(c.gameObject);
			}
		}
	}

	/// <summary>
	/// To check can player use rage mode or not
	/// </summary>
	void CanUseRageMode()
	{
	}
	/// <summary>
	/// Some checks for physical hits on props
	/// </summary>
	void OnCollisionEnter(Collision c)
	{
		if (c.gameObject.CompareTag("prop"))
		{
			// The effect is raised 5 units above the prop's position and removed after 1 s.
			GameObject particle = Instantiate(SingletonForScripts<References>.Instance.propDestructionEffect, c.transform.position + Vector3.up * 5f, Quaternion.identity);
			DestroyProps(c.gameObject);
			Destroy(particle, 1f);
		}
	}
	/// <summary>
	/// Checking player is on water
	/// </summary>
	void OnTriggerEnter(Collider c)
	{
		// Layer 4 is Unity's built-in Water layer; footstep effects depend on this flag.
		if (c.gameObject.layer == 4)
		{
			isOnWater = true;
		}
	}
	/// <summary>
	/// Settings values when player leaf from water
	/// </summary>
	void OnTriggerExit(Collider c)
	{
		if (c.gameObject.layer == 4)
		{
			isOnWater = false;
		}
	}

	/// <summary>
	/// To smash the target if player is in rage mode and collide with building
	/// </summary>
	void OnCollisionStay(Collision c)
	{
		// attackDelay limits rage smashing to one stomp per 3 s even though OnCollisionStay fires
		// every physics step.
		if (tpu && attackDelay==false)
		{
			if (tpu.isRageActive)
			{
				if (c.gameObject.CompareTag("UnBreakableBuilding") || c.gameObject.CompareTag("BreakableBuilding"))
				{
					attackDelay = true;
					m_Animator.SetTrigger("Stomp");
					// Turning to the next target at 2.5 s, before the delay clears at 3 s, points
					// the player at a new building before another collision can trigger a stomp.
					Invoke("GetNextTarget", 2.5f);
                    Invoke("ResetAttackDelay", 3f);
				}
			}
		}
	}

	/// <summary>
	/// To seek next target for player in rage mode
	/// </summary>
	void GetNextTarget()
	{
		// Requires at least one building in the list; an empty list throws here. Destroyed
		// buildings are never removed from the list by this class.
		Transform closestDis = buildings[0];
		foreach (var building in buildings)
		{
			if ((building.position - transform.position).magnitude < (closestDis.position - transform.position).magnitude)
			{
				closestDis = building;
			}
		}
		gameObject.transform.LookAt(closestDis);

	}

	/// <summary>
	/// Reset attack delay
	/// </summary>
    void ResetAttackDelay()
    {
        attackDelay = false;
    }
	/// <summary>
	/// Destroy props add force ,rigidbody , sounds
	/// </summary>
	void DestroyProps(GameObject g)
	{

		// Unity only lets a non-convex MeshCollider sit on a non-kinematic Rigidbody, so it is
		// made convex before a body is added.
		if (g.GetComponent<MeshCollider>())
		{
			g.GetComponent<MeshCollider>().convex = true;
		}
		if (!g.GetComponent<Rigidbody>())
		{
			g.AddComponent<Rigidbody>();
		}
		// The impulse pushes the prop along the player's facing, scaled by forceValueForProps.
		g.GetComponent<Rigidbody>().AddForce(transform.forward* forceValueForProps,ForceMode.Impulse);
		if (g.name.Contains("Tree"))
		{
			SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.TREEHIT);
		}
		else
		{
			SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.POLLHIT);
		}
        Destroy(g,3f);
	}


	/// <summary>
	/// Checking is player able to use rage mode by collecting jelly xp
	/// </summary>
	public void CheckForRageMode(float xp)
	{
		// No xp is banked while rage runs or after death, so the bar only refills between rage
		// uses.
		if (tpu.isRageActive || isDead)
			return;
		currentRageFill += xp;
		// The rage bar shows progress as a fraction, e.g. 75 of 150 xp gives 0.5; it can pass 1
		// because the sum is not clamped.
		SingletonForScripts<References>.Instance.rageSprite.fillAmount = currentRageFill / rageModeTargetXp;
		if (currentRageFill >= rageModeTargetXp)
		{
			SingletonForScripts<References>.Instance.rageButton.SetActive(true);
		}
	
	}
	/// <summary>
	/// To start the rage mode
	/// </summary>
	public void StartRageMode()
	{
		SingletonForScripts<References>.Instance.hud.GetComponent<CanvasGroup>().alpha = 0f;
		SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.ROARSOUND);
		m_Animator.SetTrigger("ChestBeat");
		// Doubling animator speed also doubles root motion and attack timing for the rage
		// duration; StopRageMode restores it to 1.
		m_Animator.speed = 2f;
		tpu.isRageActive = true;
		tpc.sprint = true;
		GetNextTarget();
		Invoke("StopRageMode", rageDuration);
		
	}
	/// <summary>
	/// To stop the rage mode
	/// </summary>
	public void StopRageMode()
	{
		currentRageFill = 0f;
		SingletonForScripts<References>.Instance.rageSprite.fillAmount = 0f;
		// The HUD is left hidden if the level ended during rage, so it does not reappear over the
		// end screens.
		if (!SingletonForScripts<LevelManager>.Instance.isLevelComplete && !SingletonForScripts<LevelManager>.Instance.isLevelFailed)
		{
			SingletonForScripts<References>.Instance.hud.GetComponent<CanvasGroup>().alpha = 1f;
		}
		m_Animator.speed = 1f;
		tpu.isRageActive = false;
		tpc.sprint = false;
	}

	/// <summary>
	/// To increase health of the player [Mostly used for health jelly .Defult value is 20]
	/// </summary>
	public void IncreaseHealth(float h = 20f)
	{
		health += h;
		// Healing is capped at the health loaded in SetPlayerStats.
		if (health > totalHealth)
		{
			health = totalHealth;
		}
		SingletonForScripts<References>.Instance.healthSprite.fillAmount = health / totalHealth;
	}
	/// <summary>
	/// To damage player [The damage value is based on the source that used ,Example :if small enemies use the attack the damage value is small,if missile use the attack it will  cause big damage]
	/// </summary>
	public void Damage(float damageValue)
	{
		// Hits after death or after level completion are ignored, so Death and LevelFailed run
		// only once per life.
		if (isDead || SingletonForScripts<LevelManager>.Instance.isLevelComplete)
			return;

		hurtAnimator.SetTrigger("Hurt");
		health -= damageValue;
		SingletonForScripts<References>.Instance.healthSprite.fillAmount = health / totalHealth;
		if (health <= 0)
		{
			isDead = true;
			Death();
		}
	}

	/// <summary>
	/// Death animation
	/// </summary>
	void Death()
	{

		m_Animator.SetTrigger("Death");
		SingletonForScripts<LevelManager>.Instance.LevelFailed();
	}

	/// <summary>
	/// Revive player if player died and will setup some stuffs for live
	/// </summary>
	public void RevivePlayer()
	{
		// timeScale is put back to 1 because the failure flow may have paused time.
		Time.timeScale = 1f;
		m_Animator.SetTrigger("Revive");
		isDead = false;
		// Revival restores half of full health, e.g. 50 of 100, and shows it on the health bar.
		health = totalHealth / 2f;
		SingletonForScripts<References>.Instance.healthSprite.fillAmount = health / totalHealth;
		SingletonForScripts<References>.Instance.hud.GetComponent<CanvasGroup>().alpha = 1f;
		SingletonForScripts<LevelManager>.Instance.isLevelFailed = false;
		SingletonForScripts<LevelManager>.Instance.isLevelComplete = false;

	}

	/// <summary>
	/// Called by Attack animation with animation event to control the attack.
	/// </summary>
	void AttackHitEvent()
	{
		DrawOverlapseSphere(attackMaxDistance, attackMask, sphereCastDirection);
	}

	/// <summary>
	/// Called by Stomp animation with animation event to control the stomp.
	/// </summary>
	void StompHitEvent()
	{
		DrawOverlapseSphere(stompMaxDistance, stompMask, stompPosition);
		SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.STOMPSOUND);
		if (isHighDevice)
		{
			StartHighEffect();
		}
		else {
			StartLowEffect();
		}
	}

	/// <summary>
	/// Called by walking animations with animation events to control the effect and sound for each foot and effect are different on water.
	/// </summary>
	void WalkWaterEffect(string foot)
	{
		
		if (!isOnWater)
		{
			SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.PLAYERRUNSOUND);
		}
		else
		{
			SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.WATERSPLASHSOUND);
		}

		if (isOnWater && isHighDevice)
		{
			GameObject waterSplashEffect;
			if (foot == "L")
			{
				waterSplashEffect = Instantiate(waterSplash, leftFoot.position, Quaternion.identity);
			}
			else
			{
				waterSplashEffect = Instantiate(waterSplash, rightFoot.position, Quaternion.identity);
			}
			Destroy(waterSplashEffect, 1f);
		}
		if (!isOnWater)
		{
			GameObject footStepCrack;
			if (foot == "L")
			{
				footStepCrack = Instantiate(footCrackEffect, leftFoot.position, Quaternion.identity);
			}
			else
			{
				footStepCrack = Instantiate(footCrackEffect, rightFoot.position, Quaternion.identity);
			}
			footStepCrack.transform.eulerAngles = new Vector3(90f, 0f, 0f);
			Destroy(footStepCrack, 1f);
		}


	}
	/// <summary>
	/// Stomp effect for high device
	/// </summary>
	void StartHighEffect()
	{
		GameObject stompEff = Instantiate(stompEffect, stompEffectPosition.transform.position, Quaternion.identity);
		Destroy(stompEff, 3f);

	}
	/// <summary>
	/// Low device stomp effect
	/// </summary>
	void StartLowEffect()
	{

        // The low-end effect is parented to the effect point and follows it, unlike the high-end
        // effect, which stays where it spawned.
        GameObject stompEff = Instantiate(stompEffect, stompEffectPosition.transform);
        Destroy(stompEff, 3f);

	}
	/// <summary>
	/// Disable the stomp effect
	/// </summary>
	void StopHighEffect()
	{
		stompEffect.gameObject.SetActive(false);
	}

	/// <summary>
	/// Called by animations to play the punch sound
	/// </summary>
	void StompPunchSound()
	{
		SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.PUNCHSOUND);
	}
}
