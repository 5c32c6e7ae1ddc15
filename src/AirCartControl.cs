/*
 * MovePosition tweens this object 4 units down from its current position over 0.5 s, after a 0.2 s
 * delay.
 */
using UnityEngine;

public class AirCartControl : MonoBehaviour {
	
	private Transform myTransform ;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	public void MovePosition()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",myTransform.position+new Vector3(0,-4,0),"delay",0.2f,"time" , 0.5f));
	}
}
