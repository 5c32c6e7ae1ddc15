/*
 * Declares a public upDown flag and Unity message handlers. None of the handlers changes any
 * state.
 */
using UnityEngine;

public class CheckCollider : MonoBehaviour
{
	public bool upDown = true;	
	
	void Start()
	{
		
	}
		
	void Update()
	{
		
	}
	
	void OnCollisionEnter(Collision _collider)
	{
		if(_collider.gameObject.layer >= 8 && _collider.gameObject.layer <= 17 && upDown)
		{		
		
		}
	}

}
