/*
 * Clears the collider material of every "potan"-tagged object that enters this trigger.
 */
using UnityEngine;

public class PMAreaControl : MonoBehaviour
{
	void OnTriggerEnter(Collider _collider)
	{
		if(_collider.gameObject.tag=="potan")
		{
			_collider.gameObject.collider.material=null;
		}
	}
}
