/*
 * Passes reverse and both end points' x to the MovingControl of objects that land here:
 * potan-tagged objects directly, and layer-18 objects not tagged merge through their parent.
 */
using UnityEngine;

public class BeltControl : MonoBehaviour {
	
	public bool reverse;
	public Transform[] points;
	
	private int saveLayer=-1;
	
	void OnCollisionEnter(Collision _collision){
		if(_collision.gameObject.tag=="potan"){
			// saveLayer skips any object whose layer equals the last one handled.
			if(saveLayer!=_collision.gameObject.layer){
				saveLayer=_collision.gameObject.layer;
				_collision.gameObject.GetComponent<MovingControl>().CanMove(reverse,(points[0].position.x),(points[1].position.x));
			}
		}else if(_collision.gameObject.layer==18){
			if(_collision.gameObject.tag!="merge"){
				if(saveLayer!=_collision.gameObject.layer){
					saveLayer=_collision.gameObject.layer;
					_collision.gameObject.transform.parent.GetComponent<MovingControl>().CanMove(reverse,(points[0].position.x),(points[1].position.x));
				}
			}
		}
	}
}
