/*
 * Lets the linked enemy shoot only while this renderer is visible to a camera.
 */
using UnityEngine;

public class RenderingOrNot : MonoBehaviour {
	public EnemyController ec;

	private void OnBecameVisible () {
		if (ec) {
			ec.shooting = true;
		}
	}

	private void OnBecameInvisible () {
		if (ec) {
			ec.shooting = false;
		}
	}
}
