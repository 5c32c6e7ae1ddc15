/*
 * Draws a trampoline as a line through the trampo points. When a child segment reports a hit, it
 * bounces the hitting body and briefly sinks the line around that segment. TrampolineSubControl
 * calls ApplyTrampoline with the segment's name, and the canApply flag lets only one ApplyTiming
 * coroutine run at a time. ApplyTiming reads the segment number, lowers nearby points and applies
 * one impulse. After 0.05 seconds it puts the points back from the positions saved in Start, and
 * after 0.1 more seconds it accepts hits again. Update redraws the line every frame, so the dip
 * shows while it lasts.
 */
using UnityEngine;
using System.Collections;

public class TrampolineControl : MonoBehaviour
{
    /// <summary>
    /// Points of the line, in order. The switch reaches trampo[13], so it needs at least 14
    /// entries, and trampo[0] is never moved.
    /// </summary>
    public GameObject[] trampo;
    /// <summary>
    /// Rest positions copied in Start. The dips are added with +=, so each bounce must reset the
    /// points to these values or the dips would pile up from one bounce to the next.
    /// </summary>
    Vector3[] trampoPos;
    LineRenderer _line;
    int trampoLength;
    string previousName;
    float xPower, yPower;
    /// <summary>
    /// False from the start of a bounce until 0.15 seconds later. Hits in that window are dropped
    /// rather than stacking a second dip on the first.
    /// </summary>
    bool canApply = true;

    void Start()
    {
        trampoLength = trampo.Length;

        trampoPos = new Vector3[trampoLength];

        for (int i = 0; i < trampoLength; i++)
        {
            trampoPos[i] = trampo[i].transform.position;
        }

        _line = this.GetComponent<LineRenderer>();
        // The vertex count must match trampo before Update sets positions 0 to trampoLength-1.
        _line.SetVertexCount(trampoLength);
        // This is the horizontal part of every launch impulse. Only cases 0 and 14 change it, for
        // their own bounce: ApplyTiming sets it again before each switch.
        xPower = 300;
    }

    void Update()
    {
        for (int i = 0; i < trampoLength; i++)
        {
            // Copies the live positions every frame, so the line shows both the sunk points and
            // their reset.
            _line.SetPosition(i, trampo[i].transform.position);
        }
    }

    public void ApplyTrampoline(GameObject obj, string str)
    {
        if (canApply)
        {
            // The flag is cleared before the coroutine starts, so a second hit in the same frame
            // also sees false.
            canApply = false;
            StartCoroutine(ApplyTiming(obj, str));
        }
    }

