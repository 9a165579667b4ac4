/*
 * Keeps one persistent sound player with a looping BGM source and pools of 16 sources each for
 * effects, fight voices and animal voices. Play calls take the first idle source in a pool, so up
 * to 16 clips of one kind can overlap. Update copies the shared SoundVolume settings onto every
 * source each frame.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	protected static SoundManager instance;

	private AudioSource BGMsource;
	private AudioSource[] SEsources = new AudioSource[16];
	private AudioSource[] FightSources = new AudioSource[16];
	private AudioSource[] AnimalSources = new AudioSource[16];

	public AudioClip[] BGM;
	public AudioClip[] SE;
	public AudioClip[] Fight;
	public AudioClip[] Animal;


	public SoundVolume volume = new SoundVolume ();

	/// <summary>
	/// Found lazily on first use; if no SoundManager exists, an error is logged and null is
	/// returned.
	/// </summary>
	public static SoundManager Instance {
		get {
			if (instance == null) {
				instance = (SoundManager)FindObjectOfType (typeof(SoundManager));
				if (instance == null) {
					Debug.LogError ("SoundManager Instance Error");
				}
			}
			return instance;
		}
	}

	void Awake () {
		GameObject[] obj = GameObject.FindGameObjectsWithTag ("SoundManager");
		// Counts objects tagged SoundManager, so this object must carry that tag; only a lone one
		// is kept across scene loads.
		if (obj.Length > 1) {
			Destroy (this.gameObject);
		} else {
			DontDestroyOnLoad (this.gameObject);
		}
		BGMsource = gameObject.AddComponent<AudioSource> ();
		BGMsource.loop = true;
		for (int i = 0; i < SEsources.Length; i++) {
			SEsources [i] = gameObject.AddComponent<AudioSource> ();
		}
		for (int i = 0; i < FightSources.Length; i++) {
			FightSources [i] = gameObject.AddComponent<AudioSource> ();
		}

		for (int i = 0; i < AnimalSources.Length; i++) {
			AnimalSources [i] = gameObject.AddComponent<AudioSource> ();
		}
	}

	void Update () {
		BGMsource.mute = volume.Mute;
		foreach (AudioSource source in SEsources) {
			source.mute = volume.Mute;
		}
		foreach (AudioSource source in AnimalSources) {
			source.mute = volume.Mute;
		}
		foreach (AudioSource source in FightSources) {
			source.mute = volume.Mute;
		}
		// Voice volume drives both the fight and animal pools. A change to volume, such as Mute
		// set by the sound toggle, takes effect on the next frame.
		BGMsource.volume = volume.BGM;
		foreach (AudioSource source in SEsources) {
			source.volume = volume.SE;
		}
		foreach (AudioSource source in AnimalSources) {
			source.volume = volume.Voice;
		}
		foreach (AudioSource source in FightSources) {
			source.volume = volume.Voice;
		}
	}
	public void PlayBGM ( int index){
		// Out-of-range indices are ignored, and asking for the clip already loaded does not
		// restart it.
		if (0 <= index && index < BGM.Length) {
			if (BGMsource.clip == BGM [index]) {
				return;
			} else {
				BGMsource.Stop ();
				BGMsource.clip = BGM [index];
				BGMsource.Play ();
			}
		}
	}
	public void StopBGM () {
		BGMsource.Stop();
		// Clearing the clip lets a later PlayBGM of the same index start again.
		BGMsource.clip = null;
	}

	public void PlaySE ( int index) {
		if (0 <= index && index < SE.Length) {
			// If all 16 sources are busy, the effect is dropped.
			foreach (AudioSource source in SEsources) {
				if (!source.isPlaying) {
					source.clip = SE [index];
					source.Play ();
					break;
				}
			}
		}
	}
	public void StopSE ( ) {
		foreach (AudioSource source in SEsources) {
			source.Stop();
			source.clip = null;
		}
	}

	public void PlayFight ( int index) {
		if (0 <= index && index < Fight.Length) {
			foreach (AudioSource source in FightSources) {
				if (!source.isPlaying) {
					source.clip = Fight [index];
					source.Play ();
					break;
				}
			}
		}
	}

	public void PlayAnimal ( int index) {
		if (0 <= index && index < Animal.Length) {
			foreach (AudioSource source in AnimalSources) {
				if (!source.isPlaying) {
					source.clip = Animal [index];
					source.Play ();
					break;
				}
			}
		}
	}
	public void StopVoice ( ) {
		foreach (AudioSource source in FightSources) {
			source.Stop();
			source.clip = null;
		}
		foreach (AudioSource source in AnimalSources) {
			source.Stop();
			source.clip = null;
		}
	}


}

/// <summary>
/// Inspector-editable settings; Init restores full volume, unmuted.
/// </summary>
[System.Serializable]
public class SoundVolume {

	public float BGM = 1.0f;
	public float Voice = 1.0f;
	public float SE = 1.0f;
	public bool Mute = false;

	public void Init () {
		BGM = 1.0f;
		Voice = 1.0f;
		SE = 1.0f;
		Mute = false;
	}
}
