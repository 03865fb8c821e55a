/*
 * Shows health as the fill of this object's Image, cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthBarController : MonoBehaviour {

    private Image healthBar;
	// Use this for initialization
	void Start () {
        healthBar = this.GetComponent<Image>();
                        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setHealth(float health)
    {
        healthBar.fillAmount = health;

    }

    public void increaseHealth(float health)
    {
        Debug.Log(healthBar.fillAmount);
        // Adds to the current fill, so 0.5 plus 0.25 gives 0.75; Start must have cached healthBar
        // first.
        healthBar.fillAmount += health;
        Debug.Log(healthBar.fillAmount);
    }
}
