/*
 * Tracks a building's health as it is hit, showing a shake, then black smoke, then fire smoke, and
 * at zero removes it from the player's attack list, awards xp and campaign bonuses, and plays a
 * destruction sound. Buildings tagged as breakable are destroyed at once and their breakableChild
 * pieces are flung apart. Other buildings sink into the ground through a coroutine and get a
 * delayed explosion effect. The smoke objects live in fields so each health band keeps a single
 * smoke instance. Start must run before Damage, since it sets the flag that picks between the two
 * death paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class BuildingBehavior : MonoBehaviour 
{
	/// <summary>
	/// Set in Start from the tag; it picks shattering over sinking when health runs out.
	/// </summary>
	private bool isBreakable;
	/// <summary>
	/// Each direct child is detached and pushed by an explosion, so every child needs a Rigidbody.
	/// </summary>
	public GameObject breakableChild;

	private GameObject blackSmoke;
	private GameObject fireSmoke;
	private GameObject fireExplode;

	/// <summary>
	/// With the default 90 and the thresholds in Damage, three hits of 30 leave 60 (black smoke),
	/// then 30 (fire smoke), then 0 (destroyed).
	/// </summary>
	[HideInInspector]
	public float health = 90f;
	public float shakeAmountGettingHit = 0.5f;
	public float shakeAmountGoingDown = 0.2f;
	public float timeForGoingDown = 3f;
	/// <summary>
	/// Sinking moves down this much per step until buildingDownTotal is covered; the defaults give
	/// 10 steps of 1 unit.
	/// </summary>
	public float buildingDownPerIteration = 1f;
	public float buildingDownTotal = 10f;
	public float explosionForce = 5f;
	public float explosionRadius = 5f;
	public int xp = 20;
	private void Start () 
	{
		if (gameObject.CompareTag ("BreakableBuilding")) {
			isBreakable = true;
		} else {
			isBreakable = false;
		}
	}

	public void Damage (float damageValue) 
	{
		// Health thresholds: above 30 gives black smoke, 30 or below gives fire smoke, and 0 or
		// below destroys the building. Each band keeps one smoke object however often it is hit.
		health -= damageValue;
		// if health below zero then explode and destroy the building
		if (health <= 0) {
			// The building is taken out of the player's AttackController buildings list before any
			// destruction starts.
			SingletonForScripts<References>.Instance.player.GetComponent<AttackController> ().buildings.Remove (transform);

			if (isBreakable) {
				// Explode calls Destroy on the building, which Unity performs at the end of the
				// frame, so the smoke removal and explosion effect below still run.
				Explode ();
				Destroy (fireSmoke);
				GoingDownExplode ();
			} else {
				gameObject.layer = 15;
				if (!fireSmoke) {
					fireSmoke = Instantiate (SingletonForScripts<References>.Instance.fireSmoke, transform.position, Quaternion.Euler (-90, 0, 0));
				}
				iTween.ShakeScale (gameObject, iTween.Hash ("x", shakeAmountGoingDown, "y", shakeAmountGoingDown, "z", shakeAmountGoingDown, "time", 3f, "easetype", iTween.EaseType.linear));
				// With rage active the sink runs ten times faster: the default 3 seconds becomes
				// 0.3.
				if (SingletonForScripts<References>.Instance.player.GetComponent<ThirdPersonUserControl>().isRageActive) {
					StartCoroutine (MoveBelowGround (timeForGoingDown / 10f));
				} else {
					StartCoroutine (MoveBelowGround (timeForGoingDown));
				}
				// The fire smoke is removed after 2 seconds and the explosion effect appears after
				// 1, while the sinking continues.
				Destroy (fireSmoke, 2f);
				Invoke ("GoingDownExplode", 1f);
			}
			// add experience points to playerStats script attached to the player
			SingletonForScripts<References>.Instance.player.GetComponent<PlayerStats> ().AddXp (xp);

			// extra coins if this building is special target
			CheckIfSpecialTarget ();
			// health increase if this building has health tag
			CheckIfHealthTarget ();

			// building destroyesd sound
			SingletonForScripts<SoundManager>.Instance.PlaySound (GameManager.SoundState.BUILDINGDESTROYED);
		}
		// instantiate smoke and animation based on health in different codition
		else if (health <= 30) {
			// play building hit animation
			iTween.ShakePosition (gameObject, transform.right * shakeAmountGettingHit, 1f);
			if (!fireSmoke) {
				fireSmoke = Instantiate (SingletonForScripts<References>.Instance.fireSmoke, transform.position, Quaternion.Euler (-90, 0, 0));
			}
			// destroy blackSmoke
			Destroy (blackSmoke);
			// play hit sound
			SingletonForScripts<SoundManager>.Instance.PlaySound (GameManager.SoundState.BUILDINGHIT);
		} else {
			// play building hit animation
			iTween.ShakePosition (gameObject, transform.right * shakeAmountGettingHit, 1f);
			if (!blackSmoke) {
				blackSmoke = Instantiate (SingletonForScripts<References>.Instance.blackSmoke, transform.position, Quaternion.Euler (-90, 0, 0));
			}
			// play hit sound
			SingletonForScripts<SoundManager>.Instance.PlaySound (GameManager.SoundState.BUILDINGHIT);
		}
	}

	private void GoingDownExplode()
	{
		// The effect is placed at height 1, not at the building's current height, which may
		// already have sunk.
		Vector3  fireExplodePos = new Vector3 (transform.position.x, 1f, transform.position.z);
		fireExplode = Instantiate (SingletonForScripts<References>.Instance.buildingExplosionEffect, fireExplodePos, Quaternion.Euler (-90, 0, 0));
		Destroy (fireExplode, 2f);
	}

	IEnumerator MoveBelowGround(float time)
	{
		// Parenting the smoke makes it sink with the building and be destroyed along with it.
		if (fireSmoke) {
			fireSmoke.transform.parent = transform;
		}
		// Each step waits time/10, so with the default 10 steps the whole sink takes about time
		// seconds, e.g. 10 steps of 0.3 s for 3 s.
		for (float i = 0; i < buildingDownTotal; i += buildingDownPerIteration) 
		{
			gameObject.transform.position -= new Vector3(0, buildingDownPerIteration, 0);
			yield return new WaitForSeconds (time/10);
		}
		Destroy (gameObject);
	}

	private void Explode()
	{
		Destroy (gameObject);
		// Children are first copied to a list, because clearing each parent while looping over the
		// transform would change the collection being looped over.
		List<Transform> toRemove = new List<Transform> ();
		foreach (Transform item in breakableChild.transform) 
		{
			toRemove.Add(item);
		}
		foreach (Transform item in toRemove) 
		{
			item.parent = null;
			// The force is centred on the building's position with an upward modifier of 5.
			item.gameObject.GetComponent<Rigidbody> ().AddExplosionForce (explosionForce, transform.position, explosionRadius, 5f);
			Destroy (item.gameObject, 3f);
		}
	}

	/// <summary>
	/// Only in campaign mode: if this building is among the selected level's special targets, it
	/// pays 10 bonus coins once.
	/// </summary>
	private void CheckIfSpecialTarget()
	{
		if (!SingletonForScripts<LevelManager>.Instance.isCampaignMode)
		{
			return;
		}

		foreach (GameObject specialTarget in SingletonForScripts<LevelManager>.Instance.AllLevels [Constants.selectedLevel].specialTargets) {
			if (specialTarget == gameObject) {
				SingletonForScripts<References>.Instance.player.GetComponent<PlayerStats> ().AddBonusCoins (10);
				break;
			}
		}
	}

	/// <summary>
	/// Only in campaign mode: if this building is one of the selected level's health targets, the
	/// player regains 20 health.
	/// </summary>
	private void CheckIfHealthTarget()
	{
		if (!SingletonForScripts<LevelManager>.Instance.isCampaignMode)
		{
			return;
		}

		foreach (GameObject healthTarget in SingletonForScripts<LevelManager>.Instance.AllLevels [Constants.selectedLevel].healthTargets) {
			if (healthTarget == gameObject) {
				SingletonForScripts<References>.Instance.player.GetComponent<AttackController> ().IncreaseHealth (20f);
				break;
			}
		}
	}
}
