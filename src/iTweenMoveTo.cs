/*
 * Places the object at a begin point in Awake. After delay seconds it moves linearly to the end
 * point over duration seconds with iTween, keeping its z.
 */
using UnityEngine;
using System.Collections;

public class ITweenMoveTo : MonoBehaviour {
	
	public enum AxisType{
		x,y,both
	}
	public AxisType axisType = AxisType.y;
	
	public float begin_x;
	public float end_x;
	
	public float begin_y;
	public float end_y;
	
	public float delay = 1f;
	
	public float duration = 1f;
	
	private Transform _tf;

	void Awake (){
		_tf = gameObject.transform;
		// The axis not chosen is pinned to the current position, so with y only begin_y and end_y
		// take effect.
		switch(axisType){
		case AxisType.x:
			begin_y = end_y =_tf.position.y;
			break;
		case AxisType.y:
			begin_x = end_x =_tf.position.x;
			break;
		case AxisType.both:
			break;
		}
		// set Position
		_tf.position = new Vector3(begin_x, begin_y, _tf.position.z);
	}
	
	// Use this for initialization
	void Start () {
		
		StartCoroutine(PlayITween());
	}
	
	private IEnumerator PlayITween(){

		
		
		yield return new WaitForSeconds(delay);
		
		// play
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(end_x, end_y, _tf.position.z), "time", duration, "easetype", iTween.EaseType.linear));
	}
	
	
}
