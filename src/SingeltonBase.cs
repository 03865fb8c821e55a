using UnityEngine;

//scene level global script creator
public class SingeltonBase<T> : MonoBehaviour where T : Component
{
    /// <summary>
    /// Creator of the instance in world
    /// </summary>
    static T _instance;
    public static T Instance
    {
        get
        {
            // A destroyed cached instance compares equal to null, which forces a new lookup.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    GameObject go = new GameObject();
                    // The fallback object is hidden, is not saved with the scene, and survives
                    // scene loads.
                    go.hideFlags = HideFlags.HideAndDontSave;
                    _instance = go.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }
    /// <summary>
    /// used to dont distroy the object while shifting scenes 
    /// </summary>
    public virtual void Awake()
    {
        // This runs before the duplicate check, so the first instance persists across scenes and
        // any later copy is destroyed; an instance that a lookup already cached is kept.
        DontDestroyOnLoad(this.gameObject);
        if (_instance == null)
            _instance = this as T;
        else if (_instance != this)
            Destroy(gameObject);
    }
}
