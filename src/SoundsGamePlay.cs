/*
 * Sets up the sound game scene for the type in menu.SoundType. It activates that board's first
 * child, scales each of its children to full size over one second and applies the matching
 * background. Types 4, 5, 10 and 11 show the language buttons, and every other type forces
 * languageMode to 2. On wide screens it shrinks the back buttons and shifts every board, with
 * fixed nudges for named items. SoundButtonEvent reads the static instance, mode and languageMode
 * to place notes and build clip paths.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using JigsawPro;

//声线游戏 
public class SoundsGamePlay : MonoBehaviour {
	/// <summary>
	/// Unity's == treats a destroyed object as null, so after a scene reload the new component
	/// replaces the destroyed one.
	/// </summary>
	public static SoundsGamePlay instance;
	public GameObject[]objects;
	public Sprite []backgrounds;
	public Sprite [] notas;
	public Image background;
	public GameObject EngObj;
	public GameObject ChObj;

	// Use this for initialization
	void Start () {
		if (instance == null)
		{
			instance = this;
		}
		// A mismatch is only logged and Start continues, so indexing a shorter backgrounds array
		// can still throw.
		if(objects.Length != backgrounds.Length)
		{
			Debug.LogError("缺少图片"+backgrounds.Length+"或者缺少模式"+objects.Length);
		}
		// menu.SoundType indexes both objects and backgrounds, so it must be in range for each.
		objects[menu.SoundType].transform.GetChild(0).gameObject.SetActive(true);
		if(menu.SoundType==5||menu.SoundType==4||menu.SoundType==10||menu.SoundType==11)
		{
			EngObj.SetActive(true);
			ChObj.SetActive(true);
			if(languageMode==2){
				GameObject.Find("Chinese").GetComponent<UnityEngine.UI.Image>().color=new Color(0.5f,0.5f,0.5f);
				GameObject.Find("English").GetComponent<UnityEngine.UI.Image>().color=new Color(1,1,1);
			}else{
				GameObject.Find("English").GetComponent<UnityEngine.UI.Image>().color=new Color(0.5f,0.5f,0.5f);
				GameObject.Find("Chinese").GetComponent<UnityEngine.UI.Image>().color=new Color(1,1,1);
			}
		}else{
			// Types without language buttons use English clips (2), matching the ENG folder
			// PlayClip then picks.
			languageMode=2;
		}
		foreach(Transform child in objects[menu.SoundType].transform.GetChild(0))
		{
			iTween.ScaleTo(child.gameObject,new UnityEngine.Vector3(1,1,1),1.0f);
		}
		background.sprite=backgrounds[menu.SoundType];
		// Above 2.1 (e.g. 2340x1080, about 2.17) content is scaled by 0.95 and lowered 8 units;
		// from 1.89 to 2.1 it is only lowered. All boards are adjusted, not only the active one.
		if(Screen.width/(float)Screen.height>2.1f){
			GameObject.Find("Back").transform.localScale=new Vector3(0.9f,0.9f,0.9f);
			GameObject.Find("BackMenu").transform.localScale=new Vector3(0.9f,0.9f,0.9f);
			foreach(GameObject go in objects)
			{
				go.transform.GetChild(0).localScale=go.transform.GetChild(0).localScale*0.95f;

				go.transform.GetChild(0).localPosition=new Vector3(go.transform.GetChild(0).localPosition.x,go.transform.GetChild(0).localPosition.y-8,0);
				if(go.name == "AnimalMode1")
				{
					// Transform.Find returns null when the named child is missing, which would
					// throw here.
					go.transform.GetChild(0).Find("s4").transform.localPosition +=new Vector3(5,30,0);
				}else if(go.name == "AnimalMode2")
				{
					go.transform.GetChild(0).Find("s16").transform.localPosition +=new Vector3(-25,-25,0);
					go.transform.GetChild(0).Find("s18").transform.localPosition +=new Vector3(16,-16,0);
					go.transform.GetChild(0).Find("s14").transform.localPosition +=new Vector3(-20,20,0);
					go.transform.GetChild(0).Find("s15").transform.localPosition +=new Vector3(25,15,0);				
				}
			}
		}else if(Screen.width/(float)Screen.height>1.89f)
		{
			GameObject.Find("Back").transform.localScale=new Vector3(0.9f,0.9f,0.9f);
			GameObject.Find("BackMenu").transform.localScale=new Vector3(0.9f,0.9f,0.9f);
			foreach(GameObject go in objects)
			{
				go.transform.GetChild(0).localPosition=new Vector3(go.transform.GetChild(0).localPosition.x,go.transform.GetChild(0).localPosition.y-8,0);
				if(go.name == "AnimalMode2")
				{
					go.transform.GetChild(0).Find("s10").transform.localPosition +=new Vector3(-15,0,0);
					go.transform.GetChild(0).Find("s16").transform.localPosition +=new Vector3(-15,-20,0);
					go.transform.GetChild(0).Find("s18").transform.localPosition +=new Vector3(-5,0,0);
				}
			}
		
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// SoundMode.Start overwrites this with its gameMode; it is the folder used in clip paths.
	/// </summary>
	public static string mode="ENG";
	/// <summary>
	/// Static, so the last chosen language carries into the next game scene.
	/// </summary>
	public static int languageMode=2;//1 ch 2 eng
}
