/*
 * Toggle for slow motion: the setting is saved as 0 or 1 under "slowMo", and the icon shows when
 * it is on.
 */
using UnityEngine;

public class SlowMoBtn : MonoBehaviour 
{
	public bool slowMo;
	public GameObject _slowMoIco;
	// Use this for initialization
	void Start () 
	{
	
		// A missing key, or a value other than 0 or 1, leaves the inspector value of slowMo.
		if(PlayerPrefs.HasKey("slowMo"))
		{
			if(PlayerPrefs.GetInt("slowMo") == 0)
			{
				slowMo = false;
			}
			if(PlayerPrefs.GetInt("slowMo") == 1)
			{
				slowMo = true;
			}
		}
		_slowMoIco.SetActive (slowMo);
	}

	public void ChangeSlowMo () 
	{
		slowMo = !slowMo;
		_slowMoIco.SetActive (slowMo);
		// The value is saved on every toggle, so Start restores it on the next load.
		PlayerPrefs.SetInt("slowMo", slowMo?1:0);
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
