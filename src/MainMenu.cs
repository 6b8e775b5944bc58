/*
 * Main menu screen: it shows the saved total score, starts a new game at a chosen level, and
 * writes the style setting and other choices into PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour 
{
	public int totalScore;
	public Text _txtScore;

	public AudioClip _sfxClick;

	AudioSource _audio;
	// Use this for initialization
	void Start () 
	{
		_audio = GetComponent<AudioSource> ();
		if (PlayerPrefs.HasKey("totalScore"))
		{
			totalScore = PlayerPrefs.GetInt("totalScore");
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The label is rebuilt every frame, so any change to totalScore shows on the next frame.
		_txtScore.text = "Score: " + totalScore;
	}

	public void NewGame(int _level)
	{
		PlayerPrefs.SetInt ("curLevel", _level);
		PlayerPrefs.SetInt ("curPlayer", 0);
		// The Ads singleton's counter is reset so each new game starts its count from zero.
		Ads.Instance._count = 0;
		SceneManager.LoadScene(2);
	}

	public void ExitGame()
	{
		Application.Quit();
	}

	public void ChangeStyle(int _num)
	{
		PlayerPrefs.SetInt ("style", _num);
	}

	public void PlayClickSound()
	{
		_audio.PlayOneShot (_sfxClick);
	}

	public void ClearSave()
	{
		// This wipes every saved key, score included, but totalScore in memory keeps its value
		// until Start runs again.
		PlayerPrefs.DeleteAll ();
	}
}
