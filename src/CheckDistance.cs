using UnityEngine;

public class CheckDistance : MonoBehaviour {
	
	 /// <summary>
	 /// Filled in the inspector; an empty array makes Update do nothing.
	 /// </summary>
	 public GameObject[] trans;
	
	// Use this for initialization
	void Start () {
	
		
	}
	// Update is called once per frame
	void Update () {
		for(int i=0; i<trans.Length; i++)
		{
		}
	}
}
