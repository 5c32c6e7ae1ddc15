/*
 * When this object's MobileMovieTexture reports that it has finished, calls CallLoading on
 * introControl's IntroControl.
 */
using UnityEngine;

[RequireComponent(typeof(MobileMovieTexture))]
public class TestMobileTexture : MonoBehaviour {
	
	MobileMovieTexture m_movieTexture;
		
	public GameObject introControl;
	
	private bool callOne=true;
	
	private float elapsedTime;
	
	void Awake () {
		m_movieTexture = GetComponent<MobileMovieTexture>();
		m_movieTexture.onFinished += OnFinished;
	}
	
	void OnFinished(MobileMovieTexture sender) {
		introControl.GetComponent<IntroControl>().CallLoading();
	}
}
