/*
 * Turns on the classic or the retro set of objects, based on the saved "style" set by
 * MainMenu.ChangeStyle.
 */
using UnityEngine;

public class RetroClassicVeh : MonoBehaviour 
{
	public GameObject[] _classic;
	public GameObject[] _retro;
	public int style;
	// Use this for initialization
	void Start () 
	{
		// Without the key, the inspector value of style is used.
		if (PlayerPrefs.HasKey("style"))
		{
			style = PlayerPrefs.GetInt("style");
		}

		// Only 0 selects classic. Any other stored value, such as 1 or 2, selects retro.
		if (style == 0)
		{
			// The other set is turned off first, then the chosen set is turned on.
			for (int i = 0; i < _retro.Length; i++)
			{
				_retro[i].SetActive(false);
			}
			for (int i = 0; i < _classic.Length; i++)
			{
				_classic[i].SetActive(true);
			}
		}else
		{
			for (int i = 0; i < _classic.Length; i++)
			{
				_classic[i].SetActive(false);
			}
			for (int i = 0; i < _retro.Length; i++)
			{
				_retro[i].SetActive(true);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
