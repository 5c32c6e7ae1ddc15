/*
 * Makes a water surface that bobs, switching between rising and sinking every second, and reacts
 * when an object tagged potan enters it. Each hit spawns a splash one unit above the object, plays
 * sound 1, and shows the second sprite for 0.46 seconds. While the surface sits below -9 local
 * height, the hit also tweens it up 1.1 and then down 0.3.
 */
using UnityEngine;
using System.Collections;

public class WaterControl : MonoBehaviour {
	private Transform myTransform;
	public GameObject splash;
	public GameObject waterTex1;
	public GameObject waterTex2;
	
	private PackedSprite ps1;
	private PackedSprite ps2;
	private AudioControl _audio;
	private bool canMove = true;
	private bool takeTurns = true;
	/// <summary>
	/// Layer of the last object that splashed; a second hit in a row from the same layer is
	/// ignored, and -1 lets the first hit through.
	/// </summary>
	private int saveIdx = -1;

	// Use this for initialization
	void Awake () {
		// Layer 24 stops colliding with layers 8 to 17.
		for (int i=8;i<18;i++) {
			Physics.IgnoreLayerCollision(24,i,true);
		}
		myTransform=transform;
		ps1=waterTex1.GetComponent<PackedSprite>();
		ps2=waterTex2.GetComponent<PackedSprite>();
		waterTex2.active=false;
		_audio=GameObject.Find ("_GameEngine").GetComponent<AudioControl>();
	}
	// Use this for initialization
	void Start () {
		StartCoroutine (UpDown());
	}
	
	// Update is called once per frame
	void Update () {
		if(takeTurns){myTransform.position +=Vector3.up*Time.deltaTime*0.2f;}
		else {myTransform.position +=Vector3.down*Time.deltaTime*0.2f;}		
	}
	private IEnumerator AniTiming(){
		waterTex2.active=true;
		waterTex1.active=false;
		ps2.PlayAnim(0);
		yield return new WaitForSeconds(0.46f);
		waterTex1.active=true;
		waterTex2.active=false;
		ps1.PlayAnim(0);
	}
	private IEnumerator UpDown(){
		while(canMove){
			yield return new WaitForSeconds(1f);
			takeTurns=!takeTurns;
		}
	}
	void OnTriggerEnter(Collider _collider){
		if(_collider.gameObject.tag=="potan" && saveIdx!=_collider.gameObject.layer){
			saveIdx=_collider.gameObject.layer;
			GameObject g = Instantiate(splash) as GameObject;
			g.transform.position=_collider.gameObject.transform.position +new Vector3(0,1f,0);
			StartCoroutine(UpTiming());
		}
	}	
	
	private IEnumerator UpTiming(){
		_audio.PlayAudio (1); 
		StartCoroutine (AniTiming());
		Vector3 tempVec = myTransform.localPosition;
		Vector3 tempVec1 = waterTex1.transform.localPosition;
		// For example, at -9.5 the surface goes to -8.4 and then to -8.7, a net rise of 0.8. Later
		// hits raise it only after it sinks below -9 again.
		if(tempVec.y<-9f){
			iTween.MoveTo(this.gameObject, iTween.Hash("position",new Vector3(tempVec.x,tempVec.y+1.1f,0),"time",0.1f,"islocal",true));
			iTween.MoveTo(waterTex1, iTween.Hash("position",new Vector3(tempVec1.x,tempVec1.y+0.9f,tempVec1.z),"time",0.1f,"islocal",true));
			yield return new WaitForSeconds(0.1f);
			tempVec = myTransform.localPosition;
			tempVec1 = waterTex1.transform.localPosition;
			iTween.MoveTo(this.gameObject, iTween.Hash("position",new Vector3(tempVec.x,tempVec.y-0.3f,0),"time",0.1f,"islocal",true));
			yield return new WaitForSeconds(0.1f);
		}
	}
}
