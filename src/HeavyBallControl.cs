/*
 * Plays impact sounds for a heavy ball from the effect clips of the _GameEngine object's
 * AudioControl, and only while the game is in play and not muted. A seesaw hit sounds once, and
 * only after isDrop is set. A hit on another HeavyBall sounds and then rearms after one second
 * through Timing. Every potan-tagged hit sounds.
 */
using System.Collections;
using UnityEngine;

public class HeavyBallControl : MonoBehaviour
{
  public bool isDrop;
  private bool groundOne = true;
  private bool seesawOne = true;
  private bool heavyOne = true;
  private AudioControl _audio;

  private void Start()
  {
    this._audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
  }

  private void OnCollisionEnter(Collision _collision)
  {
    if (GameInfo.gameState != GameInfo.GameStates.play || GameInfo.mute)
      return;
    // The first ground contact only clears groundOne and plays nothing; later ground hits fall
    // through to the potan check and are ignored.
    if (_collision.gameObject.tag == "ground" && this.groundOne)
      this.groundOne = false;
    else if (_collision.gameObject.name == "Seesaw" && this.seesawOne)
    {
      if (!this.isDrop)
        return;
      this.seesawOne = false;
      this.audio.clip = this._audio._effect[7];
      this.audio.Play();
    }
    else if (_collision.gameObject.name == "HeavyBall" && this.heavyOne)
    {
      this.heavyOne = false;
      this.audio.clip = this._audio._effect[6];
      this.audio.Play();
      this.StartCoroutine(this.Timing());
    }
    else
    {
      if (_collision.gameObject.tag != "potan")
        return;
      this.audio.clip = this._audio._effect[5];
      this.audio.Play();
    }
  }

  private IEnumerator Timing()
  {
    yield return new WaitForSeconds(1f);
    this.heavyOne = true;
  }
}
