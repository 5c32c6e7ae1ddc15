/*
 * A pause overlay turns taps, found by a 10-unit raycast, into named buttons: resume, restart,
 * return to the level menu, or toggle mute. Escape acts as the X button while GameInfo.isPause is
 * set. Start finds the engine components on "_GameEngine" and matches the mute icon to
 * GameInfo.mute. It also shows ads through an Android Java class when buyStar is 0; resuming hides
 * them again. Every exit path calls SetRestore before changing game state and then destroys the
 * overlay.
 */
using UnityEngine;

public class PauseMenuControl : MonoBehaviour
{
	private GameEngine _game;
	private MenuControl _menu;	
	private AudioControl _audio;
	private BGControl _bg;
	
	public GameObject _pauseBack;
	public GameObject mute;	
	public GameObject _pause;
	
	private Ray myray=new Ray();
	private RaycastHit myhit=new RaycastHit();
		
	private bool clickAudio=true;
	private bool checkOne=true;
	
	private AndroidJavaClass _admob;
	
	void Start()
	{
		GameObject _gmObj=GameObject.Find("_GameEngine");
		_game=_gmObj.GetComponent<GameEngine>();
		_menu=_gmObj.GetComponent<MenuControl>();
		_audio=_gmObj.GetComponent<AudioControl>();
		_bg=_gmObj.GetComponent<GameEngine>().bg.GetComponent<BGControl>();
			if(!GameInfo.mute)
				{
					mute.SetActive(false);
					clickAudio=true;
				}
				else
				{
					clickAudio=false;
				}
		
		_admob=new AndroidJavaClass("com.lanbeto.jellyballand.AdmobPluginActivity");
		if(GameInfo.buyStar==0)
		{
			_admob.CallStatic("ShowAds");
			GameInfo.showAd=true;
		}
	}
	
	void Update()
	{
		myray=Camera.main.ScreenPointToRay(Input.mousePosition);	
		
		// checkOne blocks further taps until a handler re-arms it. Exit paths never re-arm it
		// because they destroy the overlay.
		if(Physics.Raycast(myray,out myhit,10.0f)&&Input.GetMouseButtonDown(0)&&checkOne)	
		{			
			checkOne=false;
			TouchObject(myhit.collider.name);
		}
		else if(Input.GetKeyDown(KeyCode.Escape)&&GameInfo.isPause)//여기까지는 뒈경펼이
		{
			TouchObject("XBtn");
		}
	}
	
	void TouchObject(string str)
	{
		if(str=="Restart")
		{
			SetRestore();
			_game.CleanGame();
			_game.Ready();			
			_audio.CommonAudio(GameInfo.CommonAudios.menu);
			Destroy(gameObject);			
		}
		else if(str=="XBtn")
		{
			if(GameInfo.buyStar==0)
			{
				_admob.CallStatic("HideAds");	
				GameInfo.showAd=false;
			}
			SetRestore();
			_game.StateTiming();
			_audio.CommonAudio(GameInfo.CommonAudios.menu);
			GameInfo.gameState=GameInfo.GameStates.play;
			Destroy(gameObject);	
		}
		else if(str=="GoToLevel")
		{		
			SetRestore();
			GameInfo.gameState=GameInfo.GameStates.menu;
			_game.CleanGame();
			_menu.GenerateMenu("level");
			_audio.CommonAudio(GameInfo.CommonAudios.menu);
			Destroy(gameObject);
		}
		else if(str=="Sound")
		{
			// The "Mute" pref is stored inverted relative to GameInfo.mute: 0 when muted, 1 when
			// sound is on.
			if(clickAudio)
			{
			clickAudio=false;
			AudioListener.pause=true;
			mute.SetActive(true);
			GameInfo.mute=true;
			PlayerPrefs.SetInt("Mute",0);
			}
			else
			{
			clickAudio=true;	
			AudioListener.pause=false;
			mute.SetActive(false);							
			GameInfo.mute=false;
			PlayerPrefs.SetInt("Mute",1);	
			_audio.CommonAudio(GameInfo.CommonAudios.menu);
			_bg.PlayBGSound();
			}
			checkOne=true;
		}
		else//여기서 메뉴 바껍줄때 체크원 모은다.
		{
			checkOne=true;
		}
	}
	
	private void SetRestore()
	{
		// Always restores normal time. Background audio resumes only if the player has not muted
		// it.
		Time.timeScale=1.0f;
		GameInfo.isPause=false;
		if(!GameInfo.mute)
		{
			AudioListener.pause=false;
			_bg.PlayBGSound();
		}
		
	}
}
