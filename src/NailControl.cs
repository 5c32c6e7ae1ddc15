/*
 * On a physical collision, pops a "potan"-tagged object or destroys an object named
 * "Bubble(Clone)" through its BubbleControl; any other collision is ignored.
 */
using UnityEngine;

public class NailControl : MonoBehaviour {
	void OnCollisionEnter(Collision _collider)//곤인침
	{
		if(_collider.gameObject.tag=="potan")
		 {
			_collider.gameObject.GetComponent<CannonBallFace>().PlayPopForDestroy();				
		 }
		else if(_collider.gameObject.name=="Bubble(Clone)")//비누오토모더
		{
			_collider.gameObject.GetComponent<BubbleControl>().DestroyBubble();		
		}
	} 
}
