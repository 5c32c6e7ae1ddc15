/*
 * Turns trigger events into pulley moves on targetScript's PulleyAnotherControl. A "potan" on
 * layers 8 to 17, or a non-"merge" object on layers 18 to 21, sends MoveObject(0) only the first
 * time its layer enters. waterBool and jellyBool track which layers have already fired. Any
 * "potan" leaving sends MoveObject(1) with no such limit.
 */
using UnityEngine;

public class MovePosControl : MonoBehaviour {
	public GameObject targetScript;
	
	/// <summary>
	/// waterBool[i] covers layer 8 + i; true means that layer has not yet sent a move.
	/// </summary>
	private bool[] waterBool = new bool[10];
	/// <summary>
	/// jellyBool[i] covers layer 18 + i in the same way.
	/// </summary>
	private bool[] jellyBool = new bool[4];
	
	void  Start (){
		for(int i=0; i<10; i++){
			waterBool[i] = true;
		}
		
		jellyBool[0] = true;
		jellyBool[1] = true;
		jellyBool[2] = true;
		jellyBool[3] = true;
	}
	
	void  OnTriggerEnter ( Collider _collider  ){
		if(_collider.gameObject.tag == "potan"){
			// Example: a "potan" on layer 12 enters while waterBool[4] is true; the flag is
			// cleared, MoveObject(0) is sent, and any later layer-12 entry does nothing.
			if(_collider.gameObject.layer == 8 && waterBool[0]){
				waterBool[0] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 9 && waterBool[1]){
				waterBool[1] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 10 && waterBool[2]){
				waterBool[2] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 11 && waterBool[3]){
				waterBool[3] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 12 && waterBool[4]){
				waterBool[4] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 13 && waterBool[5]){
				waterBool[5] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 14 && waterBool[6]){
				waterBool[6] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 15 && waterBool[7]){
				waterBool[7] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 16 && waterBool[8]){
				waterBool[8] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 17 && waterBool[9]){
				waterBool[9] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}
		}else if(_collider.gameObject.layer >= 18 && _collider.gameObject.layer <= 21 && _collider.gameObject.tag != "merge"){
			if(_collider.gameObject.layer == 18 && jellyBool[0]){
				jellyBool[0] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 19 && jellyBool[1]){
				jellyBool[1] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 20 && jellyBool[2]){
				jellyBool[2] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}else if(_collider.gameObject.layer == 21 && jellyBool[3]){
				jellyBool[3] = false;
				targetScript.GetComponent<PulleyAnotherControl>().MoveObject(0);
			}
		}
	}
	
	void  OnTriggerExit ( Collider _collider  ){
		if(_collider.gameObject.tag == "potan"){
			// Exits are not limited per layer, so a "potan" that sent no MoveObject(0), such as a
			// repeat or one on another layer, still sends MoveObject(1).
			targetScript.GetComponent<PulleyAnotherControl>().MoveObject(1);
		}
	}
}
