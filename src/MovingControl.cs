/*
 * Moves the object along world x at 10 units per second, leftward when reverse is set. It moves
 * only after CanMove arms it and while x stays strictly between point1 and point2. Once x reaches
 * either bound, it stops until CanMove is called again.
 */
using UnityEngine;

public class MovingControl : MonoBehaviour {
	[HideInInspector]
	public bool canMove;
	
	private Transform myTransform;
	private bool reverse;
	private float point1, point2;
	
	void  Start (){
		myTransform = transform;
	}
	
	void  Update (){
		if(canMove){
			if(reverse){
				// If x is already outside the range when CanMove is called, canMove is cleared on
				// the next frame without any movement.
				if(myTransform.position.x > point1){
					if(myTransform.position.x < point2){
						myTransform.Translate(Vector3.right * Time.deltaTime * -10.0f, Space.World);
					}else{
						canMove = false;
					}
				}else{
					canMove = false;
				}
			}else{
				if(myTransform.position.x > point1){
					if(myTransform.position.x < point2){
						myTransform.Translate(Vector3.right * Time.deltaTime * 10.0f, Space.World);
					}else{
						canMove = false;
					}
				}else{
					canMove = false;
				}
			}
		}
	}
	
	public void  CanMove ( bool boo, float _point1, float _point2   ){
		canMove = true;
		reverse = boo;
		point1 = _point1;
		point2 = _point2;
	}
}
