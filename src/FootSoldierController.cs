/*
 * Runs a foot soldier enemy. Its animator switches between running and shooting by agent speed.
 * When standing, it aims at the player's aerial camera target and, on a fire-rate timer, casts a
 * ray. Any hit on the lm layers damages the player. It dies at most once, and replaces itself only
 * when its agent's object has no more than one child left.
 */
using UnityEngine;
using UnityEngine.AI;

public class FootSoldierController : MonoBehaviour {

	public GameObject deadEffect;
	public float expGivenByEnemy = 1f;
	public float healthTakenByEnemy;
	public bool lockRotationToY = true;
	public bool lockYPosition;
	public float yPosition = 8f;

	//Shoot variables for foot soldier
	public bool canShoot;

	public GameObject muzzle;
	public Transform shootPoint;
	public float fireRate;
	public float rayDistance = 5f;
	/// <summary>
	/// Assigned in the inspector; Death checks this object's child count and may destroy it.
	/// </summary>
	public NavMeshAgent agent;
	/// <summary>
	/// Layers the shot ray can hit; any hit within range counts as a hit on the player.
	/// </summary>
	public LayerMask lm;
	[HideInInspector]
	public bool shooting;

	//For shooting
	private Transform player;
	private float fireTime;
	private Animator anime;
	private RaycastHit hit;
	private Transform shootTarget;

	private bool callOnce = true;

	private void Start () {
		if (gameObject.GetComponent<Animator> ()) {
			anime = gameObject.GetComponent<Animator> ();
		}
		player = SingletonForScripts<References>.Instance.player.transform;
		shootTarget = player.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter> ().camTargetAerial.transform;
		// shooting is copied from canShoot only here; FixedUpdate later rewrites canShoot but
		// never shooting.
		shooting = canShoot;

		healthTakenByEnemy = healthTakenByEnemy * SingletonForScripts<References>.Instance.enemyDamageMultiplier;
		expGivenByEnemy = expGivenByEnemy * SingletonForScripts<References>.Instance.enemyXpMultiplier;

		fireTime = Time.time + fireRate;
	}

	private void FixedUpdate () {
		if (SingletonForScripts<LevelManager>.Instance.isLevelComplete || SingletonForScripts<LevelManager>.Instance.isLevelFailed) {
			return;
		}
		// The player is read again each step, so after a character switch the current one is shot.
		player = SingletonForScripts<References>.Instance.player.transform;
		shootTarget = player.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter> ().camTargetAerial.transform;
		if (lockYPosition) {
			transform.position = new Vector3(transform.position.x, yPosition, transform.position.z);
		}

		if (agent.velocity.magnitude > 0.1f) {
			anime.SetBool ("Shoot", false);
			anime.SetBool ("Run", true);
			canShoot = false;
			muzzle.SetActive (false);
			// While running, the local rotation is reset to zero, undoing the aim.
			transform.localEulerAngles = new Vector3 (0, 0, 0);
		} else {
			anime.SetBool ("Run", false);
			anime.SetBool ("Shoot", true);
			canShoot = true;

			shootPoint.LookAt (shootTarget);
			transform.LookAt (shootTarget);
			if (lockRotationToY) {
				transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
			}
			muzzle.SetActive (true);
		}

		// shoot only if canShoot is true
		if (!canShoot) {
			return;
		}

		//check fire rate and shoot
		if (Time.time > fireTime && shooting) {
			fireTime = Time.time + fireRate;
			// The ray runs from the shoot point toward the target for at most rayDistance (5 by
			// default).
			if (Physics.Raycast (shootPoint.position, shootPoint.forward, out hit, rayDistance, lm)) {
				player.GetComponent<AttackController> ().Damage (healthTakenByEnemy);
				SingletonForScripts<SoundManager>.Instance.PlaySound (GameManager.SoundState.SOLDIERSHOOT);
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
			Death ();
		}
	}

	private void Death () {
		GameObject deadUnit = Instantiate (deadEffect, transform.position, Quaternion.identity);
		Destroy (deadUnit, 3f);

		// A count of one or fewer means this soldier is the agent's last child. For example, with
		// three soldiers the first two deaths spawn nothing, and the last spawns one replacement
		// and destroys the agent's object.
		if (agent.transform.childCount <= 1) {
			SingletonForScripts<References>.Instance.es.SpawnEnemy (EnemyType.footSoldier);
			Destroy (agent.gameObject);
		}
			
		SingletonForScripts<SoundManager>.Instance.PlaySound (GameManager.SoundState.HUMANKILLSOUND);
		player.GetComponent<PlayerStats> ().AddXp (expGivenByEnemy);
		Destroy (gameObject);
	}
}
