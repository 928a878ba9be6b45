/*
 * Plays an on-screen instrument. Each frame it reads the first touch or a mouse press and raycasts
 * that point into 2D physics. When the hit collider belongs to one of the keys, it sets that key's
 * Animator to "Clicked" and plays its AudioSource, returning the previously pressed key to "Idle".
 * lastTouchCount separates a new press from a held touch that slides across keys, so sliding onto
 * another key sounds it while resting on one does not retrigger it. Escape leads to GoBack, which
 * returns to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Umeng;
public class SimpleInstrument : MonoBehaviour {
		

		/// <summary>
		/// Touch count stored at the end of the previous frame; zero means nothing was held, so the
		/// next contact is handled as a fresh press.
		/// </summary>
		private int lastTouchCount = 0;
		/// <summary>
		/// Whether Escape was down last frame, so holding it calls GoBack once rather than every
		/// frame.
		/// </summary>
		private bool lastBackKey = false;

		public GameObject[] keys;
		public GameObject AudioSourceGameObject;
		/// <summary>
		/// The key last sounded; it is sent back to Idle when another key is pressed and is not
		/// cleared on release.
		/// </summary>
		private GameObject currentKey;
		// Use this for initialization
		void Start () {
			// Runs only for aspect ratios within 0.1 of 1.6 with exactly eight keys; for example
			// 1280x800 gives 1.6 and qualifies, while 1920x1080 gives about 1.78 and is skipped.
			if(Mathf.Abs((Screen.width/(float)Screen.height)-1.6f)<0.1  && keys.Length==8){
				Debug.Log("drum");
				GameObject.Find("Image").transform.localScale=new Vector3(0.98f,0.97f,0.97f);
				GameObject.Find("Image").transform.localPosition=
					new Vector3(GameObject.Find("Image").transform.localPosition.x-50,
								GameObject.Find("Image").transform.localPosition.y,
								0);
				for(int i=0;i<keys.Length;i++){
					keys[i].transform.localScale=new Vector3(0.97f,0.97f,0.97f);
					// The first key moves 55 units left and every other key moves 60, so the gap
					// between key 0 and key 1 narrows by 5 units.
					if(i==0){
						keys[i].transform.localPosition=
						new Vector3(keys[i].transform.localPosition.x-55,
									keys[i].transform.localPosition.y,
										0);
					}else{
						keys[i].transform.localPosition=
						new Vector3(keys[i].transform.localPosition.x-60,
									keys[i].transform.localPosition.y,
										0);
					}
				}
			}


		}
		
		// Update is called once per frame
		void Update () {
			// Returning here skips touch handling on the frame the scene change is requested.
			if(Input.GetKey(KeyCode.Escape) && !lastBackKey){
				GoBack();
				lastBackKey = true;
				return;
			}
			lastBackKey = Input.GetKey(KeyCode.Escape);
			
			
			int touchCount = 0;
			Vector2 touchPosition = Vector2.zero;
			// Touch input uses only the first touch's position but keeps the full count; a mouse
			// counts only on the frame the button goes down, so a held mouse cannot slide across
			// keys the way a held touch can.
			if (Input.touchCount > 0){
				touchPosition = Input.GetTouch(0).position;
				touchCount = Input.touchCount;

			}else if(Input.GetMouseButtonDown(0)){
				touchPosition = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				touchCount = 1;
			}
			// A position of exactly (0,0) is treated as no input. On a fresh press any key that is
			// hit is sounded, including the current one.
			if(touchPosition!=Vector2.zero && lastTouchCount==0){
				Vector2 worldPoint = Camera.allCameras[0].ScreenToWorldPoint(touchPosition);
				//发射射线
				RaycastHit2D hit = Physics2D.Raycast(worldPoint, Vector2.zero);
				if(hit){
					for(int i=0;i<keys.Length;i++){
						if(hit.transform.gameObject == keys[i]){
							if(currentKey != null){
								currentKey.GetComponent<Animator>().Play("Idle");
							}
							Debug.Log("按键"+i+"...");
							currentKey = keys[i];
							currentKey.GetComponent<Animator>().Play("Clicked");
							currentKey.GetComponent<AudioSource>().Play();
						}
					}
					
				}
			}else if(touchPosition!=Vector2.zero && lastTouchCount !=0){
				// While input stays down, only a move onto a different key sounds it; staying on
				// the current key hits the continue below.
				Vector2 worldPoint = Camera.allCameras[0].ScreenToWorldPoint(touchPosition);
				//发射射线
				RaycastHit2D hit = Physics2D.Raycast(worldPoint, Vector2.zero);
				// This value is replaced by touchCount at the end of Update.
				lastTouchCount = Input.touchCount;

				if(hit){
					for(int i=0;i<keys.Length;i++){
						if(hit.transform.gameObject == keys[i]){
							if(currentKey != null && keys[i]==currentKey){
								continue;//还是当前的按键
							}
							
							if(currentKey!=null && keys[i]!=currentKey){
								currentKey.GetComponent<Animator>().Play("Idle");
								currentKey = keys[i];
								currentKey.GetComponent<Animator>().Play("Clicked");
								currentKey.GetComponent<AudioSource>().Play();
							}else if(currentKey==null){
								currentKey = keys[i];
								currentKey.GetComponent<Animator>().Play("Clicked");
								currentKey.GetComponent<AudioSource>().Play();
							}
						}
					}
					
				}
			}
			// Becomes zero once input ends, so the next contact takes the fresh-press branch.
			lastTouchCount = touchCount;
		}




		/// <summary>
		/// The analytics page to end is chosen by key count: eight keys ends "GameXylophone", any
		/// other count ends "GameDrum".
		/// </summary>
		public void GoBack(){
			JigsawPro.AudioClips.instance.ButtonSFX();
			SceneManager.LoadScene("Menu");
			if(keys.Length==8){
				Analytics.PageEnd("GameXylophone");
			}else{
				Analytics.PageEnd("GameDrum");
			}

			// Restarts the shared music source unless it is muted.
			if(!JigsawPro.AudioSources.instance.MusicAudioSource().mute){
				JigsawPro.AudioSources.instance.MusicAudioSource().Play();
			}
		}
}
