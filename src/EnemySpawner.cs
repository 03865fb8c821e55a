using UnityEngine;
using UnityEngine.AI;

public class EnemySpawner : MonoBehaviour {

	public GameObject footSoldier;
	public GameObject policeCar;
	public GameObject tank;
	public GameObject heli;
	public GameObject turret;

	[HideInInspector]
	public Transform player;

	/// <summary>
	/// Picks a random point within spawnRadius of the player and snaps it to the NavMesh, then
	/// spawns the requested type there.
	/// </summary>
	public void SpawnEnemy (EnemyType enemy, float spawnRadius = 100f) {
		Vector3 randomDirection = Random.insideUnitSphere * spawnRadius;
		randomDirection += player.position;
		NavMeshHit hit;
		// Area mask 1 restricts sampling to the first NavMesh area. A failed sample spawns nothing,
		// as its hit.position is no point on the mesh.
		if (!NavMesh.SamplePosition (randomDirection, out hit, spawnRadius, 1)) {
			return;
		}
		Vector3 finalPosition = hit.position;

		if (enemy == EnemyType.footSoldier) {
			Instantiate (footSoldier, finalPosition, Quaternion.identity);
		} else if (enemy == EnemyType.policeCar) {
			Instantiate (policeCar, finalPosition, Quaternion.identity);
		} else if (enemy == EnemyType.tank) {
			Instantiate (tank, finalPosition, Quaternion.identity);
		} else if (enemy == EnemyType.heli) {
			Instantiate (heli, finalPosition, Quaternion.identity);
		} else if (enemy == EnemyType.turret) {
			Instantiate (turret, finalPosition, Quaternion.identity);
		}
	}
}
