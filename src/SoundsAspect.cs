using UnityEngine;

public class SoundsAspect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Wider screens get a smaller scale: above 2.1 it is 0.9, above 1.89 it is 0.95.
		if(Screen.width/(float)Screen.height>2.1f){
			this.gameObject.transform.localScale=new Vector3(0.9f,0.9f,0.9f);
					}
		else if(Screen.width/(float)Screen.height>1.89f)
		{
			this.gameObject.transform.localScale=new Vector3(0.95f,0.95f,0.95f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
