/*
 * While doRotate is set, spins the rigidbody about z at rotateValue radians per second, negated in
 * Start when rotateRight is set. It also stops the first ignoreObj collider from hitting the rest.
 */
using UnityEngine;

public class WindmilControl : MonoBehaviour {
	public GameObject[] ignoreObj;
	private Rigidbody myRigidbody;
	public bool doRotate;
	public bool rotateRight=true;
	public float rotateValue=2;
	
	void Awake(){
		for(int i=1;i<ignoreObj.Length;i++){
			Physics.IgnoreCollision(ignoreObj[0].collider,ignoreObj[i].collider,true);
		}
	}
	// Use this for initialization
	void Start () {
		myRigidbody=this.rigidbody;
		if(rotateRight){rotateValue*=-1;}
	}
	
	// Update is called once per frame
	void Update () {
		if(doRotate){
			myRigidbody.angularVelocity=new Vector3(0,0,rotateValue);	
		}
	}
}
