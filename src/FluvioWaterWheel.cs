using UnityEngine;


//! This script is an exemplary implementation to allaw communication between different WaterWheels providing audio.
[AddComponentMenu("Fluvio Example Project/Water Wheel")]
public class FluvioWaterWheel : MonoBehaviour 
{
	public AudioClip receiverClip;				//!< AudioClip that will be played on interaction with another WaterWheel.
	
	public float volume 		= 1.0f; 		//!< volume of the AudioClip. needs to be set, since the WaterWheel creates an AudioSource on its own.
	public float pitch 			= 1.0f;			//!< pitch of the AudioClip. needs to be set, since the WaterWheel creates an AudioSource on its own.
	public float minDistance 	= 5.0f;			//!< minDistance of the AudioClip. needs to be set, since the WaterWheel creates an AudioSource on its own.
	public float maxDistance 	= 500.0f;		//!< maxDistance of the AudioClip. needs to be set, since the WaterWheel creates an AudioSource on its own.

	void OnTriggerEnter(Collider other) 
	{
		// The cast to bool uses Unity's object check, so a missing or destroyed clip or component
		// skips the sound. When two wheels meet, each plays its own clip.
		if( (bool)receiverClip && (bool)other.GetComponent<FluvioWaterWheel>() )
		{		
			// A temporary object carries the sound, so it needs every setting copied from the
			// fields above.
			AudioSource tempAudio = (new GameObject("One shot audio")).AddComponent< AudioSource >();
			tempAudio.clip = receiverClip;
			tempAudio.transform.position = this.transform.position;
			tempAudio.volume = volume;
			tempAudio.pitch = pitch;
			tempAudio.minDistance = minDistance;
			tempAudio.maxDistance = maxDistance;
			tempAudio.loop = false;
			
			// The object is destroyed once receiverClip.length seconds have passed.
			Destroy(tempAudio.gameObject, receiverClip.length);
			tempAudio.Play();	
		}
	}
}
