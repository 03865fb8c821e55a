using UnityEngine;

/// <summary>
/// Records the game's analytics events; no analytics service is set up, so they are logged.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
    public void LogDesignEvent(string eventName)
    {
        Debug.Log("Design event: " + eventName);
    }
}
