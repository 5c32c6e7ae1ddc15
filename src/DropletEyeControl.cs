/*
 * Animates a droplet's two eyes. RotateEye cycles four fixed poses 0.05 s apart until StopRotation
 * is called. PlayEye then repeats a side-to-side glance, sometimes followed by a blink that swaps
 * the face texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DropletEyeControl : MonoBehaviour
{
	public GameObject leftEye;
	public GameObject rightEye;
	Vector3 originalLeftPos;
	Vector3 originalRightPos;
	public Texture2D[] _eye;
	private Renderer tempRenderer;
	/// <summary>
	/// gap is the 0.3 s hold between glance steps; closeGap is the 0.02 s hold between blink
	/// frames.
	/// </summary>
	float gap = 0.3f;
	float closeGap = 0.02f;
	bool canRotate = true;
	
	void Start () 
	{
		originalLeftPos = leftEye.transform.localPosition;
		originalRightPos = rightEye.transform.localPosition;
		StartCoroutine(RotateEye());
	}
	
	IEnumerator RotateEye()
	{		
		float rotTime = 0.05f;
		// canRotate is checked only at the top, so StopRotation takes effect after the current
		// four-pose cycle (up to 0.2 s).
		while(canRotate)
		{
			leftEye.transform.localPosition = new Vector3(0.7f, 0.1f, 0.02f);
			rightEye.transform.localPosition = new Vector3(-0.7f, 0.1f, 0.02f);
			yield return new WaitForSeconds(rotTime);	
			leftEye.transform.localPosition = new Vector3(0.4f, 0.5f, 0.02f);
			rightEye.transform.localPosition = new Vector3(-0.4f, 0.5f, 0.02f);
			yield return new WaitForSeconds(rotTime);	
			leftEye.transform.localPosition = new Vector3(0.1f, 0.1f, 0.02f);
			rightEye.transform.localPosition = new Vector3(-0.1f, 0.1f, 0.02f);
			yield return new WaitForSeconds(rotTime);	
			leftEye.transform.localPosition = new Vector3(0.4f, -0.3f, 0.02f);
			rightEye.transform.localPosition = new Vector3(-0.4f, -0.3f, 0.02f);		
			yield return new WaitForSeconds(rotTime);	
		}
		StartCoroutine(PlayEye());
	}
	
	public void StopRotation()
	{
		canRotate = false;
	}
	
	/// <summary>
	/// Offsets from the original position go x +0.3, -0.3, +0.3, then (0, +0.4), then back to (0,
	/// 0). The steps sum to zero, so each pass ends where it began after six 0.3 s holds (1.8 s).
	/// </summary>
	IEnumerator PlayEye()
	{
		leftEye.transform.localPosition = originalLeftPos;
		rightEye.transform.localPosition = originalRightPos;
		yield return new WaitForSeconds(gap);
		leftEye.transform.localPosition += new Vector3(0.3f, 0, 0);
		rightEye.transform.localPosition += new Vector3(0.3f, 0, 0);
		yield return new WaitForSeconds(gap);
		leftEye.transform.localPosition += new Vector3(-0.6f, 0, 0);
		rightEye.transform.localPosition += new Vector3(-0.6f, 0, 0);
		yield return new WaitForSeconds(gap);
		leftEye.transform.localPosition += new Vector3(0.6f, 0, 0);
		rightEye.transform.localPosition += new Vector3(0.6f, 0, 0);
		yield return new WaitForSeconds(gap);
		leftEye.transform.localPosition += new Vector3(-0.3f, 0.4f, 0);
		rightEye.transform.localPosition += new Vector3(-0.3f, 0.4f, 0);
		yield return new WaitForSeconds(gap);
		leftEye.transform.localPosition += new Vector3(0, -0.4f, 0);
		rightEye.transform.localPosition += new Vector3(0, -0.4f, 0);
		yield return new WaitForSeconds(gap);
		
		// Range(0,8) gives 0–7, so a blink happens on about one pass in eight.
		if(Random.Range(0,8)==4)
		{
			// The blink hides both eyes and plays textures 0,1,2,3,2,1,0 at 0.02 s each (0.14 s).
			// It leaves _eye[0] on the face.
			leftEye.active = false;
			rightEye.active = false;
			renderer.material.mainTexture = _eye[0];
			yield return new WaitForSeconds(closeGap);
			renderer.material.mainTexture = _eye[1];
			yield return new WaitForSeconds(closeGap);
			renderer.material.mainTexture = _eye[2];
			yield return new WaitForSeconds(closeGap);
			renderer.material.mainTexture = _eye[3];
			yield return new WaitForSeconds(closeGap);
			renderer.material.mainTexture = _eye[2];
			yield return new WaitForSeconds(closeGap);
			renderer.material.mainTexture = _eye[1];
			yield return new WaitForSeconds(closeGap);
			renderer.material.mainTexture = _eye[0];
			yield return new WaitForSeconds(closeGap);
			leftEye.active = true;
			rightEye.active = true;
		}
		// Restarts itself as a new coroutine instead of looping. The new one runs at once up to
		// its first wait.
		StartCoroutine(PlayEye());
	}
}
