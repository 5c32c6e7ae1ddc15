/*
 * Starts or stops animation 0 of the PackedSprite fetched in Start, as RunOrNot is told.
 */
using UnityEngine;

public class UISnowControl : MonoBehaviour
{
    PackedSprite ps;
	void Start()
    {
        ps = GetComponent<PackedSprite>();
    }

	public void RunOrNot(bool boo)
    {
        if(boo)
        {
            ps.PlayAnim(0);
        }
        else
        {
            ps.StopAnim();
        }
    }
}
