/*
 * Runs the win screen: Start shows the finished picture or, in cake mode, a cake background, then
 * after half a second triggers the SuccessEfect celebration; after nine seconds Update slides the
 * next-level button into place, and GoNextLevel advances the level and loads the play scene.
 */
using UnityEngine;
using System.Collections;
using JigsawPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Vectory : MonoBehaviour {
	public Image image;
	public GameObject nextLevel;
	float timeSpace;
	public Sprite cakeBg1;
	public Sprite cakeBg2;
	public Transform tf;

	// Use this for initialization
	void Start () {
		if (Screen.width/(float)Screen.height >= 1.89f) {
			GameObject.Find ("bg").GetComponent<RectTransform>().localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		}
		if (Config.sharedConfig.GameMode == GameMode.ColorBlock) {
			// Theme and level are 1-based, so theme 2, level 3 reads
			// ColorBlockAlbums[1].Levels[2].
			CBLevel level = LevelManager.Instance.ColorBlockAlbums [Config.sharedConfig.CurrentTheme - 1].Levels [Config.sharedConfig.CurrentLevel - 1];
			image.sprite = level.Pic;
		} else if (Config.sharedConfig.GameMode == GameMode.Classic) {
			ClassicLevel level = LevelManager.Instance.ClassicAlbums [Config.sharedConfig.CurrentTheme - 1].Levels [Config.sharedConfig.CurrentLevel - 1];
			image.sprite = level.Pic;
		} else if(Config.sharedConfig.GameMode == GameMode.CakeMode){
			if (Config.sharedConfig.CurrentLevel == 1) {
				GameObject.Find ("background").GetComponent<Image> ().sprite = cakeBg1;
			} else {
				GameObject.Find ("background").GetComponent<Image> ().sprite = cakeBg2;
			}
			GameObject.Find ("background").GetComponent<Image> ().enabled = true;
			// Find sees only active objects, so bg and shine must still be active when this runs.
			GameObject.Find ("bg").SetActive (false);
			GameObject.Find ("shine").SetActive (false);

		}
		StartCoroutine (Anima ());
	}

	IEnumerator Anima()
	{
		yield return new WaitForSeconds (0.5f);
		SuccessEfect.instance.VectoryAnima ();
	}

	// Update is called once per frame
	void Update () {
		timeSpace += Time.deltaTime;
		// Past nine seconds MoveTo is called again every frame, each call with a one-second
		// duration toward tf.
		if (timeSpace > 9) {
			iTween.MoveTo(nextLevel,tf.position,1);
		}
	}

	public void GoNextLevel(){
		AudioClips.instance.ButtonSFX ();
		// Wraps after the last level: with 12 levels in the theme, level 12 goes back to 1.
		if (Config.sharedConfig.CurrentLevel == Config.sharedConfig.NLevelsInTheme) {
			Config.sharedConfig.CurrentLevel = 1;
		} else {
			Config.sharedConfig.CurrentLevel++;
		}
		Umeng.GA.StartLevel ("picture"+menu.selectMode+Config.sharedConfig.CurrentTheme+Config.sharedConfig.CurrentLevel);
		if (Config.sharedConfig.GameMode == GameMode.CakeMode) {
			SceneManager.LoadScene ("CakePage");
		} else {
			SceneManager.LoadScene ("GamePage");
		}
	}
}
