using UnityEngine;

/// <summary>
/// Test helper: each release of A raises this object's target Y by 5 and holds it there.
/// </summary>
public class PulleyMoveControl : MonoBehaviour {
	// Use this for initialization
	private bool move;
	private Vector3 pos;
	void Start () {
		pos=transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.A))
		{
			move=true;
			pos+=Vector3.up*5.0f;	
		}
		
		if(move)
		transform.position=new Vector3(transform.position.x,pos.y,0.0f);
	}
}
