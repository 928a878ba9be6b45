using UnityEngine;

public class NotaEffect : MonoBehaviour {
	float time;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// The fade runs at half speed until time reaches 0.8 and then at full speed, reaching
		// alpha 0 a little later.
		if(time<0.8f)
			time+=Time.deltaTime*0.5f;
		else
			time+=Time.deltaTime;
		transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color=new Color(1,1,1,1-time);

	}

}
