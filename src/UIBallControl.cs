/*
 * Makes this body hop upward with a 100-unit impulse every 2 or 3 seconds while canRun holds,
 * since integer Range excludes 4. RunOrNot(true) restarts the loop, and RunOrNot(false) ends it
 * after its current wait.
 */
using UnityEngine;
using System.Collections;

public class UIBallControl : MonoBehaviour
{
    bool canRun = true;
	void Start()
    {
        StartCoroutine("BallMoving");
    }

	public void RunOrNot(bool boo)
    {
        if(boo)
        {
            canRun = true;
            StopCoroutine("BallMoving");
            StartCoroutine("BallMoving");
        }
        else
        {
            canRun = false;
        }
    }

	IEnumerator BallMoving()
    {
        yield return new WaitForSeconds(Random.Range(2, 4));

        while (canRun)
        {
            rigidbody.AddForce(Vector3.up * 100, ForceMode.Impulse);
            yield return new WaitForSeconds(Random.Range(2, 4));
        }
    }
}
