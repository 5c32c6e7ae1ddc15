// Stand-in for the Unity engine (not Unity's code): audio as state. A source plays its clip for the
// clip's length (or until Stop when looping); nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		bool playing;
		double startedAt;

		/// <summary>How many times Play has been called, for the host and the tests.</summary>
		public int playCount;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || EngineHost.realtime - startedAt < clip.length); }
		}

		public void Play()
		{
			playing = true;
			startedAt = EngineHost.realtime;
			playCount++;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}
}
