/*
 * Plays a random celebration in which UI objects rise from below the screen. VectoryAnima picks
 * one of three kinds, balloons, bubbles or rockets, and starts seven coroutines of that kind, each
 * delayed one second more than the last, so 21 objects appear over six seconds. Every coroutine
 * clones three prefabs under Canvas, places each at a random x on a fixed row and hands it to
 * iTween to float upward. Other scripts reach the effect through the static instance, which is set
 * in Start.
 */
using UnityEngine;
using System.Collections;

public class SuccessEfect : MonoBehaviour {

	public GameObject ballonPrefb;
	public GameObject blueBallonPrefb;
	public GameObject purpleBallonPrefb;
	public GameObject BubblePrefb;
    public GameObject redRocketPrefb;
    public GameObject blueRocketPrefb;
    public GameObject purpleRocketPrefb;
    public GameObject Canvas;
	public GameObject hotBallon1Effect;
	public GameObject hotBallon2Effect;
	public GameObject hotBallon3Effect;
	public GameObject bubbleEffect;
	public GameObject rocketEffect;
    public GameObject blueRocketEffect;
    public GameObject purpleRocketEffect;

	/// <summary>
	/// Set by the first SuccessEfect whose Start runs and left unchanged by any later one, so
	/// callers must wait until after Start, as Vectory does with its half-second delay.
	/// </summary>
	public static SuccessEfect instance;
	/// <summary>
	/// Sprites for BubbleMove, which picks indexes 0 to 3, so at least four entries are needed.
	/// </summary>
	public Sprite[] bubbles;

