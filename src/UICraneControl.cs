/*
 * Plays or stops animation 0 of the PackedSprite found in Start, as RunOrNot is told. CraneRunning
 * replays that animation every 3, 4 or 5 seconds while canRun is true.
 */
using UnityEngine;
using System.Collections;

public class UICraneControl : MonoBehaviour
{
    PackedSprite ps;
    bool canRun = false;
	void Start()
    {
        ps = GetComponent<PackedSprite>();
    }
	
	public void RunOrNot(bool boo)
    {
        if(boo)
        {
            canRun = true;
            ps.PlayAnim(0);
        }
        else
        {
            canRun = false;
            ps.StopAnim();
        }
    }

    IEnumerator CraneRunning()
    {
        while (canRun)
        {
            ps.PlayAnim(0);
            yield return new WaitForSeconds(Random.Range(3, 6));
        }
    }
}
