/*
 * Turns this wheel about the world Z axis at _speed degrees per second while canRun is true. Each
 * frame it resets every sub transform's world rotation to (0, 180, 0), so the hanging parts keep
 * one facing while the wheel turns.
 */
using UnityEngine;

public class UIFerrisControl : MonoBehaviour
{
    public float _speed = 2;
    public GameObject[] sub;

    Transform myTransform;
    Transform[] subTrans = new Transform[16];

    bool canRun = true;
	
	void Start()
    {
        myTransform = transform;

        for(int i=0; i<sub.Length; i++)
        {
            subTrans[i] = sub[i].transform;
        }
	}
	
	void Update()
    {
        if (canRun)
        {
            myTransform.Rotate(Vector3.back * Time.deltaTime * _speed, Space.World);
            for (int i = 0; i < sub.Length; i++)
            {
                subTrans[i].eulerAngles = new Vector3(0, 180, 0);
            }
        }
    }

    public void RunOrNot(bool boo)
    {
        canRun = boo;
    }
}
