/*
 * Spins about the back axis at _speed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class FerrisControl : MonoBehaviour
{
	public float _speed = 2f;
	private Transform myTransform;
			
	void Start () 
	{
		myTransform = transform;
	}
		
	void Update () 
	{	
		myTransform.Rotate(Vector3.back*Time.deltaTime*_speed);
	}
}
