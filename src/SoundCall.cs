using UnityEngine;

/// <summary>
/// Sits disabled on Sound_Levelup, Sound_Clear and Sound_Attack; a copy that is enabled plays its
/// sound once and destroys itself after _lifeTime seconds.
/// </summary>
public class SoundCall : MonoBehaviour {
	public float _lifeTime = 2f;

	void Start () {
		GetComponent<AudioSource>().Play();
		Destroy(gameObject, _lifeTime);
	}
}
