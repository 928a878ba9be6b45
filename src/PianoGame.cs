/*
 * Declares only a nested PianoMode enum, whose one value is Play.
 */
using UnityEngine;

public class PianoGame : MonoBehaviour {
	public enum PianoMode { Play }
}
