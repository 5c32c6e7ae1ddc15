/*
 * Pushes any "potan"-tagged body with a Rigidbody that enters this trigger once along _direction,
 * scaled by power, for each entry.
 */
using UnityEngine;

public class TubeControl : MonoBehaviour
{
	public Vector3 _direction;
    public float power = 10;

	void OnTriggerEnter(Collider _collider)
	{
		if(_collider.gameObject.tag == "potan" && _collider.rigidbody != null)
		{
			_collider.rigidbody.AddForce(_direction * power);
		}
	}
}
