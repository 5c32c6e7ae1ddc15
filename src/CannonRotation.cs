/*
 * Aims a cannon: on a left click outside two screen corners it turns the cannon toward the
 * pointer, measured from a pivot point in screen pixels. ReadyNozzle sets myTransform, which the
 * click handler uses, so BeforeReady must run before clicks can aim.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CannonRotation : MonoBehaviour
{
	private Transform myTransform;
	private Vector3 _angles;
	/// <summary>
	/// Pivot in screen pixels used by the default case; Start replaces it for widths of 1024, 960
	/// and 480.
	/// </summary>
	private float baseX = 68f;
	private float baseY = 108f;
	
	void Start()
	{
		switch(Screen.width)
		{
			case 1024 :
				baseX = 74f;
				baseY = 130f;
				break;
			case 960 :
				baseX = 81f;
				baseY = 82f;
				break;
			case 480 :
				baseX = 34f;
				baseY = 54f;
				break;
		}	
	}
	
	public void BeforeReady()
	{
		StartCoroutine(ReadyNozzle());
	}
	
	/// <summary>
	/// Tilts z down by 4 degrees per frame: -4, -8, … -48 and finally -52, which is not above -50,
	/// so it stops after 13 frames.
	/// </summary>
	IEnumerator ReadyNozzle()
	{
		myTransform = transform;
		_angles = myTransform.localEulerAngles;
		bool temp = true;
		float zValue = 0f;
		while(temp)
		{
			if(zValue>-50f)
			{
				zValue -= 4f;
				myTransform.localEulerAngles = new Vector3(_angles.x, _angles.y, zValue);
				yield return true;
			}
			else
			{
				temp = false;
			}
		}
	}
	void Update()
	{
		float mouseX = Input.mousePosition.x;
		float mouseY = Input.mousePosition.y;
		
		float xValue = mouseX/Screen.width;
		float yValue = mouseY/Screen.height;
		
		// Clicks in the bottom-left corner (12% × 26% of the screen) or the top-left strip (5% ×
		// 8%) never aim the cannon.
		if(xValue>0 && xValue<0.12 && yValue>0 && yValue<0.26 || xValue>0 && xValue<0.05f && yValue>0.92f && yValue<1f)
		{
		}
		else if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			// Example: a click 100 px right of and 100 px above the pivot gives atan2 = 45°, then
			// 20° after the offset; 100 px right and 100 px below gives -70°, which the check
			// below ignores.
			float vPI = Mathf.Atan2((mouseY-baseY), (mouseX-baseX)) * 180 / Mathf.PI;
			vPI -= 25f;
			if(vPI>=-45f)
			{
				myTransform.localEulerAngles = new Vector3(0, 180f, vPI);
			}
		}
	}
}
