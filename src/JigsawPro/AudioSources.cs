using UnityEngine;

namespace JigsawPro
{
	/// <summary>
	/// Holds the music source and the sound-effect source; it outlives scene loads.
	/// </summary>
	public class AudioSources : MonoBehaviour
	{
		public static AudioSources instance;
		public AudioSource music;
		public AudioSource soundEffects;

		void Start()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public AudioSource MusicAudioSource()
		{
			return music;
		}

		public AudioSource SFXAudioSource()
		{
			return soundEffects;
		}
	}
}
