using UnityEngine;

namespace JigsawPro
{
	/// <summary>
	/// The albums of both puzzle modes, one a theme; it outlives scene loads.
	/// </summary>
	public class LevelManager : MonoBehaviour
	{
		public static LevelManager Instance;
		public CBAlbum[] ColorBlockAlbums;
		public ClassicAlbum[] ClassicAlbums;

		void Start()
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
}
