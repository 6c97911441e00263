using UnityEngine;

/// <summary>
/// The kind of build: OPERATION is the developer build with debug keys, FEST the festival demo,
/// MOBILE the CloudOnce build and STEAM the Steam build. The scene sets gameMode; CloudControl
/// reads it in its own Awake, so this Awake must run first.
/// </summary>
public class GameModeControl : MonoBehaviour {

	public static GameModeControl me;

	public enum GameMode { OPERATION, FEST, MOBILE, STEAM }

	public GameMode gameMode;

	void Awake(){
		me = this;
	}
}
