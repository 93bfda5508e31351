// Stand-in for the Unity engine (host, not rebuilt): AudioSource and AudioClip hold their values; nothing is heard.
namespace UnityEngine {
	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, maxDistance = 500;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void PlayOneShot (AudioClip clip) {}
		public void Stop () { isPlaying = false; }
		internal override void Msg (string m, object arg) {
			if (m == "OnEnable" && playOnAwake && clip != null) isPlaying = true;
			else if (m == "OnDisable") isPlaying = false;
		}
	}
}
