/*
 * Moves this object each frame while autoMove is set, upward in world space when vertical is set
 * and otherwise along its own x axis, then puts it back at a start position fixed in Start. When
 * it is sent back, a jello object within 8 units goes with it. The horizontal reset runs in
 * CheckMove, which first waits for another to pass local x 3.
 */
using UnityEngine;
using System.Collections;

public class RollerCoaster : MonoBehaviour {

	public GameObject another;
	public bool autoMove;
	public bool horizon = true;
	public bool vertical;
	public GameObject jello;
	
	private Transform myTransform;
	private Vector3 startPosition;
	
	// Use this for initialization
	void Start () {
		
		// Turns off physics contact between every layer from 8 to 21 and layer 27 across the whole
		// scene, not just for this object.
		for(int i = 8; i <= 21; i++){
			Physics.IgnoreLayerCollision(i, 27, true);
		}
		
		myTransform = transform;
		
		// horizon is tested first, so with both flags set only x is replaced and the current y and
		// z are kept.
		if(horizon){
			startPosition = new Vector3 (-48.81604f, myTransform.localPosition.y, myTransform.localPosition.z);
		}else if(vertical){
			startPosition = new Vector3 (myTransform.position.x, -26f, myTransform.localPosition.z);
		}else{
			startPosition = new Vector3 (-48.81604f, 7.678267f, -0.03f);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(autoMove){
			if(vertical){
				if(myTransform.position.y < 36f){
					myTransform.Translate(Vector3.up * Time.deltaTime * 5.0f, Space.World);	
				}else{
					if(jello != null){
						if(Vector3.Distance(myTransform.position, jello.transform.position) < 8.0f){
							jello.transform.position = startPosition;
						}
					}
					myTransform.position = startPosition;
				}
				
			}else{
				if(myTransform.position.x < 50f){
					myTransform.Translate(Vector3.right * Time.deltaTime * 8.0f, Space.Self);
				}else{
					// This branch runs on every frame while x is 50 or more, and each of those
					// frames starts another CheckMove.
					StartCoroutine(CheckMove());
				}
			}
			
		}
	}
	
	IEnumerator CheckMove(){
		while(another.transform.localPosition.x < 3f){
			yield return true;
		}
		myTransform.localEulerAngles = new Vector3(0f, 180f, 0f);
		if(jello != null){
			if(Vector3.Distance(myTransform.position, jello.transform.position) < 8.0f){
				jello.transform.position = new Vector3 (-50.43768f, 10.6f, 0f);
			}
		}
		myTransform.position = startPosition;
	}
}
