using UnityEngine;

/// <summary>
/// A traffic car; a stomp or punch blows it up.
/// </summary>
public class TrafficAI : MonoBehaviour
{
    public GameObject blastEffect;

    private bool callOnce = true;

    /// <summary>
    /// callOnce keeps a second hit in the same frame from blowing it up again.
    /// </summary>
    public void Damage()
    {
        if (callOnce)
        {
            callOnce = false;
            GameObject vfx = Instantiate(blastEffect, transform.position, Quaternion.identity);
            Destroy(vfx, 3f);
            SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.DESTROYEDSOUND);
            Destroy(gameObject);
        }
    }
}
