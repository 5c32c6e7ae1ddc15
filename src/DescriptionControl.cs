/*
 * Shows a help card. Awake disables shooting, sets the help state and calls PauseOnOff(false). A
 * click whose ray within 5 units hits the collider named "Description" reverses this, ends help,
 * spawns tap and removes the card.
 */
using UnityEngine;

public class DescriptionControl : MonoBehaviour
{
	public GameObject tap;
	RaycastHit myhit = new RaycastHit();
	Ray myray = new Ray();
	private GameEngine _game;
	
	void Awake () 
	{
		GameInfo.canShoot = false;
		GameInfo.gameState = GameInfo.GameStates.help;
		_game = GameObject.Find("_GameEngine").GetComponent<GameEngine>();
		_game.PauseOnOff(false);
	}
	
	void Update () 
	{		
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// The raycast runs first, so myhit is only read after it has hit something.
		if(Physics.Raycast(myray, out myhit, 5) && Input.GetMouseButtonDown(0) && myhit.collider.name == "Description")
		{	
			GameInfo.canShoot = true;
			_game.PauseOnOff(true);
			_game.EndHelp();
			Instantiate(tap);
			Destroy(gameObject);			
		}
	}
}
