/*
 * Loads the saved totalScore at Start, otherwise keeps zero, and holds the no-ads flag.
 */
using UnityEngine;

public class GameController : MonoBehaviour 
{
	public int totalScore;
	public bool sku_no_ads;

	void Start () 
	{
		if (PlayerPrefs.HasKey("totalScore"))
		{
			totalScore = PlayerPrefs.GetInt("totalScore");
		}
	}
}
