/*
 * Runs a one-time bounce on parts[3]. The first StartJellyEffect call starts a coroutine that
 * moves it 0.1 units per frame, and later calls do nothing because _start stays false.
 */
using UnityEngine;
using System.Collections;

public class JellyEffect : MonoBehaviour	{

	public GameObject[] parts;
	bool _start = true;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void StartJellyEffect(GameObject obj)	{
		if(_start)	{
			_start = false;
			StartCoroutine(StartJelly(obj));
		}
	}
	
	IEnumerator StartJelly(GameObject obj)	{
		Debug.Log("dfdf");
		// The loops give 11 frames up, 14 down, 10 up and 8 down. That is 1.1 − 1.4 + 1.0 − 0.8,
		// which leaves parts[3] 0.1 units below where it began.
		for(int i = 0; i <= 20; i += 2)	{
			parts[3].transform.Translate(Vector3.up * 0.1f);
			yield return true;
		}
		for(int i = 0; i <= 26; i += 2)	{
			parts[3].transform.Translate(Vector3.down * 0.1f);
			yield return true;
		}
		for(int i = 0; i <= 18; i += 2)	{
			parts[3].transform.Translate(Vector3.up * 0.1f);
			yield return true;
		}
		for(int i = 0; i <= 14; i += 2)	{
			parts[3].transform.Translate(Vector3.down * 0.1f);
			yield return true;
		}
	}
	
}
