using UnityEngine;

/// <summary>
/// Raises the wall along local up each frame until its world Y reaches limit2; limit1 and speed
/// only matter while goUp is true, and a false goUp leaves the wall still.
/// </summary>
public class MovingWallControl : MonoBehaviour {
	private Transform myTransform;
	public float limit1=-40;	
	public float limit2=-8;
	public float speed=10.0f;
	public bool goUp=true;
	// Use this for initialization
	void Start () {
		myTransform=transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(goUp)
		{
			if(myTransform.position.y < limit2)
			myTransform.Translate(Vector3.up*Time.deltaTime*speed);	
		}
		else
		{
				
		}
	}
}
