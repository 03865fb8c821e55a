using UnityEngine;

//Used as onject scirpt with prefab of games level script like Gamecontrole
public class SingletonForScripts<T> : MonoBehaviour where T : Component
{
    /// <summary>
    /// Each closed generic type keeps its own static, so every T has a separate instance.
    /// </summary>
    private static T _instance;

    /// <summary>
    /// Lookup order is the cached instance, then any active T in the scene, then a new hidden
    /// object that is not saved and survives scene loads.
    /// </summary>
    public static T Instance
    {
        get
        {
            //find the instance only for the component t 
            //check for the instace 
            if (_instance == null)
            {
                //if not fint the instace type
                _instance = FindObjectOfType(typeof(T)) as T;
                //if still not able to find the instance then only scrip the 
                if (_instance == null)
                {
                    // creat a instant object of the game object
                    GameObject go = new GameObject();
                    //no need to see and touch this instant object 
                    go.hideFlags = HideFlags.HideAndDontSave;
                    //if a instant object is not create any instatnce will return null
                    _instance = go.AddComponent(typeof(T)) as T;
                }
            }
            //if instace all ready created return it
            return _instance;
        }
    }
   //It will awake only one only if there is no ultilize of instant object 
    public virtual void Awake() {
        // Unlike SingeltonBase, this neither persists across scenes nor destroys duplicates. The
        // first Awake claims the instance and later copies stay alive but unused.
        if (_instance == null)
        { //assign a instance to the object 
            _instance = this as T;
        }
    }
}
