/*
 * Hides the object it sits on, for example from a UI event.
 */
using UnityEngine;

public class TextRewVideo : MonoBehaviour 
{
	public void HideGO()
	{
		this.gameObject.SetActive (false);
	}
}
