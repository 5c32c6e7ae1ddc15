/*
 * Resets the parent jelly's face animation, passing the hitter's name, when a potan-tagged object
 * or a bubble clone hits with squared speed above 20, roughly speed 4.5.
 */
using UnityEngine;

public class JellyCollision : MonoBehaviour
{
  private void OnCollisionEnter(Collision _collision)
  {
    if (_collision.gameObject.tag != "potan" && _collision.gameObject.name != "Bubble(Clone)")
      return;
    if (_collision.gameObject.rigidbody.velocity.sqrMagnitude > 20f)
      this.transform.parent.GetComponent<JellySubControl>().face.GetComponent<JellyFace>().ResetAnimation(_collision.gameObject.name);
  }
}
