/*
 * Holds the tag, object and menu name strings as constants, so callers compare against a single
 * spelling. Being const, each value is compiled into the code that uses it.
 */
using UnityEngine;


public class Tags
{
	public const string mainCamera = "MainCamera";

	public const string cameraPositions = "CameraPositions";

	public const string player = "Player";

	public const string LevelFail = "LevelFail";

	public const string LevelComplete = "LevelComplete";

	public const string levelSelectionMenu = "LevelSelectionMenu";

	public const string PlayerSelectionMenu = "PlayerSelectionMenu";

	public const string MainMenu = "MainMenu";

	public const string LevelSettings = "LevelSettings";

	public const string RateUs = "RateUs";

	public const string Enjoying = "Enjoying";

	public const string LevelExit = "LevelExit";

	public const string Hud = "Hud";

	public const string EndlessModeEnd = "EndlessModeEnd";

	public const string Revive = "Revive";

	public const string CrossPromotionAdOverall = "CrossPromotionAdOverall";

	public const string CrossPromotionAd = "CrossPromotionAd";

	//collider
	public const string BreakableBuilding = "BreakableBuilding";
	public const string UnBreakableBuilding = "UnBreakableBuilding";

	/// <summary>
	/// The value is lowercase "prop", unlike the field name. Unity tag comparisons are
	/// case-sensitive, so the scene tag must match this exact spelling.
	/// </summary>
	public const string Prop = "prop";


	// Enemy
	public const string Enemy = "Enemy";
}
