/*
 * Button handlers for the sound game scenes. Choosing a game stores menu.SoundType and loads
 * "SoundsGame" after a 0.5 s wait that follows the button sound. PlayClip floats a random note
 * sprite up from the tapped item and plays a clip whose path is built from SoundsGamePlay.mode,
 * the language and the item name. The remaining handlers switch language or go back to the sound
 * menu or the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using JigsawPro;

//声音游戏 按钮事件
public class SoundButtonEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}


	#region 按钮事件

	public void GoSoundGame(int type)
	{
		// Static state that SoundsGamePlay.Start reads after the scene loads, so it must be set
		// before loading.
		menu.SoundType=type;
		JigsawPro.AudioClips.instance.ButtonSFX();
		StartCoroutine(ShowSoundGame());
	}
	IEnumerator ShowSoundGame ()
	{
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("SoundsGame");
	}
	/// <summary>
	/// name must match a child of the current board's first child; the note takes that child's
	/// position, and if nothing matches it keeps the position it was created with.
	/// </summary>
	public void PlayClip(string name)
	{
		//音符显示出来
		GameObject board= SoundsGamePlay.instance.objects[menu.SoundType];
		int offsetX= Random.Range(-50,50);
		// Range on int excludes the upper bound, so noteIndex lies in 0 to 8.
		int noteIndex = Random.Range(0,9);

		GameObject note = Instantiate(Resources.Load("prefabs/Note") as GameObject);
		note.transform.parent=board.transform.GetChild(0);
		if(noteIndex<9){
			note.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite=SoundsGamePlay.instance.notas[noteIndex];
		}else{
			note.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite=SoundsGamePlay.instance.notas[0];
		}
		// Inverted so a note parented under a scaled board keeps its size; a board scale of 0.95
		// gives a note scale of about 1.053.
		float scale=board.transform.GetChild(0).localScale.x;
		scale=1/scale;
		foreach(Transform trans in board.transform.GetChild(0))
		{
			if (trans.gameObject.name==name)
			{
				note.transform.localPosition=trans.localPosition;
				note.transform.localScale=new Vector3(scale,scale,scale);
			}
		}

		//音符飘上去，变小，消失
		iTween.MoveBy(note,iTween.Hash("x",offsetX,"y",250*(Screen.height/1080f),"time",1f,"easeType",iTween.EaseType.easeInOutCirc, "delay", .1));
		// Shrinks to 30% over 1 s. The note is destroyed at 1.1 s, after the move's 0.1 s delay
		// plus its 1 s run.
		iTween.ScaleTo(note,new Vector3(scale*0.3f,scale*0.3f,scale*0.3f),1.0f);
		Destroy(note,1.1f);


		// Example: mode "ENG" with languageMode 1 gives "Sounds/ENG/CH/name"; any languageMode
		// other than 1 uses the ENG folder.
		string clipPath="Sounds/"+SoundsGamePlay.mode+"/"+((SoundsGamePlay.languageMode==1)?"CH":"ENG")+"/"+name;
		JigsawPro.AudioClips.instance.BlocksSFX(clipPath);
	}
	public void SetLanguareMode(int type)
	{
		// Only sound types 4, 5, 10 and 11 show language buttons, so only they recolour them,
		// dimming the language not chosen; languageMode is stored for every type.
		if(menu.SoundType==5||menu.SoundType==4||menu.SoundType==10 || menu.SoundType == 11){
			if(type==1){
				GameObject.Find("English").GetComponent<UnityEngine.UI.Image>().color=new Color(0.5f,0.5f,0.5f);
				GameObject.Find("Chinese").GetComponent<UnityEngine.UI.Image>().color=new Color(1,1,1);
			}else{
				GameObject.Find("Chinese").GetComponent<UnityEngine.UI.Image>().color=new Color(0.5f,0.5f,0.5f);
				GameObject.Find("English").GetComponent<UnityEngine.UI.Image>().color=new Color(1,1,1);
			}
		}
		
		JigsawPro.AudioClips.instance.ButtonSFX();
		SoundsGamePlay.languageMode=type;
	}
	public void GoSoundsMenu()
	{
		JigsawPro.AudioClips.instance.ButtonSFX();
		SceneManager.LoadScene("SoundsMenu");
	}

	public void GoMenu()
	{
		JigsawPro.AudioClips.instance.ButtonSFX();

		// Resumes menu music unless it is muted, then leaves the sound game.
		if(!AudioSources.instance.MusicAudioSource().mute){
			AudioSources.instance.MusicAudioSource().Play();
		}
		Umeng.Analytics.PageEnd("GameSounds");

		SceneManager.LoadScene("menu");
		
	}

	#endregion
	
}
