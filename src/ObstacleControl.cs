/*
 * At Start, places two obstacles at x -54 and x -98. For each spot it picks prefab slot 1 or slot
 * 3 with equal odds, independently of the other spot, and gives each prefab its own fixed height.
 */
using UnityEngine;

public class ObstacleControl : MonoBehaviour {

	// Use this for initialization
	public GameObject[] obstacles;
	float cementYPos=16.15823f;
	float boxYPos=18.92904f;
	void Start () {
		// The integer overload of Random.Range excludes its upper bound, so this yields only 0 or
		// 1, and obstacles needs at least four entries.
		int temp=Random.Range(0,2);
		if(temp==0)
		{
			GameObject tempObj=Instantiate(obstacles[1]) as GameObject;//cement동자
			tempObj.transform.localPosition=new Vector3(-54.0f,cementYPos,0.0f);
		}
		else
		{
			GameObject tempObj=Instantiate(obstacles[3]) as GameObject;//너세
			tempObj.transform.localPosition=new Vector3(-54.0f,boxYPos,0.0f);
		}
				
		temp=Random.Range(0,2);
		if(temp==0)
		{
			GameObject tempObj=Instantiate(obstacles[1]) as GameObject;//cement동자
			tempObj.transform.localPosition=new Vector3(-98.0f,cementYPos,0.0f);
		}
		else
		{
			GameObject tempObj=Instantiate(obstacles[3]) as GameObject;//너세
			tempObj.transform.localPosition=new Vector3(-98.0f,boxYPos,0.0f);
		}
	}
}
