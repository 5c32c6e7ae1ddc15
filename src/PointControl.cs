/*
 * Animates a pointing hand, paused while GameInfo.isPause is set, and destroys itself once the
 * game state is complete. The hand's local x position is compared with limitX1 and limitX2 to
 * switch between two per-frame steps.
 */
using UnityEngine;

public class PointControl : MonoBehaviour 
{
	public GameObject hand;
	public GameObject point;
	
	private Transform handTrans;
	private PackedSprite pointPS;
	
	private bool turnDir=true;
	private bool callOne=true;
	
	public float limitX1=28.0f;
	public float limitX2=30.0f;
	void Start () 
	{
		handTrans=hand.transform;
		pointPS=point.GetComponent<PackedSprite>();
	}
	
	void Update () 
	{
		if(GameInfo.gameState==GameInfo.GameStates.complete)//범용
		{
			Destroy(gameObject);
		}
		else if(!GameInfo.isPause)
		{
			// callOne lets the limitX2 switch fire once per swing until limitX1 re-arms it. The
			// steps are in the hand's own axes and are added per frame, not scaled by frame time.
			if(handTrans.localPosition.x>=limitX2&&callOne)//한번만 오게
			{
				callOne=false;
				turnDir=true;			
			}
			else if(handTrans.localPosition.x<=limitX1)
			{
				turnDir=false;				
				callOne=true;
			}
			
			if(turnDir)
			{				
				handTrans.Translate(new Vector3(0.1f,-0.1f,0.0f));
			}
			else
			{				
				handTrans.Translate(new Vector3(-0.16f,0.16f,0.0f));
			}
		}
	}
}
