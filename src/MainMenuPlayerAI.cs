/*
 * Handlers for attack events; only the hit one acts, playing the hit sound through SoundManager's
 * shared instance.
 */
using UnityEngine;

public class MainMenuPlayerAI : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	
	}
	
    public void AttackStartEvent()
    {
        
    }
    public void AttackHitEvent() { 
         SingletonForScripts<SoundManager>.Instance.PlaySound(GameManager.SoundState.HITSOUND);
    }
}
