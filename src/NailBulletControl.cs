/*
 * Moves a projectile along its local X axis at _speed units per second. A trigger hit on a
 * "potan"-tagged object pops that object and the projectile keeps flying; any other trigger
 * destroys the projectile.
 */
using UnityEngine;

public class NailBulletControl : MonoBehaviour {
	private Transform myTransform;
	public float _speed=1000.0f;
	// Use this for initialization
	void Awake () {
		myTransform=transform;
	}
	
	// Update is called once per frame
	void Update () {
		myTransform.Translate(_speed*Time.deltaTime,0.0f,0.0f,Space.Self);
	}
	
	void OnTriggerEnter(Collider _collider)
	{
		if(_collider.gameObject.tag=="potan")
		{
			_collider.gameObject.GetComponent<CannonBallFace>().PlayPopForDestroy();
		}
		else
		{
			Destroy(this.gameObject);
		}
	} 
}
