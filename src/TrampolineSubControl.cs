/*
 * Forwards a hit by an object tagged "potandummy" to the parent's TrampolineControl, passing this
 * segment's own name as the segment id.
 */
using UnityEngine;

public class TrampolineSubControl : MonoBehaviour
{
    private TrampolineControl tp;
    private void Start()
    {
        tp = transform.parent.GetComponent<TrampolineControl>();
    }

    private void OnCollisionEnter(Collision _collider)
    {
        if(_collider.gameObject.tag == "potandummy")
        {
            tp.ApplyTrampoline(_collider.gameObject, gameObject.name);
        }
    }
}
