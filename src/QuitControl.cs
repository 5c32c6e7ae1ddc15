/*
 * A quit confirmation dialog. Tapping "QuitCheck1" calls Application.Quit once, guarded by
 * checkOne. Tapping "QuitCheck2", or pressing Escape in a frame with no tap hit, cancels.
 * Cancelling plays the menu sound, unpauses audio and time, and reports QuitHandler(false) to the
 * parent's MainMenuControl.
 */
using UnityEngine;

public class QuitControl : MonoBehaviour
{
	private MainMenuControl mmc;
	private AudioControl _audio;
	public GameObject check1;
	public GameObject check2;
	
	private RaycastHit myhit=new RaycastHit();
	private Ray myray=new Ray();
	
	private bool checkOne=true;
	void Start ()
	{
		// Needs an object named "_GameEngine" with an AudioControl, and a parent that carries a
		// MainMenuControl.
		GameObject _gmObj=GameObject.Find("_GameEngine");
		_audio=_gmObj.GetComponent<AudioControl>();
		mmc=transform.parent.GetComponent<MainMenuControl>();
	}
	
	void Update()
	{
		myray=Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(myray,out myhit,5.0f)&&Input.GetMouseButtonDown(0))	
		{
			if(myhit.collider.name=="QuitCheck1"&&checkOne)
			{
				checkOne=false;
				Application.Quit();
			}
			else if(myhit.collider.name=="QuitCheck2")
			{
				ClickNo();
			}
		}
		else if(Input.GetKeyDown(KeyCode.Escape))
		{
			ClickNo();
		}
	}
	
	private void ClickNo()
	{
		_audio.CommonAudio(GameInfo.CommonAudios.menu);
		AudioListener.pause=false;
		Time.timeScale=1.0f;
		mmc.QuitHandler(false);		
	}
}
