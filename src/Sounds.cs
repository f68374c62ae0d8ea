/*
 * Central audio player found through a scene lookup. Awake adds one effects source and two looping
 * music sources, each routed to its mixer group. Play fires one-shot effects, optionally with
 * random pitch. PlayBGM alternates between the two music sources, and StopBGM silences both and
 * forgets the current track.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Sounds : MonoBehaviour
{
	public AudioMixerGroup SFXAudioMixer;

	public AudioClip 
		SFXHintReveal;

	public AudioClip
	SFXMirrorHit;

    public AudioClip
   SFXDiamondCatch;

	public AudioClip
	SFXEnitityRotate;

	public AudioClip
	SFXEntityMove;

	public AudioClip 
	SFXEntitySpawnFloor;

	public AudioClip 
	SFXEntitySpawnManual,
		SFXEntitySelect;

	public AudioClip
	SFXCameraSwoosh1,
	SFXCameraSwoosh2,
	SFXCameraSwooshBack;

	public AudioClip
	SFXWarp;

	public AudioClip
	SFXTutorialChimeCorrect;

	public AudioClip SFXGraphicGlitchStatic1;
	public AudioClip SFXGraphicGlitchStatic2;

	public AudioClip SFXButtonGUI;

	private AudioSource SFXAudio;


	public AudioMixerGroup BGMAudioMixer;

	private AudioSource BGMAudio1;
	private AudioSource BGMAudio2;

	/// <summary>
	/// Which music source holds the current track: 1 or 2.
	/// </summary>
	int BGMAudioInUse = 1;

	/// <summary>
	/// Name of the playing track; a clip with the same name is skipped by PlayBGM until StopBGM
	/// clears it.
	/// </summary>
	string BGMCurrentlyPlayingName;



	protected Sounds ()
	{
	}

	private static Sounds _instance = null;

	public static Sounds Instance {
		get {
			// Only searches the scene; returns null when no Sounds component exists.
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(Sounds)) as Sounds;
			}
			return _instance;		
		}
	}


	void Awake ()
	{
		SFXAudio = gameObject.AddComponent<AudioSource> ();
		SFXAudio.outputAudioMixerGroup = SFXAudioMixer;

		SFXAudio.rolloffMode = AudioRolloffMode.Linear;
		SFXAudio.playOnAwake = false;



	
		BGMAudio1 = gameObject.AddComponent<AudioSource> ();
		BGMAudio2 = gameObject.AddComponent<AudioSource> ();
		BGMAudio1.loop = true;
		BGMAudio2.loop = true;
		BGMAudio1.playOnAwake = false;
		BGMAudio2.playOnAwake = false;
		BGMAudio1.outputAudioMixerGroup = BGMAudioMixer;
		BGMAudio2.outputAudioMixerGroup = BGMAudioMixer;
	}



	public void Play (AudioClip value, bool pitch = false)
	{
		// Pitch is set on every call, so a call without pitch resets an earlier random pitch to 1.
		if (pitch) {
			SFXAudio.pitch = Random.Range(0.95f, 1.05f);
		}else{
			SFXAudio.pitch = 1.0f;
		}

		// While paused, the time scale is set to 1 for the PlayOneShot call and back to 0
		// afterwards.
		if (GameManager.Instance.GameState == GameState.PAUSED) {
			Time.timeScale = 1;
		}
		SFXAudio.PlayOneShot (value);
		if (GameManager.Instance.GameState == GameState.PAUSED) {
			Time.timeScale = 0;
		}
	}


	/// <summary>
	/// Crossfade to the new clip instantly. 
	/// </summary>
	/// <param name="value">Value.</param>
	public void PlayBGM (AudioClip value)
	{
		//Dont do anything if the same track is played
		if (value.name == BGMCurrentlyPlayingName) {
			return;
		}

		// Example: with source 1 in use, the clip goes to source 2 at full volume, source 1 is
		// muted and stopped, and source 2 becomes the one in use.
		if (BGMAudioInUse == 1) {
			BGMAudio1.volume = 0.0f;
			BGMAudio2.volume = 1.0f;
			BGMAudioInUse = 2;
			
			BGMAudio2.clip = value;

			BGMAudio1.Stop ();
			BGMAudio2.Play ();
		}else{
			BGMAudio1.volume = 1.0f;
			BGMAudio2.volume = 0.0f;
			BGMAudioInUse = 1;
			
			BGMAudio1.clip = value;

			BGMAudio2.Stop ();
			BGMAudio1.Play ();
		}


		BGMCurrentlyPlayingName = value.name;
	}

	public void StopBGM(){
		// Resetting to 1 means the next PlayBGM starts on source 2; clearing the name lets the
		// same track start again.
		BGMAudioInUse = 1;
		BGMAudio1.volume = 0.0f;
		BGMAudio2.volume = 0.0f;

		BGMAudio1.Stop ();
		BGMAudio2.Stop ();
		BGMCurrentlyPlayingName = null;
	}
}
