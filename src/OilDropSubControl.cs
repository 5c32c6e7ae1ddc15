/*
 * A falling oil drop destroys itself once it passes below y -28. When it touches a "ground" or
 * "rail" trigger, it spawns a splash and then destroys itself.
 */
using UnityEngine;

public class OilDropSubControl : MonoBehaviour {

	public GameObject splash;
	private Transform myTransform;
	
	// Use this for initialization
	void Start () {
		myTransform=transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(myTransform.position.y<-28.0f)
			Destroy(this.gameObject);
	}
	
	void OnTriggerEnter(Collider _collider)
	{
		if(_collider.gameObject.tag=="ground")
		{
			GameObject tempObj=Instantiate(splash) as GameObject;
			// A ground splash uses a fixed height and depth. A rail splash is placed one unit
			// above the rail's pivot, at z 0.
			tempObj.transform.position=new Vector3(myTransform.position.x,-18.9f,-0.49f);
			Destroy(this.gameObject);
		}
		else if(_collider.gameObject.tag=="rail")
		{
			GameObject tempObj=Instantiate(splash) as GameObject;
			tempObj.transform.position=new Vector3(myTransform.position.x,_collider.gameObject.transform.position.y+1.0f,0.0f);
			Destroy(this.gameObject);
		}
	}
}
