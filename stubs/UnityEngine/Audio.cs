// Stands in for the Unity engine's audio: AudioClip and AudioSource. There is no sound device, so each
// source keeps its state and every sound started is written down in AudioSource.Played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		// Each sound started: clip name, Time.time, and the volume heard (0 while muted).
		public static readonly List<(string clip, float time, float volume)> Played = new List<(string clip, float time, float volume)> ();

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public float spatialBlend { get; set; }
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		void Record (AudioClip c)
		{
			if (c != null)
				Played.Add ((c.name, Time.time, mute ? 0 : volume));
		}

		public void Play ()
		{
			isPlaying = clip != null;
			Record (clip);
		}

		public void PlayOneShot (AudioClip c) { Record (c); }

		public void Stop ()
		{
			isPlaying = false;
			time = 0;
		}
	}
}
