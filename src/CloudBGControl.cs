/*
 * Component with empty Start and Update. Attaching it changes nothing at run time.
 */
using UnityEngine;

public class CloudBGControl : MonoBehaviour
{
	void Start () 
	{
			
	}
	
	void Update () 
	{
				
	}
}
