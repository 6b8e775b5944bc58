/*
 * Holds the Rigidbody whose velocity VechicleSound reads for engine pitch.
 */
using UnityEngine;

public class Chassis : MonoBehaviour 
{
	public Rigidbody _body;
}
