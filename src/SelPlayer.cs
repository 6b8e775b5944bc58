/*
 * Cycles through player objects, keeping exactly one of them active when stepped forward or back.
 */
using UnityEngine;

public class SelPlayer : MonoBehaviour 
{
	public GameObject[] _players;
	int selPlayer;
	// Use this for initialization
	void Start () 
	{
		// It starts at the last index, so the first ChangePlayer wraps to 0. Start turns no
		// objects on or off.
		selPlayer = _players.Length - 1;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ChangePlayer()
	{
		selPlayer++;
		// It wraps around. With 3 players, the index goes 2 → 0 → 1 → 2.
		if (selPlayer >= _players.Length) 
		{
			selPlayer = 0;
		}

		for (int i = 0; i < _players.Length; i++) 
		{
			if(i == selPlayer)
			{
				_players[i].SetActive(true);
			}
			else
			{
				_players[i].SetActive(false);
			}
		}

	}

	public void ChangePlayerBack()
	{
		selPlayer--;
		if (selPlayer < 0) 
		{
			// Going back from 0 jumps to the last index, for example 0 → 2 with 3 players.
			selPlayer = _players.Length - 1;
		}
		
		for (int i = 0; i < _players.Length; i++) 
		{
			if(i == selPlayer)
			{
				_players[i].SetActive(true);
			}
			else
			{
				_players[i].SetActive(false);
			}
		}
	}
}
