using UnityEngine;

/// <summary>
/// The main menu; the other scenes read the choices it keeps.
/// </summary>
public class menu : MonoBehaviour {
	// The chosen sound board, an index into SoundsGamePlay.objects.
	public static int SoundType;
	public static int selectMode;
}
