/*
 * Spawns a copy of the bullet prefab at firePosition as soon as Start runs, then again every
 * _interval seconds, in a loop with no exit condition.
 */
using UnityEngine;
using System.Collections;

public class NailFireControl : MonoBehaviour {
	public GameObject bullet;
	public Transform firePosition;
	GameObject instantiatedBullet;
	public float _interval=1.0f;
	void Start () {
		StartCoroutine(FireNail());
	}
	
	IEnumerator FireNail()
	{
		bool temp=true;
		while(temp)
		{
			instantiatedBullet=Instantiate(bullet) as GameObject;
			instantiatedBullet.transform.position=firePosition.position;
			
			yield return new WaitForSeconds(_interval);
		}
	}
}
