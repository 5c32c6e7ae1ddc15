/*
 * Animates eye textures on this object's renderer. Awake fills eyeTex and eyeClose from Resources,
 * adding a "Lo" suffix to each name when the screen is 500 pixels wide or less. Start then runs
 * EyeMove, which shows the four open frames in turn, one per second. After more than 5 seconds,
 * Update clears temp to end that loop and runs EyeClose. EyeClose plays the three closing frames,
 * resets the timer, counter and flags, and starts EyeMove again.
 */
using UnityEngine;
using System.Collections;

public class JellyEyeControl : MonoBehaviour {
	
	public Texture2D[] eyeTex;
	public Texture2D[] eyeClose;
	int cnt = 0;
	float elapsedTime = 0;
	bool temp = true;
	bool takeTurns = true;
	
	void Awake () {
		string[] imgName = new string[7]{
			"Oil_eye_open1",
			"Oil_eye_open2",
			"Oil_eye_open3",
			"Oil_eye_open4",
			"Oil_eye_close1",
			"Oil_eye_close2",
			"Oil_eye_close3"
		}; 
		
		Renderer R = gameObject.GetComponent<Renderer>();

		if(Screen.width > 500)	{
			R.material.mainTexture = Resources.Load(imgName[0]) as Texture2D;
			// The Inspector must size the arrays: eyeTex needs at least 4 elements and eyeClose at
			// least 3, because they are not allocated here.
			eyeTex[0] = Resources.Load(imgName[0]) as Texture2D;
			eyeTex[1] = Resources.Load(imgName[1]) as Texture2D;
			eyeTex[2] = Resources.Load(imgName[2]) as Texture2D;
			eyeTex[3] = Resources.Load(imgName[3]) as Texture2D;
			
			eyeClose[0] = Resources.Load(imgName[4]) as Texture2D;
			eyeClose[1] = Resources.Load(imgName[5]) as Texture2D;
			eyeClose[2] = Resources.Load(imgName[6]) as Texture2D;
		}
		else	{
			R.material.mainTexture = Resources.Load(imgName[0] + "Lo") as Texture2D;
			eyeTex[0] = Resources.Load(imgName[0] + "Lo") as Texture2D;
			eyeTex[1] = Resources.Load(imgName[1] + "Lo") as Texture2D;
			eyeTex[2] = Resources.Load(imgName[2] + "Lo") as Texture2D;
			eyeTex[3] = Resources.Load(imgName[3] + "Lo") as Texture2D;
			
			eyeClose[0] = Resources.Load(imgName[4] + "Lo") as Texture2D;
			eyeClose[1] = Resources.Load(imgName[5] + "Lo") as Texture2D;
			eyeClose[2] = Resources.Load(imgName[6] + "Lo") as Texture2D;
		}
		
		R.enabled = true;
		
	}
	// Use this for initialization
	void Start () {
		StartCoroutine(EyeMove());
	}
	
	// Update is called once per frame
	void Update () {
		elapsedTime += Time.deltaTime;
		// takeTurns keeps a second EyeClose from starting while one runs, and EyeClose sets it
		// back.
		if(elapsedTime > 5 && takeTurns)	{
			takeTurns = false;
			temp = false;
			StartCoroutine(EyeClose());
		}
	}
	
	IEnumerator EyeMove()	{
		while(temp)	{
		
			yield return new WaitForSeconds(1f);
			cnt++;
			// cnt is raised before use, so the frames go 1, 2, 3, 0, 1 and so on. eyeTex[0] is
			// already on the material.
			renderer.material.mainTexture = eyeTex[cnt % 4];
		}
	}
	
	IEnumerator EyeClose()	{
	
	// While this waits, EyeMove may still show one more open frame before it sees temp is false
	// and exits.
	yield return new WaitForSeconds(1f);
	
	renderer.material.mainTexture = eyeClose[0];
	yield return new WaitForSeconds(0.02f);
	renderer.material.mainTexture = eyeClose[1];
	yield return new WaitForSeconds(0.02f);
	renderer.material.mainTexture = eyeClose[2];
	yield return new WaitForSeconds(0.2f);
	renderer.material.mainTexture = eyeTex[0];
	
	elapsedTime = 0;
	takeTurns = true;
	temp = true;
	cnt = 0;
	
	// A new EyeMove is needed because the old loop ended when temp went false.
	StartCoroutine(EyeMove());
	}
}
