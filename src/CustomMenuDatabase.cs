/*
 * Holds editable scene paths and a prefab save folder in an asset created from the project's
 * HelpMe! create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CustomMenuDatabase", menuName = "HelpMe!/CustomMenuDatabase", order = 1)]
public class CustomMenuDatabase : ScriptableObject
{

    /// <summary>
    /// Initialized inline, so a newly created asset starts with the default paths below.
    /// </summary>
    public CustomMenusInput _inputValues= new CustomMenusInput();

}

[System.Serializable]
public class CustomMenusInput
{
    public string ScenePath1 = "Assets/Scenes/Plugins.unity";
    public string ScenePath2 = "Assets/Scenes/GamePlayScene.unity";
    public string ScenePath3 = "Assets/Scenes/MenuScene.unity";

    public string PrefabSavePath = "Assets/Prefabs/NPC/";
}
