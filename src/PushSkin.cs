/*
 * Counts the skins that are unbought and affordable and shows the number on a badge. It reads the
 * saved score and the keys "skin1" to "skinN".
 */
using UnityEngine;
using UnityEngine.UI;

public class PushSkin : MonoBehaviour 
{
	public GameObject _push;
	public int[] price;
	public bool[] open;
	int _avaliable;
	GameController _gController;
	int _totalScore;

	void Start () 
	{
		_gController = FindObjectOfType<GameController> ();
		_push.SetActive (false);
		RefreshPurchase ();
		
		
	}

	void Update () 
	{
	
	}

	public void RefreshPurchase()
	{
		// Zeroed before each count. When "totalScore" is absent, the score from the last call, or
		// 0, is used.
		_avaliable = 0;
		if (PlayerPrefs.HasKey("totalScore"))
		{
			_totalScore = PlayerPrefs.GetInt("totalScore");
		}
		for (int i = 0; i < price.Length; i++) 
		{
			// Skin i+1 is unbought if "skin"+(i+1) is missing or 0. For example, with prices {200,
			// 800}, a score of 900 and neither key stored, the badge shows 2.
			if(!PlayerPrefs.HasKey("skin" + (1+i)) || (PlayerPrefs.HasKey("skin" + (1+i)) && PlayerPrefs.GetInt("skin" + (1+i)) == 0))
			{
				if(_totalScore >= price[i])
				{
					_avaliable += 1;
				}
			}
		}
		if (_avaliable >= 1) 
		{
			_push.SetActive(true);
			_push.GetComponentInChildren<Text> ().text = "" + _avaliable;
		} 
		else 
		{
			// With nothing affordable the badge is hidden, not shown with 0.
			_push.SetActive (false);
		}
	}
}
