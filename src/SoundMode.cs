using UnityEngine;

public class SoundMode : MonoBehaviour {

	public string gameMode;
	// Use this for initialization
	void Start () {
		// Sets the shared sound folder used in clip paths when this scene object starts.
		SoundsGamePlay.mode = gameMode;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
