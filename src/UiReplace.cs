/*
 * Pins this renderer's object to a chosen screen corner once, in Start. The corner's pixel, with y
 * = 0 at the bottom, is turned into a ray from uiCamera, and the point depth units along that ray
 * is taken. That point is then moved inward by half the renderer's bounds on each axis and shifted
 * by xOffset and yOffset.
 */
using UnityEngine;



public class UiReplace : MonoBehaviour
{
	public enum UI_POSITION{ LEFT_TOP, RIGHT_TOP, LEFT_BOTTOM, RIGHT_BOTTOM }



	public UI_POSITION	anchor;







	public Camera	uiCamera;



	public float 	xOffset;
	public float 	yOffset;



	public float 	depth
	= 10.0f;









	// ▼초기화


	void Start()
	{
		float px = 0.0f;
		float py = 0.0f;
		float xx = 0.0f;
		float yy = 0.0f;
		
		if (anchor == UI_POSITION.LEFT_TOP)
		{
			px 	= 0;
			py 	= Screen.height;
			
			xx 	= 0.5f * renderer.bounds.size.x;
			yy 	= -0.5f * renderer.bounds.size.y;
		}
		else if (anchor == UI_POSITION.RIGHT_TOP)
		{
			px 	= Screen.width;
			py 	= Screen.height;
			
			xx 	= -0.5f * renderer.bounds.size.x;
			yy 	= -0.5f * renderer.bounds.size.y;
		}
		else if (anchor == UI_POSITION.LEFT_BOTTOM)
		{
			px 	= 0;
			py 	= 0;
			
			xx 	= 0.5f * renderer.bounds.size.x;
			yy 	= 0.5f * renderer.bounds.size.y;
		}
		else if (anchor == UI_POSITION.RIGHT_BOTTOM)
		{
			px 	= Screen.width;
			py 	= 0;
			
			xx 	= -0.5f * renderer.bounds.size.x;
			yy 	= 0.5f * renderer.bounds.size.y;
		}
		
		
		
		
		
		
		Ray pyRay = uiCamera.ScreenPointToRay( new Vector3(px, py, 0) );
		
		Vector3 pos = pyRay.GetPoint(depth);
		pos.x += xx + xOffset;
		pos.y += yy + yOffset;
		
		transform.position = pos;
	}
}
