/*
 * Start gives each child the physic material mat. With test on, gubun 0 uses each child's box
 * collider, shrunk to 0.1 per side, and any other gubun uses its sphere collider. With test off,
 * the box collider is used and each spring joint is zeroed. Also with test off, releasing Z hides
 * the odd-indexed children and sets scale 1, and releasing X sets scale 2 and shows them again.
 */
using UnityEngine;

public class JellyBlock : MonoBehaviour {
	
	public int gubun;
	public PhysicMaterial mat;
	public GameObject center;
	public Transform[] childTransform;
	public bool test = true;
	
	// Use this for initialization
	void Start () {
		
		if(test == false)
		{
			for(int i=0; i<childTransform.Length; i++)
			{
				// Each child must have a BoxCollider and a SpringJoint here, or GetComponent
				// returns null.
				childTransform[i].GetComponent<BoxCollider>().size = Vector3.one*.1f;
				childTransform[i].GetComponent<BoxCollider>().material = mat;
				childTransform[i].GetComponent<SpringJoint>().spring = 0;
				childTransform[i].GetComponent<SpringJoint>().damper = 0;
				childTransform[i].GetComponent<SpringJoint>().maxDistance = 0;
				childTransform[i].GetComponent<SpringJoint>().minDistance = 0;
				
				if(i<childTransform.Length-1)
				{
				}
				
				if(i%2==0)
				{
					continue;
				}
			}
		}else{
			for(int i=0; i<childTransform.Length; i++)
			{
				if(gubun==0){
					childTransform[i].GetComponent<BoxCollider>().size = Vector3.one*.1f;
					childTransform[i].GetComponent<BoxCollider>().material = mat;
				}else{
					childTransform[i].GetComponent<SphereCollider>().material = mat;
				}
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
			if(Input.GetKeyUp(KeyCode.Z)&&test==false)
			{
				for(int i=0; i<childTransform.Length; i++)
				{
					// Even indices are skipped, so only children 1, 3, 5 and so on are toggled.
					if(i%2==0)
					{
						continue;
					}
					childTransform[i].gameObject.active = false;
				}
				transform.localScale = Vector3.one;
			}
			if(Input.GetKeyUp(KeyCode.X)&&test==false)
			{
				transform.localScale = Vector3.one*2;
				for(int i=0; i<childTransform.Length; i++)
				{
					if(i%2==0)
					{
						continue;
					}
					childTransform[i].gameObject.active = true;
				}
			}

	}
}
