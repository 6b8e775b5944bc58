/*
 * Writes GameController's total score into this object's Text every frame, with spaces between
 * groups of three digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTotal : MonoBehaviour 
{
	GameController _gController;
	int _totalScore;
	Text _txt;

	string score_space;
	int _scoreLenght2;
	int _scoreLenght1;
	void Start () 
	{
		_gController = FindObjectOfType<GameController> ();
		_txt = GetComponent<Text> ();
	}

	void Update () 
	{
		_totalScore = _gController.totalScore;
		score_space = "" + _totalScore;
		_scoreLenght1 = score_space.Length;
		// _scoreLenght2 is never assigned here and stays 0, so any non-empty score string is
		// spaced.
		if (_scoreLenght1 > _scoreLenght2) 
		{
			score_space = SpaceString(score_space);
		}

		_txt.text = score_space;
	}

	public string SpaceString(string s)
	{
		// Spaces are inserted from the right every three characters. For example, "1234567" gets a
		// space at 4 and then at 1, giving "1 234 567"; i==0 is skipped so no space leads the
		// string.
		for(int i=s.Length-3;i>=0;i-=3) 
		{ 
			if(i==0)continue; 
			s=s.Insert(i," "); 
		} 
		return s;
	}
}