	// Use this for initialization
	void Start () {
		if(instance == null){
			instance = this;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void VectoryAnima(){
		// Chosen once before the loop, so all seven waves show the same kind; the integer Range
		// excludes 3, giving 0, 1 or 2.
		int index = Random.Range (0, 3);
		// Wave i waits i seconds, so the waves start at 0, 1, ... 6 seconds.
		for (int i = 0; i < 7; i++) {
			if (index == 0) {
				StartCoroutine (BallonMove (i));
			} else if (index == 1) {
				StartCoroutine (BubbleMove (i));
			} else {
				StartCoroutine (RocketMove (i));
			}
		}
	}

	IEnumerator BallonMove(int num){
		yield return new WaitForSeconds (num * 1f);
		GameObject ballonClone = Instantiate(ballonPrefb);
		ballonClone.name = "HotBallon0";
		ballonClone.transform.SetParent(Canvas.transform,false);
		// The integer Range gives a local x from -800 to 799 on a fixed row at y -600; every clone
		// in this class takes its z from the balloon prefab.
		ballonClone.transform.localPosition = new Vector3(Random.Range(-800,800),-600,ballonPrefb.transform.position.z);
		ballonClone.transform.localScale = new Vector3 (1f, 1f, 1f);
		// MoveTo uses the world position read back after parenting, so the target lies 100 to the
		// right of the start and rises to Screen.height/2*3, where integer division comes first: a
		// 1080-pixel screen gives 540*3 = 1620. This first balloon takes 45 seconds, the other two
		// 30.
		iTween.MoveTo(ballonClone,new Vector3(ballonClone.transform.position.x+100,Screen.height/2 * 3,ballonClone.transform.position.z),45);

		ballonClone = Instantiate(blueBallonPrefb);
		ballonClone.name = "HotBallon1";
		ballonClone.transform.SetParent(Canvas.transform,false);
		ballonClone.transform.localPosition = new Vector3(Random.Range(-800,800),-600,ballonPrefb.transform.position.z);
		ballonClone.transform.localScale = new Vector3 (1f, 1f, 1f);
		iTween.MoveTo(ballonClone,new Vector3(ballonClone.transform.position.x-100,Screen.height/2 * 3,ballonClone.transform.position.z),30);

		ballonClone = Instantiate(purpleBallonPrefb);
		ballonClone.name = "HotBallon2";
		ballonClone.transform.SetParent(Canvas.transform,false);
		ballonClone.transform.localPosition = new Vector3(Random.Range(-800,800),-600,ballonPrefb.transform.position.z);
		ballonClone.transform.localScale = new Vector3 (1f, 1f, 1f);
		iTween.MoveTo(ballonClone,new Vector3(ballonClone.transform.position.x-100,Screen.height/2 * 3,ballonClone.transform.position.z),30);
	}

	IEnumerator BubbleMove(int num){
		yield return new WaitForSeconds (num * 1f);
		GameObject bubbleClone = Instantiate(BubblePrefb);
		// Each bubble draws its own sprite, so the three in a wave can differ.
		int index = Random.Range (0, 4);
		bubbleClone.GetComponent<UnityEngine.UI.Image>().sprite = bubbles[index];
		bubbleClone.transform.SetParent(Canvas.transform,false);
		bubbleClone.transform.localPosition = new Vector3(Random.Range(-800,800),-600,ballonPrefb.transform.position.z);
		bubbleClone.transform.localScale = new Vector3 (1f, 1f, 1f);
		iTween.MoveTo(bubbleClone,new Vector3(bubbleClone.transform.position.x-100,Screen.height/2 * 3,bubbleClone.transform.position.z),30);

		GameObject bubbleClone1 = Instantiate(BubblePrefb);
		index = Random.Range (0, 4);
		bubbleClone1.GetComponent<UnityEngine.UI.Image>().sprite = bubbles[index];
		bubbleClone1.transform.SetParent(Canvas.transform,false);
		bubbleClone1.transform.localPosition = new Vector3(Random.Range(-800,800),-600,ballonPrefb.transform.position.z);
		bubbleClone1.transform.localScale = new Vector3 (1f, 1f, 1f);
		iTween.MoveTo(bubbleClone1,new Vector3(bubbleClone1.transform.position.x-100,Screen.height/2 * 3,bubbleClone1.transform.position.z),30);

		GameObject bubbleClone2 = Instantiate(BubblePrefb);
        index = Random.Range (0, 4);
        bubbleClone2.GetComponent<UnityEngine.UI.Image>().sprite = bubbles[index];
		bubbleClone2.transform.SetParent(Canvas.transform,false);
		bubbleClone2.transform.localPosition = new Vector3(Random.Range(-800,800),-600,ballonPrefb.transform.position.z);
		bubbleClone2.transform.localScale = new Vector3 (1f, 1f, 1f);
		iTween.MoveTo(bubbleClone2,new Vector3(bubbleClone2.transform.position.x-100,Screen.height/2 * 3,bubbleClone2.transform.position.z),30);
	}

	IEnumerator RocketMove(int num){
		// Rockets follow the same spawn row and path as the bubbles, 100 to the left over 30
		// seconds, but use three fixed prefabs instead of a sprite.
		yield return new WaitForSeconds (num * 1f);
        GameObject rocketClone = Instantiate(redRocketPrefb);
        rocketClone.name = "redrocket";
        rocketClone.transform.SetParent (Canvas.transform, false);
		rocketClone.transform.localPosition = new Vector3(Random.Range(-800,800),-600,ballonPrefb.transform.position.z);
		rocketClone.transform.localScale = new Vector3 (1f, 1f, 1f);
		iTween.MoveTo(rocketClone,new Vector3(rocketClone.transform.position.x-100,Screen.height/2 * 3,rocketClone.transform.position.z),30);

        rocketClone = Instantiate(blueRocketPrefb);
        rocketClone.name = "bluerocket";
        rocketClone.transform.SetParent(Canvas.transform, false);
        rocketClone.transform.localPosition = new Vector3(Random.Range(-800, 800), -600, ballonPrefb.transform.position.z);
        rocketClone.transform.localScale = new Vector3(1f, 1f, 1f);
        iTween.MoveTo(rocketClone, new Vector3(rocketClone.transform.position.x - 100, Screen.height / 2 * 3, rocketClone.transform.position.z), 30);

        rocketClone = Instantiate(purpleRocketPrefb);
        rocketClone.name = "purplerocket";
        rocketClone.transform.SetParent(Canvas.transform, false);
        rocketClone.transform.localPosition = new Vector3(Random.Range(-800, 800), -600, ballonPrefb.transform.position.z);
        rocketClone.transform.localScale = new Vector3(1f, 1f, 1f);
        iTween.MoveTo(rocketClone, new Vector3(rocketClone.transform.position.x - 100, Screen.height / 2 * 3, rocketClone.transform.position.z), 30);
    }
}
