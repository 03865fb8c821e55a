/*
 * Looks sprites up by name and destroys the object tagged MainMenu.
 */
using UnityEngine;

public class ReferenceScript : MonoBehaviour {
   
    public Sprite[] sprites;

	void DestroyMainMenu(){
		Destroy (GameObject.FindWithTag ("MainMenu"));
	}

    internal Sprite GetSprite(string name)
    {
        // First exact name match wins; null if none.
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name.Equals(name))
                return sprites[i];
        }
        return null;
    }
}
