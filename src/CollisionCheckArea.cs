/*
 * While a "potan" or "potandummy" remains in the trigger, physics collisions between this collider
 * and it are turned off. The exit branches contain no statements, so the ignore stays in place
 * after the object leaves.
 */
using UnityEngine;

public class CollisionCheckArea : MonoBehaviour
{	
	void OnTriggerStay(Collider _collider)
	{
		if(_collider.gameObject.tag == "potandummy" || _collider.gameObject.tag == "potan")
		{
			Physics.IgnoreCollision(collider, _collider.gameObject.collider, true);
		}		
	}	
	
	void OnTriggerExit(Collider _collider)
	{
		if(_collider.gameObject.tag == "potandummy")
		{
			
		}
		else if(_collider.gameObject.tag == "potan")
		{			
		
		}
	}
}
