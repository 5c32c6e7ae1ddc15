/*
 * Attaches the first "jelly" that enters the trigger. It plays sound 5, snaps the jelly to this
 * position with z = 0, and hinges it to this rigidbody.
 */
using UnityEngine;

public class ChainTransfer : MonoBehaviour
{
	private AudioControl _audio;
	private bool checkOne = true;
	
	void Start () 
	{
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
	}
	
	void OnTriggerEnter(Collider _collider)
	{
		if(_collider.gameObject.tag == "jelly" && checkOne)
		{
			checkOne = false;
			Vector3 pos = transform.position;
			_audio.PlayJelly(5);
			_collider.gameObject.transform.position = new Vector3(pos.x, pos.y, 0f);
			_collider.gameObject.hingeJoint.connectedBody = rigidbody;
		}
	}
}
