/*
 * During play, the first object on layers 18–21 to enter clears GameInfo.deadCheck so this fires
 * once. It then calls Embrassing on JellyControl and fails the level.
 */
using UnityEngine;


public class DeadZoneControl : MonoBehaviour
{
	private GameEngine _game;

	void Start () 
	{
		_game = GameObject.Find("_GameEngine").GetComponent<GameEngine>();
	}
		
	void OnTriggerEnter(Collider _collider)
	{
		if(_collider.gameObject.layer>=18 && _collider.gameObject.layer<=21 && GameInfo.deadCheck && GameInfo.gameState == GameInfo.GameStates.play)
		{
			GameInfo.deadCheck = false;
			GameObject.Find("JellyControl").GetComponent<JellyControl>().Embrassing();
			_game.LevelFailed(0);			
		}		
	}
}
