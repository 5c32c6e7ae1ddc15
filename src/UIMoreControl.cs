/*
 * Animates three props while switched on: poly blinks, frog cycles through frames, and egg is
 * released to fall under physics after a small upward kick. RunOrNot(true) sets canMove, restarts
 * both texture loops and frees the egg. RunOrNot(false) clears canMove, freezes the egg and puts
 * it back where Start found it. The loops check canMove only at the top, so after a false call
 * each one finishes its current pass before ending.
 */
using UnityEngine;
using System.Collections;

public class UIMoreControl : MonoBehaviour
{
    public GameObject poly, frog, egg;
    public Texture2D[] polyTex, frogTex;

    bool canMove;

    /// <summary>
    /// Fetched once in Start. renderer.material gives each renderer its own material instance, so
    /// the texture swaps do not reach other objects that share the material.
    /// </summary>
    Material polyMat, frogMat;
    Vector3 eggPos;

    void Start()
    {
        polyMat = poly.renderer.material;
        frogMat = frog.renderer.material;
        eggPos = egg.transform.position;
    }

    public void RunOrNot(bool boo)
    {
        if(boo)
        {
            canMove = true;
            // Each true call stops the old loops and starts them again, so only one of each runs
            // even when the old ones have not yet seen canMove false.
            StopCoroutine("PolyMoving");
            StopCoroutine("FrogMoving");
            StartCoroutine("PolyMoving");
            StartCoroutine("FrogMoving");
            egg.rigidbody.isKinematic = false;
            egg.rigidbody.AddForce(Vector3.up * 20, ForceMode.Impulse);
        }
        else
        {
            canMove = false;
            // The egg is made kinematic before it is moved back, so physics leaves it at the reset
            // position until the next true call.
            egg.rigidbody.isKinematic = true;
            egg.transform.position = eggPos;
        }
    }

    IEnumerator PolyMoving()
    {
        while (canMove)
        {
            polyMat.mainTexture = polyTex[0];
            // Integer Range gives 1 or 2 seconds open before each 0.1-second blink.
            yield return new WaitForSeconds(Random.Range(1, 3));
            polyMat.mainTexture = polyTex[1];
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator FrogMoving()
    {
        // One pass shows frames 0, 1, 2, 3, 2, 1, 0, which takes 7 * 0.03 = 0.21 seconds.
        float gap = 0.03f;
        while (canMove)
        {
            frogMat.mainTexture = frogTex[0];
            yield return new WaitForSeconds(gap);
            frogMat.mainTexture = frogTex[1];
            yield return new WaitForSeconds(gap);
            frogMat.mainTexture = frogTex[2];
            yield return new WaitForSeconds(gap);
            frogMat.mainTexture = frogTex[3];
            yield return new WaitForSeconds(gap);
            frogMat.mainTexture = frogTex[2];
            yield return new WaitForSeconds(gap);
            frogMat.mainTexture = frogTex[1];
            yield return new WaitForSeconds(gap);
            frogMat.mainTexture = frogTex[0];
            yield return new WaitForSeconds(gap);
        }
    }
}
