/*
 * Keeps a lazily created object with one source for music and one for effects. Each play call
 * checks the matching GameData switch first, and clips load by name from Sounds/SE or Sounds/BGM.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	private static SoundManager _instance;

	private AudioSource _bgmSource;
	private AudioSource _seSource;

	public static SoundManager Instance {
		get {
			if (null == _instance) {
				_instance = new GameObject("SoundManager").AddComponent<SoundManager>();
			}
			return _instance;
		}
	}

	void Awake () {
		// AddComponent runs Awake at once, so both sources exist before Instance returns.
		_bgmSource = gameObject.AddComponent<AudioSource>();
		_seSource = gameObject.AddComponent<AudioSource>();
	}

	public void PlaySE(string seName, float volume) {
		if (GameData.Instance.IsSE) {
			_seSource.PlayOneShot(Resources.Load<AudioClip>("Sounds/SE/" + seName), volume);
		}
	}

	public void PlayBGM(string bgmName, float volume) {
		if (GameData.Instance.IsBGM) {
			_bgmSource.clip = Resources.Load<AudioClip>("Sounds/BGM/" + bgmName);
			_bgmSource.volume = volume;
			_bgmSource.loop = true;
			_bgmSource.Play();
		}
	}

	public void StopBGM() {
		_bgmSource.Stop();
	}
}
