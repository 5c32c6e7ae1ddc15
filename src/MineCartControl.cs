/*
 * Loops a cart along its track and can carry a jello object with it. Start picks a start position
 * from the direction flags and the screen type. When autoMove is set, Update moves the cart up
 * until world y reaches 36, or along its local left until world x reaches 51, then snaps it back
 * to the start. A jello within 8 units at that moment is moved back too, so it rides the loop with
 * the cart.
 */
using UnityEngine;

public class MineCartControl : MonoBehaviour {
	public bool autoMove;
	public bool vertical;
	public bool horizon = true;
	public GameObject jello;
	
	private Transform myTransform;
	private Vector3 startPosition;
	
	void  Start (){
		/// Ignore Collide ////
		// Layers 8 to 21 ignore the cart's layer 27, so balls and jellies pass through the cart's
		// colliders.
		for(int i=8; i<=21; i++){
			Physics.IgnoreLayerCollision(i, 27, true);
		}
		
		myTransform = transform;
		// horizon wins over vertical; vertical is read only when horizon is false.
		if(horizon){
			if(GameInfo.screenType == GameInfo.ScreenType.size_480x320 || GameInfo.screenType == GameInfo.ScreenType.size_960x640){
				// Horizontal carts keep their own local y and z. x is -48.81604 for 480x320,
				// 960x640 and 800x480 and -52.74445 otherwise, and the final fallback also fixes y
				// and z.
				startPosition = new Vector3(-48.81604f, myTransform.localPosition.y, myTransform.localPosition.z);
			}else if(GameInfo.screenType == GameInfo.ScreenType.size_800x480){
				startPosition = new Vector3(-48.81604f, myTransform.localPosition.y, myTransform.localPosition.z);
			}else if(GameInfo.screenType == GameInfo.ScreenType.size_854x480){
				startPosition = new Vector3(-52.74445f, myTransform.localPosition.y, myTransform.localPosition.z);
			}else if(GameInfo.screenType == GameInfo.ScreenType.size_1280x720){
				startPosition = new Vector3(-52.74445f, myTransform.localPosition.y, myTransform.localPosition.z);
			}else if(GameInfo.screenType == GameInfo.ScreenType.size_960x540){
				startPosition = new Vector3(-52.74445f, myTransform.localPosition.y, myTransform.localPosition.z);
			}else if(GameInfo.screenType == GameInfo.ScreenType.size_1024x600){
				startPosition = new Vector3(-52.74445f, myTransform.localPosition.y, myTransform.localPosition.z);
			}else{
				startPosition = new Vector3(-52.74445f, 11.93669f, 0.06002051f);
			}
		}else{
			if(vertical){
				// The vertical start keeps the cart's world x, sets y to -28.5 and takes z from
				// the local position; Update later assigns this vector to the world position.
				startPosition = new Vector3(myTransform.position.x, -28.5f, myTransform.localPosition.z);
			}else{
				// With both horizon and vertical off, the start points are fully fixed, split into
				// the same -48.81604 and -52.74445 groups.
				if(GameInfo.screenType == GameInfo.ScreenType.size_480x320 || GameInfo.screenType == GameInfo.ScreenType.size_960x640){
					startPosition = new Vector3(-48.81604f, 12.53139f, 0.06002051f);
				}else if(GameInfo.screenType == GameInfo.ScreenType.size_800x480){
					startPosition = new Vector3(-48.81604f, 12.53139f, 0.06002051f);
				}else if(GameInfo.screenType == GameInfo.ScreenType.size_854x480){
					startPosition = new Vector3(-52.74445f, 11.93669f, 0.06002051f);
				}else if(GameInfo.screenType == GameInfo.ScreenType.size_1280x720){
					startPosition = new Vector3(-52.74445f, 11.93669f, 0.06002051f);
				}else if(GameInfo.screenType == GameInfo.ScreenType.size_960x540){
					startPosition = new Vector3(-52.74445f, 11.93669f, 0.06002051f);
				}else if(GameInfo.screenType == GameInfo.ScreenType.size_1024x600){
					startPosition = new Vector3(-52.74445f, 11.93669f, 0.06002051f);
				}else{
					startPosition = new Vector3(-52.74445f, 11.93669f, 0.06002051f);
				}
			}
		}
	}
	
	void  Update (){
		if(autoMove){
			if(vertical){
				// At 5 units per second, and with local up matching world up, a cart starting at y
				// -28.5 reaches 36 after 64.5 / 5 = 12.9 s.
				if(myTransform.position.y < 36){
					myTransform.Translate(Vector3.up * Time.deltaTime * 5.0f, Space.Self);
				}else{
					if(jello != null){
						// The jello is moved only if it is within 8 units when the cart wraps, so
						// a jello that has dropped away stays where it is.
						if(Vector3.Distance(myTransform.position, jello.transform.position) < 8.0f){
							jello.transform.position = startPosition;
						}
					}
					// The cart is reset after the jello, so the distance check uses the cart's
					// end-of-track position.
					myTransform.position = startPosition;
				}
			}else{
				if(myTransform.position.x < 51.0f){
					myTransform.Translate(Vector3.left * Time.deltaTime * 5.0f, Space.Self);
				}else{
					if(jello != null){
						if(Vector3.Distance(myTransform.position, jello.transform.position) < 8.0f){
							// The jello is placed 1 unit right of and 0.1 above the start. The z
							// offset cancels the 0.06002051 of the fixed start points, giving z 0
							// there.
							jello.transform.position = startPosition + new Vector3(1.0f, 0.1f, -0.06002051f);
						}
					}
					myTransform.position = startPosition;
				}
			}
		}
	}
}
