using UnityEngine;

/// <summary>
/// Holds the game's sound clips (0 background music, 1 button) for GameMgr, SystemMgr and
/// BN_SoundCall to play by index.
/// </summary>
public class SoundDataAssetLink : MonoBehaviour {
	public static SoundDataAssetLink _soundDataAssetLink;
	public AudioClip[] _soundDataAsset;

	void Awake () {
		_soundDataAssetLink = this;
	}
}
