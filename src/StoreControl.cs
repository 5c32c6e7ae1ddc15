/*
 * On a left click whose ray hits a collider within 5 units, maps BtnExit, BtnUnlock and BtnRestore
 * to TouchedButton indices 0 to 2, each of which plays the menu sound. Only index 0 acts: it
 * clears GameInfo.isMore and destroys this object.
 */
using UnityEngine;

public class StoreControl : MonoBehaviour {
	
	AudioControl _audio;
	
	public GameObject wait;
	TextMesh waitTxt;
	public GameObject loadingAni;
	GameObject instantiatedLoadingAni;
	
	RaycastHit myhit = new RaycastHit();
	Ray myray = new Ray();	
	
	bool checkOne = true;
	
	// Use this for initialization
	void Start () {
		wait.active = false;
		waitTxt = wait.GetComponent<TextMesh>();
		
		_audio = GameObject.Find("_GameEngine").GetComponent <AudioControl>();
	}
	
	// Update is called once per frame
	void Update () {
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast (myray, out myhit, 5.0f)){
			// checkOne is cleared when a named button is hit and is set back only when the hit is
			// something else, so only the first button press is handled.
			if(Input.GetMouseButtonDown(0) && checkOne){
				checkOne = false;
				if(myhit.collider.name == "BtnExit"){
					TouchedButton(0);
				}else if(myhit.collider.name == "BtnUnlock"){
					TouchedButton(1);
				}else if(myhit.collider.name == "BtnRestore"){
					TouchedButton(2);
				}else{
					checkOne = true;
				}
			}
		}
	}

	void TouchedButton(int idx){
		_audio.CommonAudio(GameInfo.CommonAudios.menu);
		switch(idx){
		case 0:
			GameInfo.isMore = false;
			Destroy(this.gameObject);
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		}
	}
}
