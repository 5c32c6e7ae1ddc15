using UnityEngine;

// Simulates an ideal (massless) pulley. Put this component on the pivot between the two ropes.
public class PulleyBehaviour : MonoBehaviour
{
	/// <summary>
	/// Keeps |pivotA−A| + |pivotB−B| no longer than the starting total; any excess is taken back
	/// along each rope in inverse ratio to mass.
	/// </summary>
	public Rigidbody bodyA;
	public Rigidbody bodyB;
	public GameObject pivotA;
	public GameObject pivotB;
	
	private float totalLength;//선언: 누적으로 적용↑
	
	void Start ()
	{
		Vector3 bodyAPos = bodyA.position;
		Vector3 bodyBPos = bodyB.position;
	
		float lengthA = (pivotA.transform.position - bodyAPos).magnitude;
		float lengthB = (pivotB.transform.position - bodyBPos).magnitude;
		
		totalLength = lengthA+lengthB;
	}
	
	// clamp the distance between the bodies to the specified total length
	void Update ()
	{
		float lengthA = (pivotA.transform.position - bodyA.position).magnitude;
		float lengthB = (pivotB.transform.position - bodyB.position).magnitude;
		
		if (lengthA + lengthB > totalLength) 
		{
			Vector3 directionA = bodyA.position - pivotA.transform.position;
			Vector3 directionB = bodyB.position - pivotB.transform.position;
			directionA.Normalize();
			directionB.Normalize();
			
			float lengthToRemove = -(totalLength-lengthA-lengthB);
			// Example: an excess of 2 with masses A=1 and B=3 moves A by 1.5 and B by 0.5.
			float fractionA = lengthToRemove * (bodyB.mass/(bodyA.mass+bodyB.mass)); // 더무거운 쪽의 쪽이 적게 움직인다.
			float fractionB = lengthToRemove - fractionA;
			bodyA.position = bodyA.position - (fractionA * directionA); // 더가벼운 쪽의 쪽이 점만을가지고 더많이 움직인다
			bodyB.position = bodyB.position - (fractionB * directionB);
					
		}
	}
}
