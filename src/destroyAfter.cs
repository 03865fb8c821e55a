using UnityEngine;

public class destroyAfter : MonoBehaviour {
    public float secondsToDestroy;

	// Use this for initialization
	void Start () {
        // The delay is in seconds and counts from Start.
        Destroy(this.gameObject, secondsToDestroy);
	}
	
}
