/*
 * Spawns createCnt copies of _water as children, one every 0.1 s, cycling through three slots.
 */
using UnityEngine;
using System.Collections;

public class ParticleTest : MonoBehaviour {
	
	public GameObject _water;
	
	public int createCnt=100;
	
	private int cnt=0;
	
	private Transform myTransform;
	
	/// <summary>
	/// Three spawn slots 0.1 apart along x, around this object's own origin.
	/// </summary>
	private Vector3[] pos = new Vector3[3];	
	
	void Start () {
		myTransform = transform;
		pos[0] = new Vector3(-0.1f,0,0);
		pos[1] = Vector3.zero;
		pos[2] = new Vector3(0.1f,0,0);
		
		StartCoroutine(CreateWater());
	}
	
	IEnumerator CreateWater(){
		bool temp = true;
		while(temp)
		{
			GameObject obj = Instantiate(_water) as GameObject;
			obj.transform.parent=myTransform;
			// cnt%3 runs 0, 1, 2, so the fourth copy (cnt 3) goes back to the -0.1 slot.
			obj.transform.localPosition = pos[(cnt%3)];
			
			yield return new WaitForSeconds(0.1f);
			
			cnt++;
			
			// One copy spawns even if createCnt is 0 or less, because this check runs after the
			// first spawn.
			if(cnt >= createCnt)
			{
				temp=false;
			}
		}
	}
}
