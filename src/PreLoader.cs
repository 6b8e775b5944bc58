/*
 * Boot scene script: on its first frame it loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreLoader : MonoBehaviour 
{

	void Start () 
	{
		SceneManager.LoadScene (1);
	}

	void Update () 
	{
	
	}
}
