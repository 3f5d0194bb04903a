// Stand-in for the Unity engine: audio (sources, clips, listener, microphone); nothing is heard, values and clip data are kept.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object
	{
		float[] data = new float[0];
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;
		public float length => frequency > 0 ? (float)samples / frequency : 0f;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };

		public bool GetData(float[] buffer, int offsetSamples)
		{
			int start = offsetSamples * channels, n = Math.Max(0, Math.Min(buffer.Length, data.Length - start));
			Array.Copy(data, start, buffer, 0, n);
			return true;
		}

		public bool SetData(float[] buffer, int offsetSamples)
		{
			int start = offsetSamples * channels, n = Math.Max(0, Math.Min(buffer.Length, data.Length - start));
			Array.Copy(buffer, 0, data, start, n);
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float time { get; set; }
		public bool loop { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }

		// Playing lasts as long as the clip, or until stopped when looping.
		public bool isPlaying => playing && clip && (loop || Time.time - startedAt < clip.length - time);
		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() { playing = false; time = 0; }
	}

	public class AudioListener : Behaviour { }

	// One microphone in a quiet room, recording in real time: each recorded sample is the least step of 16-bit sound.
	public static class Microphone
	{
		static AudioClip clip;
		static float started;
		public static string[] devices => new[] { "Microphone" };
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			started = Time.realtimeSinceStartup;
			return clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
		}
		public static void End(string deviceName)
		{
			if (clip != null)
				clip.SetData(Enumerable.Repeat(1f / short.MaxValue, GetPosition(deviceName)).ToArray(), 0);
			clip = null;
		}
		public static int GetPosition(string deviceName) =>
			clip == null ? 0 : Mathf.Min((int)((Time.realtimeSinceStartup - started) * clip.frequency), clip.samples);
	}
}
