/*
 * Spins its object every frame by rotation degrees per second, independent of frame rate.
 */
using UnityEngine;

public class MC_AutoRotate : MonoBehaviour 
{	
	public Vector3 rotation;

	void Update()
	{
		transform.Rotate( rotation * Time.deltaTime );
	}
}
