/*
 * Plays or stops animation 0 of the PackedSprite found in Start, as RunOrNot is told. CartMoving
 * replays that animation every 2 seconds while canRun is true.
 */
using UnityEngine;
using System.Collections;

public class UIMainCartControl : MonoBehaviour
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

    IEnumerator CartMoving()
    {
        while (canRun)
        {
            ps.PlayAnim(0);
            yield return new WaitForSeconds(2.0f);
        }
    }
}
