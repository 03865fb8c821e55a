using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class UnityAdsSettings : ScriptableObject
{
    // These are the default UnityAds Game IDs for each platform
    public const string defaultIosGameId = "YOUR_IOS_GAME_ID";
    public const string defaultAndroidGameId = "YOUR_ANDROID_GAME_ID";

    // Current UnityAds Game IDs used in the project
    public string iosGameId;
    public string androidGameId;

    public bool enableTestMode = true;
    public bool showInfoLogs = false;
    public bool showDebugLogs = false;
    public bool showWarningLogs = true;
    public bool showErrorLogs = true;

    public UnityAdsSettings()
    {
        iosGameId = defaultIosGameId;
        androidGameId = defaultAndroidGameId;
    }
}
