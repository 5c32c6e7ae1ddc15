// Stand-in for the movie plug-in (not its code; written from the game's calls): the movie "plays"
// for movieLength seconds and then raises onFinished once. Nothing is shown.
using UnityEngine;

public class MobileMovieTexture : MonoBehaviour
{
	public delegate void OnFinished(MobileMovieTexture sender);

	public event OnFinished onFinished;
	public float movieLength = 3f;
	float played;
	bool finished;

	void Update()
	{
		played += Time.deltaTime;
		if (!finished && played >= movieLength)
		{
			finished = true;
			if (onFinished != null)
				onFinished(this);
		}
	}
}
