using UnityEngine;

public class SpriteAniControl : MonoBehaviour {

	private PackedSprite ps;
	private bool _play = true;
	private bool _stop = true;
	
	// Use this for initialization
	void Start () {
		ps = GetComponent<PackedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// The flags make each state change act once: play restarts animation 0 once and pause
		// pauses once, until the other state is seen.
		if(GameInfo.gameState == GameInfo.GameStates.play && _play){
			_play = false;
			_stop = true;
			ps.PlayAnim(0);
		}else if(GameInfo.gameState == GameInfo.GameStates.pause && _stop){
			_stop = false;
			_play = true;
			ps.PauseAnim();
		}
	}
}
