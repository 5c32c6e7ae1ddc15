/*
 * Moves the object along world x at speed until it passes limit, or -limit when moving left. It
 * then waits 2 s, jumps to the opposite edge at its starting y and z, and moves on again.
 */
using UnityEngine;
using System.Collections;

public class BGCloudControl : MonoBehaviour {
	
	private Transform myTransform;
	
	private Vector3 savePosition;
	
	public float speed = 1f;
	public float limit = 42;
	
	public bool toRight = true;
	
	private bool waiting = false;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		savePosition = myTransform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(toRight)
		{
			if(myTransform.position.x < limit)
			{
				myTransform.Translate(speed*Time.deltaTime,0,0,Space.World);
			}else if(!waiting){
				waiting = true;
				StartCoroutine(TimingRight());
			
			}
			
			
		}else{
			if(myTransform.position.x > -limit)
			{
				myTransform.Translate(-speed*Time.deltaTime,0,0,Space.World);
			}else if(!waiting){
				waiting = true;
				StartCoroutine(TimingLeft());
			
			}
			
		}
	
		
	}
	
	IEnumerator TimingRight(){
		
		yield return new WaitForSeconds(2f);
		
		// Example: with limit 42 and moving right, the object wraps to x = -42.
		myTransform.position = new Vector3(-limit,savePosition.y,savePosition.z);
		waiting = false;
	}
	
	IEnumerator TimingLeft(){
		
		yield return new WaitForSeconds(2f);
		
		myTransform.position = new Vector3(limit,savePosition.y,savePosition.z);
		waiting = false;
		
		
	}
}
