/*
 * Moves right at 3 units/s while world x < -5. Once x reaches -5 it removes only this script, not
 * the object. In the finish state it stops movement after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ConveyorControl : MonoBehaviour
{
	private Transform myTransform;
	bool canMove = true;
	
	void Start () 
	{
		myTransform = transform;	
	}
	
	void Update () 
	{
		if(canMove)
		{
			if(myTransform.position.x < -5f)
			{
				myTransform.Translate(Vector3.right*Time.deltaTime*3f);
			}
			else
			{
				Destroy(this);
			}
		}
		
		if(GameInfo.gameState == GameInfo.GameStates.finish)
		{
			// A new MakeStop coroutine starts on every frame the state stays finish.
			StartCoroutine(MakeStop());
		}
	}
	
	IEnumerator MakeStop()
	{
		yield return new WaitForSeconds(1f);
		canMove = false;		
	}
}
