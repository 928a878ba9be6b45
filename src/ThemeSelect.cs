/*
 * Drives the theme menu: it shrinks one mode-specific object on wide screens, and its buttons play
 * a click, wait half a second in a coroutine, then load the level list or the menu, storing the
 * chosen theme in Config first.
 */
using UnityEngine;
using System.Collections;
using JigsawPro;
using UnityEngine.SceneManagement;
public class ThemeSelect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// A ratio of 1.89 or more, e.g. 2160/1080 = 2.0, scales the item to 0.9.
		if (Screen.width/(float)Screen.height >= 1.89f) {
			if (Config.sharedConfig.GameMode == GameMode.ColorBlock) {
				GameObject.Find("block1").transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			} else if (Config.sharedConfig.GameMode == GameMode.Classic){
				GameObject.Find("jigsaw1").transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GoLevelSelect(int themeIndex)
	{
		AudioClips.instance.ButtonSFX ();
		Config.sharedConfig.CurrentTheme = themeIndex;
		StartCoroutine ("GoNextScene");
	}

	IEnumerator GoNextScene()
	{
		yield return new WaitForSeconds (0.5f);
		SceneManager.LoadScene ("LevelSelect");
	}

	public void GoBack()
	{
		AudioClips.instance.ButtonSFX ();
		StartCoroutine (goback ());
	}

	IEnumerator goback()
	{
		yield return new WaitForSeconds (0.5f);
		SceneManager.LoadScene ("Menu");
		// LoadScene completes only at the end of the frame, so these analytics calls still run.
		if (Config.sharedConfig.GameMode == GameMode.ColorBlock) {
			Umeng.Analytics.PageEnd ("GameColorBlock");
		} else if (Config.sharedConfig.GameMode == GameMode.Classic) {
			Umeng.Analytics.PageEnd ("GameClassic");
		}
	}
}
