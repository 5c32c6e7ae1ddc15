/*
 * Calls PlayPop on the CannonBallFace of each "potan" on layers 8–17 that enters this trigger.
 */
using UnityEngine;


public class DestroyAreaControl : MonoBehaviour
{
	void OnTriggerEnter(Collider _collider)
	{
		if(_collider.gameObject.layer>=8 && _collider.gameObject.layer<=17 && _collider.gameObject.tag == "potan")
		{
			_collider.gameObject.GetComponent<CannonBallFace>().PlayPop();
		}
	}
}
