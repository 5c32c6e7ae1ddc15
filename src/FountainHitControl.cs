/*
 * Tilts this object when a ball tagged "potan" hits it, and runs the fountain on the target
 * object. Each hit pops the ball and starts DoRotate. DoRotate plays sound 14 and rotates the
 * object to -40° z in 0.5 s. It turns the fountain on, waits 2 s and turns it off. After another
 * 1.3 s it plays the sound again and rotates back to 0°.
 */
using UnityEngine;
using System.Collections;

public class FountainHitControl : MonoBehaviour
{
    public GameObject targetObject;
    FountainControl fountain;
    AudioControl _audio;

    // Use this for initialization
    void Start ()
    {
        fountain = targetObject.GetComponent<FountainControl>();
        _audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
    }

    void OnCollisionEnter(Collision _collider)
    {
        if(_collider.gameObject.tag == "potan")
        {
            // Every hit starts a new DoRotate. TurnOnFountain ignores repeat calls while its first
            // rise has not been reset by GoDown.
            StartCoroutine(DoRotate());
            _collider.gameObject.GetComponent<CannonBallFace>().PlayPopForDestroy();
        }
    }



    IEnumerator DoRotate()
    {
        _audio.PlayAudio(14);

        iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,-40.0f),"time",0.5f,"islocal",true));
        fountain.TurnOnFountain();
        yield return new WaitForSeconds(2.0f);
        // GoDown starts at 2 s, while GoUp's three-second loop is still running, so both
        // coroutines run together for about a second.
        fountain.TurnOffFountain();
        yield return new WaitForSeconds(1.3f);
        _audio.PlayAudio(14);
        
        iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,0.0f),"time",0.5f,"islocal",true));
    }
}
