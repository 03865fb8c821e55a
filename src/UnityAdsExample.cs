using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Initializes Unity Ads on launch.
/// </summary>
public class UnityAdsExample : MonoBehaviour
{
    void Start()
    {
        // Initializes ads as soon as this object's scene starts.
        UnityAdsHelper.Initialize();
    }
}
