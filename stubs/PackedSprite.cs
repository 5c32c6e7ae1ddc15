// Stand-in for the sprite-animation plug-in (not its code; written from the game's calls): an
// animation plays for animationLength seconds of scaled time and then stops. Nothing is drawn.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	public float animationLength = 0.5f;
	public int playingIndex = -1;
	public int playCount;
	float left;
	bool paused;

	public void PlayAnim(int index)
	{
		playingIndex = index;
		left = animationLength;
		paused = false;
		playCount++;
	}

	public void StopAnim()
	{
		left = 0f;
	}

	public void PauseAnim()
	{
		paused = true;
	}

	public bool IsAnimating()
	{
		return left > 0f && !paused;
	}

	void Update()
	{
		if (!paused && left > 0f)
			left -= Time.deltaTime;
	}
}
