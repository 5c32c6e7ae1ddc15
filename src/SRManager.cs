/*
 * Stretches this object only when the screen is 1024 pixels wide, multiplying position and scale
 * by 1.067 in x and 1.2 in y and leaving z unchanged. With notApplyChild, a childless object also
 * gets a uniform 1.1 on top of that. An object with children has them detached, is stretched, then
 * takes them back each scaled by 1.1.
 */
using UnityEngine;

public class SRManager : MonoBehaviour {

	public bool _position = true;
	public bool _scale = true;
	public bool notApplyChild = false;
	
	Transform[] children;
	
	Transform myTransform;
	
	// Use this for initialization
	void Start () {
		
		myTransform = transform;
		
		if(Screen.width == 1024){
			if(_position){
				Vector3 temp = myTransform.position;
				float _x = temp.x * 1.067f;
				float _y = temp.y * 1.2f;
				myTransform.position = new Vector3(_x, _y, temp.z);
			}
			// With notApplyChild and children present, this is skipped and the parent is stretched
			// in the child branch instead, even when _scale is false.
			if(_scale && (!notApplyChild || myTransform.childCount == 0)){
				Vector3 temp = myTransform.localScale;
				float _x = temp.x * 1.067f;
				float _y = temp.y * 1.2f;
				myTransform.localScale = new Vector3(_x, _y, temp.z);
			}
			if(notApplyChild){
				if(myTransform.childCount == 0){
					Vector3 temp = myTransform.localScale;
					float _x = temp.x * 1.1f;
					float _y = temp.y * 1.1f;
					myTransform.localScale = new Vector3(_x, _y, temp.z);
				}else{
					children = new Transform[myTransform.childCount];
					int i = 0;
					foreach (Transform tr in myTransform) {
						children[i++] = tr;
					}
					// Detaching first keeps the parent's stretch from reaching the children.
					// Assigning parent afterward keeps each child's world scale, so it ends at its
					// detached size times 1.1.
					myTransform.DetachChildren();
					Vector3 temp = myTransform.localScale;
					float _x = temp.x * 1.067f;
					float _y = temp.y * 1.2f;
					myTransform.localScale = new Vector3(_x, _y, temp.z);
					foreach (Transform child in children) {
						child.localScale *= 1.1f;					
						child.parent = myTransform;
					}	
				}
				
			}
			
		}
		
	}
}