    IEnumerator ApplyTiming(GameObject obj, string str)
    {
        // "_"[0] is the char '_'. A name such as "Seg_5" splits into { "Seg", "5" } and gives idx
        // 5, so segment names need a number right after their first underscore.
        string[] strSplit = str.Split("_"[0]);
        int idx = int.Parse(strSplit[1]);
        xPower = 300;

        // Each case from 1 to 13 sinks trampo[idx] deepest, by 0.1 for each step to the nearer of
        // index 0 and 14, and its neighbours sink 0.1 less per index away. For example, case 5
        // sinks trampo[5] by 0.5 and trampo[1] and trampo[9] by 0.1, and case 8 sinks trampo[8] by
        // 0.6. yPower peaks at 700 in case 7 and falls toward the ends, down to 350 in cases 1 and
        // 13. Cases 0 and 14 give no dip and a zero force.
        switch (idx)
        {
            case 0:
                xPower = 0;
                yPower = 0;
                break;

            case 1:
                trampo[1].transform.position += Vector3.down * 0.1f;
                yPower = 350;
                break;

            case 2:
                trampo[1].transform.position += Vector3.down * 0.1f;
                trampo[2].transform.position += Vector3.down * 0.2f;
                trampo[3].transform.position += Vector3.down * 0.1f;
                yPower = 450;
                break;

            case 3:
                trampo[1].transform.position += Vector3.down * 0.1f;
                trampo[2].transform.position += Vector3.down * 0.2f;
                trampo[3].transform.position += Vector3.down * 0.3f;
                trampo[4].transform.position += Vector3.down * 0.2f;
                trampo[5].transform.position += Vector3.down * 0.1f;
                yPower = 500;
                break;

            case 4:
                trampo[1].transform.position += Vector3.down * 0.1f;
                trampo[2].transform.position += Vector3.down * 0.2f;
                trampo[3].transform.position += Vector3.down * 0.3f;
                trampo[4].transform.position += Vector3.down * 0.4f;
                trampo[5].transform.position += Vector3.down * 0.3f;
                trampo[6].transform.position += Vector3.down * 0.2f;
                trampo[7].transform.position += Vector3.down * 0.1f;
                yPower = 550;
                break ;

            case 5:
                trampo[1].transform.position += Vector3.down * 0.1f;
                trampo[2].transform.position += Vector3.down * 0.2f;
                trampo[3].transform.position += Vector3.down * 0.3f;
                trampo[4].transform.position += Vector3.down * 0.4f;
                trampo[5].transform.position += Vector3.down * 0.5f;
                trampo[6].transform.position += Vector3.down * 0.4f;
                trampo[7].transform.position += Vector3.down * 0.3f;
                trampo[8].transform.position += Vector3.down * 0.2f;
                trampo[9].transform.position += Vector3.down * 0.1f;
                yPower = 600;
                break;

            case 6:
                trampo[1].transform.position += Vector3.down * 0.1f;
                trampo[2].transform.position += Vector3.down * 0.2f;
                trampo[3].transform.position += Vector3.down * 0.3f;
                trampo[4].transform.position += Vector3.down * 0.4f;
                trampo[5].transform.position += Vector3.down * 0.5f;
                trampo[6].transform.position += Vector3.down * 0.6f;
                trampo[7].transform.position += Vector3.down * 0.5f;
                trampo[8].transform.position += Vector3.down * 0.4f;
                trampo[9].transform.position += Vector3.down * 0.3f;
                trampo[10].transform.position += Vector3.down * 0.2f;
                trampo[11].transform.position += Vector3.down * 0.1f;
                yPower = 650;
                break;

            case 7:
                trampo[1].transform.position += Vector3.down * 0.1f;
                trampo[2].transform.position += Vector3.down * 0.2f;
                trampo[3].transform.position += Vector3.down * 0.3f;
                trampo[4].transform.position += Vector3.down * 0.4f;
                trampo[5].transform.position += Vector3.down * 0.5f;
                trampo[6].transform.position += Vector3.down * 0.6f;
                trampo[7].transform.position += Vector3.down * 0.7f;
                trampo[8].transform.position += Vector3.down * 0.6f;
                trampo[9].transform.position += Vector3.down * 0.5f;
                trampo[10].transform.position += Vector3.down * 0.4f;
                trampo[11].transform.position += Vector3.down * 0.3f;
                trampo[12].transform.position += Vector3.down * 0.2f;
                trampo[13].transform.position += Vector3.down * 0.1f;
                yPower = 700;
                break;

            case 8:
                trampo[3].transform.position += Vector3.down * 0.1f;
                trampo[4].transform.position += Vector3.down * 0.2f;
                trampo[5].transform.position += Vector3.down * 0.3f;
                trampo[6].transform.position += Vector3.down * 0.4f;
                trampo[7].transform.position += Vector3.down * 0.5f;
                trampo[8].transform.position += Vector3.down * 0.6f;
                trampo[9].transform.position += Vector3.down * 0.5f;
                trampo[10].transform.position += Vector3.down * 0.4f;
                trampo[11].transform.position += Vector3.down * 0.3f;
                trampo[12].transform.position += Vector3.down * 0.2f;
                trampo[13].transform.position += Vector3.down * 0.1f;
                yPower = 650;
                break;

            case 9:
                trampo[5].transform.position += Vector3.down * 0.1f;
                trampo[6].transform.position += Vector3.down * 0.2f;
                trampo[7].transform.position += Vector3.down * 0.3f;
                trampo[8].transform.position += Vector3.down * 0.4f;
                trampo[9].transform.position += Vector3.down * 0.5f;
                trampo[10].transform.position += Vector3.down * 0.4f;
                trampo[11].transform.position += Vector3.down * 0.3f;
                trampo[12].transform.position += Vector3.down * 0.2f;
                trampo[13].transform.position += Vector3.down * 0.1f;
                yPower = 600;
                break;

            case 10:
                trampo[7].transform.position += Vector3.down * 0.1f;
                trampo[8].transform.position += Vector3.down * 0.2f;
                trampo[9].transform.position += Vector3.down * 0.3f;
                trampo[10].transform.position += Vector3.down * 0.4f;
                trampo[11].transform.position += Vector3.down * 0.3f;
                trampo[12].transform.position += Vector3.down * 0.2f;
                trampo[13].transform.position += Vector3.down * 0.1f;
                yPower = 550;
                break;

            case 11:
                trampo[9].transform.position += Vector3.down * 0.1f;
                trampo[10].transform.position += Vector3.down * 0.2f;
                trampo[11].transform.position += Vector3.down * 0.3f;
                trampo[12].transform.position += Vector3.down * 0.2f;
                trampo[13].transform.position += Vector3.down * 0.1f;
                yPower = 500;
                break;

            case 12:
                trampo[11].transform.position += Vector3.down * 0.1f;
                trampo[12].transform.position += Vector3.down * 0.2f;
                trampo[13].transform.position += Vector3.down * 0.1f;
                yPower = 450;
                break;

            case 13:
                trampo[13].transform.position += Vector3.down * 0.1f;
                yPower = 350;
                break;

            case 14:
                xPower = 0;
                yPower = 0;
                break;
        }

        xPower *= 1f;
        // Only the vertical part is scaled. Case 5 gives yPower 600 * 1.5 = 900, so the impulse is
        // (300, 900, 0), while xPower * 1 stays 300.
        yPower *= 1.5f;

        // The force goes on the parent of the colliding object, so that parent must carry the
        // Rigidbody. Impulse mode applies it as one instant change of momentum.
        obj.transform.parent.rigidbody.AddForce(new Vector3(xPower, yPower, 0), ForceMode.Impulse);

        // The dip is held for 0.05 seconds of game time before it is undone.
        yield return new WaitForSeconds(0.05f);

        // Restores indices 1 to trampoLength-2. With 15 entries, this covers every point that any
        // case moves.
        for (int i = 1; i < trampoLength - 1; i++)
        {
            trampo[i].transform.position = trampoPos[i];
        }

        // The line stays at rest for another 0.1 seconds before new hits are taken.
        yield return new WaitForSeconds(0.1f);
        canApply = true;
    }
}
