/*
 * Mutes or unmutes all game audio through AudioListener.volume and switches the button sprite. The
 * state is saved under "sound", where 0 means on and 1 means muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOptions : MonoBehaviour 
{
	public Sprite _spOn;
	public Sprite _spOff;
	bool _on;
	int mute;
	public Image img;
	void Start () 
	{
		_on = true;
		if (PlayerPrefs.HasKey ("sound")) 
		{
			// Without the key, mute stays 0, so sound starts on.
			mute = PlayerPrefs.GetInt ("sound");
		}
		
		if (mute == 0) 
		{
			img.sprite = _spOn;
			AudioListener.volume = 1f;
		}
		if (mute == 1) 
		{
			img.sprite = _spOff;
			AudioListener.volume = 0f;
		}
	}
	
	public void ChangeSound()
	{
		// 1 - mute flips 0 and 1, and the value is saved right away.
		mute = 1 - mute;
		if (mute == 0)
		{
			img.sprite = _spOn;
			AudioListener.volume = 1f;
		}
		if (mute == 1) 
		{
			img.sprite = _spOff;
			AudioListener.volume = 0f;
		}
		// The saved value is read back in Start on the next scene load.
		PlayerPrefs.SetInt ("sound", mute);
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
}
