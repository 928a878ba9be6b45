/*
 * Rocks its object a quarter turn about x and back, repeating endlessly after a 0.4 s delay.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {
	void Start () {
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));		
	}
}
