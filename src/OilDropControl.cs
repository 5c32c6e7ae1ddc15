/*
 * Drops oil endlessly: it waits a random whole number of seconds from 3 to 8, since the integer
 * Range excludes 9, then spawns the oil prefab at this object's position.
 */
using UnityEngine;
using System.Collections;

public class OilDropControl : MonoBehaviour {

	// Use this for initialization
	public GameObject oil;
	void Start () {
		StartCoroutine(OilDropping());
	}
	
	IEnumerator OilDropping()
	{
		int delay=0;
		bool temp=true;
		while(temp)
		{
			delay=Random.Range(3,9);
			yield return new WaitForSeconds(delay);
			GameObject tempObj=Instantiate(oil) as GameObject;
			tempObj.transform.position=transform.position;
		}
		
	}
}
