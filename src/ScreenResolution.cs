/*
 * Classifies the screen in Awake, first by width-to-height ratio and then by exact width, and
 * stores the match in GameInfo.screenType. A size matching no case leaves screenType unchanged.
 */
using UnityEngine;

public class ScreenResolution : MonoBehaviour {

	private float _width;
	private float _height;
	public GameObject moviePan;

	void Awake(){
		_width = Screen.width;
		_height = Screen.height;
		float _resolution = _width / _height;
		
		// This is an exact float comparison, so it holds only when the division gives exactly 1.5,
		// as 480/320 and 960/640 do.
		if(_resolution == 1.5f){		//1.5
			
			if(_width == 480)		//480x320
				GameInfo.screenType = GameInfo.ScreenType.size_480x320;
			else if(_width == 960)	//960x640
				GameInfo.screenType = GameInfo.ScreenType.size_960x640;
			
		}else if(_resolution > 1.66f && _resolution < 1.67f){	//1.66
			
			if(_width == 800)		//800x480
				GameInfo.screenType = GameInfo.ScreenType.size_800x480;
			else if(_width == 1280)	//1280x768 is 1.67 too
				GameInfo.screenType = GameInfo.ScreenType.size_1280x768;
			
		}else if(_resolution > 1.76f && _resolution < 1.82f){	//1.78
			
			if(_width == 854)		//854x480
				GameInfo.screenType = GameInfo.ScreenType.size_854x480;
			else if(_width == 1280)	//1280x720
				GameInfo.screenType = GameInfo.ScreenType.size_1280x720;
			else if(_width == 960)	//960x540
				GameInfo.screenType = GameInfo.ScreenType.size_960x540;
				
		}else if(_resolution > 1.69f && _resolution < 1.73f){	//1.71
			
			// This band is tested only after the 1.78 band, and a 1280 width here is filed under
			// the same size_1280x768 type as in the 1.66 band.
			if(_width == 1024)		//1024x600
				GameInfo.screenType = GameInfo.ScreenType.size_1024x600;
			else if(_width == 1280)	//1280x768
				GameInfo.screenType = GameInfo.ScreenType.size_1280x768;
			
		}
		
	}

}
