using UnityEngine;
using JigsawPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectLevel : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void GoBack(){
		SceneManager.LoadScene("ThemeSelect");
	}

	public void GoGamePage(int number){
		Config.sharedConfig.CurrentLevel = number;
		SceneManager.LoadScene("GamePage");
	}
}
