/*
 * Builds one button-click AudioSource on Start from ButtonAudioClip. Menu scripts play it through
 * ButtonAudioSource, which stays null when no clip is assigned.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	[HideInInspector]
	public AudioSource ButtonAudioSource;
	public AudioClip ButtonAudioClip;

	// Use this for initialization
	void Start ()
	{

		if (ButtonAudioClip) {
			ButtonAudioSource = CreateAudioSource (ButtonAudioClip, gameObject);

		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Each call adds a new AudioSource to the given object, set not to play on awake and not to
	/// loop.
	/// </summary>
	public AudioSource CreateAudioSource (AudioClip clip, GameObject gameObject)
	{
		AudioSource source =	gameObject.AddComponent<AudioSource> ();
		source.clip = clip;
		source.playOnAwake = false;
		source.loop = false;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.Stop ();
		return source;
	}


}
