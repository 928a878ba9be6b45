using UnityEngine;

namespace JigsawPro
{
	/// <summary>
	/// The settings the scenes share: the store channel, the puzzle mode and the chosen theme and
	/// level.
	/// </summary>
	public class Config
	{
		public static Config sharedConfig = new Config();

		public string Channel = "";
		public GameMode GameMode = GameMode.ColorBlock;
		// Themes and levels count from 1.
		public int CurrentTheme = 1;
		public int CurrentLevel = 1;
		public int NLevelsInTheme = 12;
		public bool isChinese = Application.systemLanguage == SystemLanguage.Chinese;
	}
}
