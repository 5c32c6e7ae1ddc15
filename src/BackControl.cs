/*
 * Sends the player back to the main menu when a left click lands on a collider named Back, then
 * destroys this object or its parent.
 */
using UnityEngine;

public class BackControl : MonoBehaviour {
	public bool	destroyParent;
	
	private MenuControl	_menu;
	
	private RaycastHit	myhit;
	private Ray			myray;
	
	private bool	checkOne = true;
	
	void Start () {
		_menu = GameObject.Find("_GameEngine").GetComponent<MenuControl>();
	}
	
	void Update () {
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(myray, out myhit, 10)) {
			if(Input.GetMouseButtonDown(0) && checkOne && !GameInfo.isPause) {
				if (myhit.collider.name == "Back") {
					// Latched off so the menu is built at most once, even before the deferred
					// Destroy takes effect.
					checkOne = false;
					_menu.GenerateMenu("main");
					if(destroyParent) {
						Destroy(this.transform.parent.gameObject);
					} else {
						Destroy(this.gameObject);
					}
				}
			}	
		}		
	}
}
