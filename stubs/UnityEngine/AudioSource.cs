// Stand-in for UnityEngine.AudioSource: records play and stop, its volume, pitch and play time.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		float offset, started;

		/// <summary>Seconds into the clip; runs on while playing.</summary>
		public float time
		{
			get { return isPlaying ? offset + (Time.unscaledTime - started) * pitch : offset; }
			set { offset = value; started = Time.unscaledTime; }
		}

		public void Play()
		{
			time = 0;
			isPlaying = true;
			Host.played(clip);
		}

		public void Stop() { offset = time; isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Host.played(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Host.played(clip); }
	}
}
