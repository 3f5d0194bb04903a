/*
 * Adds an AudioSource in Awake with logarithmic rolloff from 6 to 30 units, and plays step_audio
 * at the audio manager's sound volume.
 */
using UnityEngine;

public class StepAudio : MonoBehaviour {
	public AudioClip step_audio;
	public AudioSource audio_source;

	void Awake()
	{
		audio_source = gameObject.AddComponent<AudioSource>();
		audio_source.rolloffMode = AudioRolloffMode.Logarithmic;
		audio_source.minDistance = 6f;
		audio_source.maxDistance = 30f;
	}

	public void PlayStepAudio () {
		audio_source.clip = step_audio;
		audio.Play();
		audio.volume = Control.audioManager.soundVolume;
	}
}
