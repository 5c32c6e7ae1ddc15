/*
 * Plays a smile flip-book on this mesh once, then makes left and right hop in turn forever. Awake
 * loads nine textures, Smile_0 to Smile_8, from Resources. DoSmile waits 2 seconds and shows one
 * texture per frame. It then waits 0.2 seconds and kicks left and right upward with 200-unit
 * impulses, half a second apart.
 */
using UnityEngine;
using System.Collections;

public class UIJellyControl : MonoBehaviour
{
    public GameObject left, right;

    SkinnedMeshRenderer skinnedMeshRenderer;
    Texture2D[] smile = new Texture2D[9];
	void Awake()
    {
        skinnedMeshRenderer = transform.GetComponent<SkinnedMeshRenderer>();

        string str = string.Empty;
        for (int i = 0; i < 9; i++)
        {
            str = "Jelly/Smile/Smile_" + i.ToString();
            smile[i] = Resources.Load(str) as Texture2D;
        }
        StartCoroutine(DoSmile());
    }

    IEnumerator DoSmile()
    {
        yield return new WaitForSeconds(2.0f);
        int idx = 0;
        while (idx < 9)
        {
            skinnedMeshRenderer.material.mainTexture = smile[idx];
            idx++;
            yield return true;
        }
        yield return new WaitForSeconds(0.2f);

        bool temp = true;
        while (temp)
        {
            left.rigidbody.AddForce(Vector3.up * 200, ForceMode.Impulse);
            yield return new WaitForSeconds(0.5f);
            right.rigidbody.AddForce(Vector3.up * 200, ForceMode.Impulse);
            yield return new WaitForSeconds(0.5f);
        }
    }
}
