/*
 * Raises engine pitch with the chassis speed every frame.
 */
using UnityEngine;

public class VechicleSound : MonoBehaviour 
{
	public Chassis _chassis;
	AudioSource _audio;
	void Start () 
	{
		_audio = GetComponent<AudioSource> ();
	}

	void Update () 
	{
		// Pitch is 1 plus squared speed times 0.001, with no upper limit. A speed of 20 gives 400,
		// so the pitch is 1.4.
		_audio.pitch = 1.0f + _chassis._body.velocity.sqrMagnitude * 0.001f;
	}
}
