/*
 * Records the screen type and sets orthographic size 25 for 960- or 480-pixel-wide screens; other
 * widths are left unchanged here.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	void Awake () {
		switch(Screen.width) {
		case 960:
			GameInfo.screenType = GameInfo.ScreenType.size_960x640;
			Camera.main.orthographicSize = 25;
			break;
		case 480:
			GameInfo.screenType = GameInfo.ScreenType.size_480x320;
			Camera.main.orthographicSize = 25;
			break;
		}
	}
	

}
