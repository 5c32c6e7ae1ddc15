/*
 * Launches whatever enters the trigger, then swings the arm and swings it back. canFire blocks a
 * second launch until the sequence ends. While the launch runs, physics collisions between the
 * launched object's layer and layer 25 are turned off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CatapultControl : MonoBehaviour
{
	public Vector3 _direction;
	public float wantAngel = 40f;
	public Transform point;
	private Transform myTransform;
	private bool canFire = true;
	
	void Awake () 
	{
		myTransform = transform;	
	}
	
	void OnTriggerEnter (Collider _collider) 
	{	
		// The tag is tested first, so a "potan" on layers 18–21 gets the weaker push of 90 on
		// itself rather than 1000 on its parent.
		if(_collider.gameObject.tag == "potan" && canFire)
		{
			canFire = false;
			Physics.IgnoreLayerCollision(_collider.gameObject.layer, 25, true);
			StartCoroutine(CatapultTiming(_collider.gameObject, _collider.gameObject.layer, false));
		}
		else if(canFire)
		{			
			if(_collider.gameObject.layer>=18 && _collider.gameObject.layer<=21 && _collider.gameObject.tag != "merge")
			{
				canFire = false;				
				Physics.IgnoreLayerCollision(_collider.gameObject.layer, 25, true);
				// For layers 18–21 the force goes to the collider's parent, so the parent must
				// exist and have a rigidbody.
				StartCoroutine(CatapultTiming(_collider.gameObject.transform.parent.gameObject, _collider.gameObject.layer, true));
			}			
		}
	}
		
	/// <summary>
	/// Waits one frame, pushes, waits two frames, rotates the arm by wantAngel about point, waits
	/// 0.5 s, rotates back by the same angle, then restores collisions with layer 25 and canFire.
	/// </summary>
	IEnumerator CatapultTiming(GameObject obj, int _layer, bool boo)
	{		
		yield return true;
		if(boo)
		{
			obj.rigidbody.AddForce(_direction*1000f, ForceMode.Acceleration);
		}
		else
		{
			obj.rigidbody.AddForce(_direction*90f, ForceMode.Acceleration);
		}
		yield return true;
		yield return true;
		myTransform.RotateAround(point.position, Vector3.forward, wantAngel);
		yield return new WaitForSeconds(0.5f);
		myTransform.RotateAround(point.position, Vector3.forward, -wantAngel);
		Physics.IgnoreLayerCollision(_layer, 25, false);
		canFire = true;		
	}
}
