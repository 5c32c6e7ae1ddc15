/*
 * Moves back and forth along world x at speed units per second, starting rightward. It turns right
 * when local x is at or below _from and left when it is at or above _to.
 */
using UnityEngine;

public class MovingObject : MonoBehaviour {
	public float _from;
	public float _to;
	public float speed = 1.0f;
	
	private Transform myTransform;
	
	private bool takeTurns = true;
	
	void  Start (){
		myTransform = transform;
	}
	
	void  Update (){
		if(takeTurns){
			myTransform.Translate(speed * Time.deltaTime, 0, 0, Space.World);
		}else{
			myTransform.Translate(-speed * Time.deltaTime, 0, 0, Space.World);
		}
		
		if(myTransform.localPosition.x <= _from){
			takeTurns = true;
		}else if(myTransform.localPosition.x >= _to){
			takeTurns = false;
		}
	}
}
