/*
 * Plays a sound, picked by index from a shared sound table, each time this object is clicked.
 */
using UnityEngine;

public class BN_SoundCall : MonoBehaviour
{
	public int _soundNum;

	AudioSource _audio;

	void Start()
	{
		gameObject.AddComponent<AudioSource>();
		_audio = GetComponent<AudioSource>();
	}

	void OnClick()
	{
		_audio.clip = SoundDataAssetLink._soundDataAssetLink._soundDataAsset[_soundNum];
		_audio.Play();
	}
}
