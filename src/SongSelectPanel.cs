/*
 * Builds the song list from SongManager as a grid of columns. The scene's existing SongItem fills
 * slot 0, and each further song gets a clone parented beside it, named after the song and labelled
 * with its 1-based number and a shortened title. Start also moves the close control right on
 * screens wider than about 1.89:1.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using JigsawPro;

public class SongSelectPanel : MonoBehaviour {

	
	
	public Transform songPanelClose;
	
	public GameObject SongItem;
	public GameObject[] SongItemArray;
	
	//换行的时候 x 需要减去的 数量
	float dx = 553; 
	//每行之间的距离
	float dy=-114; 
	/// <summary>
	/// Items per column: index i goes to column i/7 and row i%7. Example: i=9 lands in column 1,
	/// row 2, at (-550+553, 290-228) = (3, 62).
	/// </summary>
	int maxY = 7;
	//首个条目 左上角 坐标
	float x0 = -550;
	float y0=290;
	
	public PianoGame.PianoMode NextMode= PianoGame.PianoMode.Play;	


	// Use this for initialization
	void Start () {

		// For example 2160x1080 (2.0) puts the close control at x 975, while 1920x1080 (1.78)
		// keeps 800.
		if(Screen.width/(float)Screen.height>1.8888888f){
			songPanelClose.localPosition=new Vector3(975,455,1);
		}else{
			songPanelClose.localPosition=new Vector3(800,455,1);
		}


		int songCount=SongManager.Instance.Count;
		SongItemArray = new GameObject[songCount];

		//创建条目
		SongItemArray[0]=SongItem;
		
		// Starts at 1 because the template fills slot 0; the template's label and position are not
		// set here.
		for (int i = 1; i < songCount; i++) {
			
			Song song=SongManager.Instance[i];
			
			GameObject newitem = GameObject.Instantiate(SongItem);
			newitem.transform.parent=SongItem.transform.parent;
			newitem.name="songItem"+song.Name;
			int line = i/maxY;
			int pos=i%maxY;
			
			newitem.transform.localPosition=new Vector2(x0+dx*line,y0+dy*pos);
						
			string show;
			// Names of up to five characters show in full; longer ones show their first four
			// characters plus "...", so "洋娃娃和小熊跳舞" becomes "洋娃娃和...".
			if(song.Name.Length<=5)
			{
				show=song.Name;
				
			}else{
				show= song.Name.Substring(0,4)+"...";
			}
			
			newitem.GetComponentInChildren<UnityEngine.UI.Text>().text=(i+1)+"."+show;
			SongItemArray[i]=newitem;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}

}
