// Stands in for the Unity engine's audio: AudioClip and AudioSource. There is no sound device, so each
// source only keeps its state.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public float spatialBlend { get; set; }
		public float time { get; set; }

		public void Play () { }

		public void PlayOneShot (AudioClip c) { }

		public void Stop () { time = 0; }
	}
}
