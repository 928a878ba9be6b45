/*
 * Holds a brush thickness value and dims its UI Image to half opacity while selected, restoring
 * full opacity when deselected. Color channels other than alpha are kept.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using JigsawPro;

namespace TeldaVel.DrawingAndColoring.Logic
{
	[DisallowMultipleComponent]
	public class ThicknessSize : MonoBehaviour
	{
		/// <summary>
		/// The inspector slider limits this to 0.025–5; values assigned from code are not clamped.
		/// </summary>
		[Range(0.025f, 5)]
		public float value = 0.025f;

		public void EnableSelection()
		{
			Color col = GetComponent<Image>().color;
			col.a = 0.5f;
			GetComponent<Image>().color = col;
		}

		public void DisableSelection()
		{
			Color col = GetComponent<Image>().color;
			col.a = 1f;
			GetComponent<Image>().color = col;
		}
	}
}
