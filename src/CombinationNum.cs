/*
 * Forwards a "potan" hit on this button to target's CombinationControl.SetNum with num.
 */
using UnityEngine;

public class CombinationNum : MonoBehaviour 
{
	public int num;
	public GameObject target;
	
	void OnTriggerEnter(Collider _collision)
	{
		if(_collision.gameObject.tag == "potan")
		{
			target.GetComponent<CombinationControl>().SetNum(num);
		}
	}
}
