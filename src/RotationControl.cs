/*
 * Spins the attached rigidbody about z at rotateValue while doRotate is set, and negates that
 * value once in Start when rotateRight is true. Awake turns off collisions between the first
 * ignoreObj entry and each of the others.
 */
using UnityEngine;

public class RotationControl : MonoBehaviour {

	public bool rotateRight = true;
	public bool doRotate = false;
	public float rotateValue = 2f;
	
	private Rigidbody myRigidbody;
	
	public GameObject[] ignoreObj;
	
	void Awake(){
		for(int i=1;i<ignoreObj.Length;i++){
			Physics.IgnoreCollision(ignoreObj[0].collider, ignoreObj[i].collider, true);
		}		
	}
	
	// Use this for initialization
	void Start () {
		myRigidbody = rigidbody;
		if(rotateRight){
			rotateValue *= -1.0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(doRotate){
			myRigidbody.angularVelocity = new Vector3(0,0,rotateValue);
		}
	}
}
