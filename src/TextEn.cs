using UnityEngine;
using UnityEngine.UI;
using JigsawPro;

public class TextEn : MonoBehaviour {
	public string content_en;
	// Use this for initialization
	void Start () {
		// The text is replaced only when not Chinese; otherwise the label keeps its scene text.
		if (!Config.sharedConfig.isChinese) {
			gameObject.GetComponent<UnityEngine.UI.Text>().text = content_en;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
