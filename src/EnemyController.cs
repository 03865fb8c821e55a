/*
 * Drives a vehicle or turret enemy: Start scales its damage and xp by the References multipliers,
 * and each physics step it chases the player with a NavMeshAgent when one exists. When stopped it
 * faces the player and fires missiles on a fire-rate timer. Substrings of the object's name (Heli,
 * PoliceCar, Police, Tank, Turret) choose audio handling, the shot effect, the death effect and
 * which replacement the spawner creates. The shooting flag is written both here and by other
 * components, and Death runs at most once, whether reached through Damage or a player collision.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;

public class EnemyController : MonoBehaviour {

	public GameObject blastEffect;
	public float expGivenByEnemy = 1f;
	/// <summary>
	/// Damage dealt to the player, by missile or by ramming; multiplied once in Start, so the
	/// inspector value is the base.
	/// </summary>
	public float healthTakenByEnemy;
	public bool lockRotationToY = true;
	public bool lockYPosition;
	public float yPosition = 8f;

	//Missile shoot variables
	public bool canShoot;

	public GameObject missile;
	public Transform shootPoint;
	/// <summary>
	/// Seconds between shots.
	/// </summary>
	public float fireRate;

	[HideInInspector]
	public bool shooting;

	public GameObject destroyedHeli;
	private NavMeshAgent agent;
	private float fireTime;
	private Transform missileTarget;

	//Audio for enemy sounds
	private AudioSource	myAudio;
	private bool gameOver;

	/// <summary>
	/// Guards Death so that a hit and a collision in the same frame cannot both run it.
	/// </summary>
	private bool callOnce = true;

	//Start function
	private void Start () {
		if (gameObject.GetComponent<NavMeshAgent> ()) {
			agent = gameObject.GetComponent<NavMeshAgent> ();
		}
		shooting = canShoot;

		// For example, a base of 10 with a multiplier of 1.5 becomes 15.
		healthTakenByEnemy = healthTakenByEnemy * SingletonForScripts<References>.Instance.enemyDamageMultiplier;
		expGivenByEnemy = expGivenByEnemy * SingletonForScripts<References>.Instance.enemyXpMultiplier;

		// The first shot comes no sooner than fireRate seconds after spawning.
		fireTime = Time.time + fireRate;

		if (transform.name.Contains ("Heli") || transform.name.Contains ("PoliceCar")) {
			myAudio = GetComponent<AudioSource> ();
		}
		// Only helis and police cars get an AudioSource here; other enemies keep myAudio null and
		// skip all muting.
		if (myAudio) {
			if (UserPrefs.isSound) {
				myAudio.mute = false;
			} else {
				myAudio.mute = true;
			}
		}
	}

	private void Update () {
		// Pause muting follows only while sound is on and the level is running; once FixedUpdate
		// sets gameOver, the audio stays muted.
		if (myAudio && UserPrefs.isSound && !gameOver) {
			if (SingletonForScripts<References>.Instance.isPause) {
				myAudio.mute = true;
			} else {
				myAudio.mute = false;
			}
		} 
	}

	//follow player
	private void FixedUpdate () {
		if (SingletonForScripts<LevelManager>.Instance.isLevelComplete || SingletonForScripts<LevelManager>.Instance.isLevelFailed) {
			if (myAudio) {
				gameOver = true;
				myAudio.mute = true;
			}
			return;
		}
		if (lockYPosition) {
			transform.position = new Vector3(transform.position.x, yPosition, transform.position.z);
		}

		// An agentless enemy, or one moving slower than 0.1, faces the player and may shoot; a
		// moving one stops shooting.
		if (!agent || agent.velocity.magnitude < 0.1f) {
			transform.LookAt (SingletonForScripts<References>.Instance.player.transform);
			if (canShoot) {
				shooting = true;
			}
		} else {
			if (canShoot) {
				shooting = false;
			}
		}

		// The destination is reset to the player's current position every physics step.
		if (agent) {
			agent.SetDestination (SingletonForScripts<References>.Instance.player.transform.position);
		} else {
			transform.LookAt (SingletonForScripts<References>.Instance.player.transform);
		}
		// Keeps only the yaw, so the enemy does not tilt toward a player above or below it.
		if (lockRotationToY) {
			transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		}


		// shoot only if canShoot is true
		if (!canShoot) {
			return;
		}

		//check fire rate and shoot
		if (Time.time > fireTime && shooting) {
			fireTime = Time.time + fireRate;
			if (transform.name.Contains ("Tank")) {
				iTween.ShakePosition (gameObject, iTween.Hash ("x", 1.5f, "y", 0f, "z", 0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
				SingletonForScripts<SoundManager>.Instance.PlaySound (GameManager.SoundState.TANKSHOOT);
			} else {
				SingletonForScripts<SoundManager>.Instance.PlaySound (GameManager.SoundState.HELISHOOT);
			}
			// Missiles aim at the current player's aerial camera target rather than the player's root
			// transform.
			missileTarget = SingletonForScripts<References>.Instance.player.GetComponent<ThirdPersonCharacter>().camTargetAerial.transform;
			GameObject missileShoot = Instantiate (missile, shootPoint.position, shootPoint.rotation);
			if (agent) {
				// The missile speed factor is clamped: a stopped agent gives 1, one moving at 3
				// gives 1.25.
				missileShoot.GetComponent<MissileMover> ().FireMissile (healthTakenByEnemy, missileTarget, Mathf.Clamp (agent.velocity.magnitude, 1f, 1.25f));
			} else {
				missileShoot.GetComponent<MissileMover> ().FireMissile (healthTakenByEnemy, missileTarget, 1);
			}
		}
	}

	public void Damage () {
		if (callOnce) {
			callOnce = false;
			Death ();
		}
	}

	private void OnCollisionEnter (Collision other) {
		if (other.transform.CompareTag ("Player") && callOnce) {
			callOnce = false;
			// Only enemies that cannot shoot hurt the player by ramming; every type dies on
			// contact.
			if (!canShoot) {
				SingletonForScripts<References>.Instance.player.GetComponent<AttackController> ().Damage (healthTakenByEnemy);
			}
			Death ();
		}
	}

	private void Death () {
		// Helis leave a destroyed-heli object if one is set; all others spawn blastEffect, which
		// is removed after 3 seconds.
		if (transform.name.Contains ("Heli")) {
			if (destroyedHeli) {
				Instantiate (destroyedHeli, transform.position, transform.rotation);
			}
		} else {
			GameObject deadEffect = Instantiate (blastEffect, transform.position, Quaternion.identity);
			Destroy (deadEffect, 3f);
		}

		SingletonForScripts<SoundManager>.Instance.PlaySound (GameManager.SoundState.DESTROYEDSOUND);
		// Each death asks the spawner for one replacement of the same kind, matched by name; a
		// name matching none spawns nothing.
		if (transform.name.Contains ("Police")) {
			SingletonForScripts<References>.Instance.es.SpawnEnemy (EnemyType.policeCar);
		} else if (transform.name.Contains ("Tank")) {
			SingletonForScripts<References>.Instance.es.SpawnEnemy (EnemyType.tank);
		} else if (transform.name.Contains ("Heli")) {
			SingletonForScripts<References>.Instance.es.SpawnEnemy (EnemyType.heli);
		} else if (transform.name.Contains ("Turret")) {
			SingletonForScripts<References>.Instance.es.SpawnEnemy (EnemyType.turret);
		}
		SingletonForScripts<References>.Instance.player.GetComponent<PlayerStats> ().AddXp (expGivenByEnemy);
		Destroy (gameObject);
	}
}
