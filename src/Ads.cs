/*
 * Exposes a shared counter through Instance, which the latest Awake sets.
 */
using UnityEngine;

public class Ads : MonoBehaviour 
{
	public static Ads Instance;
	public int _count;

	void Awake () 
	{
		Instance = this;
	}
}
