/*
 * On its first collision, spawns a blast effect removed after three seconds, plays the destroyed
 * sound, and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyedHeli : MonoBehaviour {
    public GameObject blastEffect;
    private bool callOnce = true;
    private void OnCollisionEnter(Collision other) {
        if(callOnce) {
            // Cleared first because Destroy takes effect only at frame end, so further collisions
            // could arrive before then.
            callOnce = false;
            Death();
        }
    }

    private void Death() {
        GameObject vfx = Instantiate(blastEffect, transform.position, Quaternion.identity);
        Destroy(vfx, 3f);
        SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.DESTROYEDSOUND);
        Destroy(gameObject);
    }
}
