/*
 * Lets a hint overlay be closed: while the game is not paused, a click whose ray hits a collider
 * named CheckPoint within 10 units destroys the overlay's parent object.
 */
using UnityEngine;

public class TapIgnore : MonoBehaviour {
	private RaycastHit myhit = new RaycastHit();
	private Ray myray = new Ray();
	
	private float touchX, touchY;
	private int _width, _height;
	
	private bool checkOne = true;
	public int gubun = 1;
	//0 : tap
	//1 : notice
	
	// Use this for initialization
	void Start () {
		_width = Screen.width;
		_height = Screen.height;
		
		// Layers 8 to 17 stop colliding with layer 30.
		for(int i=8 ; i<=17 ; i++){
			Physics.IgnoreLayerCollision(i, 30, true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(myray, out myhit, 10)){
			if(Input.GetMouseButtonDown(0) && !GameInfo.isPause){
				if(myhit.collider.name == "CheckPoint"){
					Destroy(transform.parent.gameObject);
						
				}
			}
		}
	}//Update
}
