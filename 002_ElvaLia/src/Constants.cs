using UnityEngine;

/// <summary>
/// Holds shared constants and the scene order.
/// </summary>
public class Constants : MonoBehaviour
{
	/// <summary>
	/// Game version.
	/// </summary>
	public const string GAME_VERSION = "0.0.1";

	/// <summary>
	/// Url of the app.
	/// </summary>
	public const string APP_URL = "";

	/// <summary>
	/// App public link.
	/// </summary>
	public const string APP_LINK = "";

	#region ENUMS

	/// <summary>
	/// Values are used as build indices, so order matters.
	/// </summary>
	public enum Scenes
	{
		SCENE_SPLASH ,
		SCENE_MENU,
		SCENE_GAME_PLAY
	}

	#endregion
}
