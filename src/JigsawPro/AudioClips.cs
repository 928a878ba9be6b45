using UnityEngine;

namespace JigsawPro
{
	/// <summary>
	/// Plays the sound effects on the sound-effect source; it outlives scene loads.
	/// </summary>
	public class AudioClips : MonoBehaviour
	{
		public static AudioClips instance;
		public AudioClip buttonClip;

		void Start()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public void ButtonSFX()
		{
			AudioSources.instance.SFXAudioSource().PlayOneShot(buttonClip);
		}

		// name is the clip's path under Resources.
		public void BlocksSFX(string name)
		{
			AudioSources.instance.SFXAudioSource().PlayOneShot(Resources.Load<AudioClip>(name));
		}
	}
}
