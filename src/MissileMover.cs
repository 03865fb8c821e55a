/*
 * A projectile launched by EnemyController. FireMissile sets its target, damage and speed factor,
 * aims it once, and starts a forward push each frame. It is destroyed after destroyAfterTime, or
 * on its first collision, with a blast effect.
 */
using UnityEngine;

public class MissileMover : MonoBehaviour {
	public GameObject blastEffect;
	public float speed = 20f;
	public float destroyAfterTime = 5f;
	[HideInInspector]
	public float damage;

	[HideInInspector]
	public Transform target;

	[HideInInspector]
	public bool move;

	//For rocket
	private Rigidbody rb;

	private bool callOnce = true;

	private void Start () {
		rb = GetComponent<Rigidbody> ();
		Destroy (gameObject, destroyAfterTime);
	}

	private void Update () {
		if (!move) {
			return;
		}
		// The push scales with deltaTime along the current forward; nothing turns the missile
		// toward the target after FireMissile.
		rb.AddForce (transform.forward * speed * Time.deltaTime, ForceMode.Force);
	}

	public void FireMissile (float _damage, Transform _target, float currentSpeed) {
		target = _target;
		damage = _damage;
		// The factor multiplies the current speed, so 1.25 turns 20 into 25, and a second call
		// would compound it.
		speed = speed * currentSpeed;

		transform.LookAt (target);
		move = true;
	}

	private void OnCollisionEnter (Collision other) {
		if (other.transform.CompareTag ("Player") && callOnce) {
			other.transform.GetComponent<AttackController> ().Damage (damage);
		}
		// Any collision destroys the missile, once; only the player takes damage.
		Damage ();
	}

	public void Damage () {
		if (callOnce) {
			callOnce = false;
			Death ();
		}
	}

	private void Death () {
		SingletonForScripts<SoundManager>.Instance.PlaySound (GameManager.SoundState.DESTROYEDSOUND);
		GameObject missileExplode = Instantiate (blastEffect, transform.position, Quaternion.identity);
		Destroy (missileExplode, 3f);
		Destroy (gameObject);
	}
}
