using UnityEngine;

public class jump_pounceattack : MonoBehaviour {

    public GameObject player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Calling jump has no effect; its body is empty.
    /// </summary>
    public void jump()
    {
    }
}
