/*
 * Spins both wheels about z in proportion to how far the cart moved in x since the last frame.
 * Example: moving 0.1 left at dt 0.02 gives 0.1·100·0.02·10 = 2 degrees.
 */
using UnityEngine;

public class CartControl : MonoBehaviour
{
	public Transform leftWheel;
	public Transform rightWheel;	
	private Transform myTransform;
	private float previousX;
	public float wheelSpeed = 100f;
	private float rotation;
	private Vector3 axis = Vector3.zero;
	
	void Start () 
	{
		myTransform = transform;	
		previousX = myTransform.position.x;
	}
	
	void Update () 
	{
		rotation = (previousX - myTransform.position.x) * wheelSpeed;	
		rotation = rotation * Time.deltaTime * 10;	
		
		axis = new Vector3(0, 0, rotation);
		
		leftWheel.Rotate(axis);
		rightWheel.Rotate(axis);
		
		previousX = myTransform.position.x;	
	}
}
