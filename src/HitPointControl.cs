/*
 * On a hit by a potan-tagged object, passes hitPoint to the target's ParkLiftControl and makes
 * that ball pop.
 */
using UnityEngine;

public class HitPointControl : MonoBehaviour
{
  public int hitPoint;
  public GameObject targetObject;

  private void OnCollisionEnter(Collision _collider)
  {
    if (_collider.gameObject.tag != "potan")
      return;
    this.targetObject.GetComponent<ParkLiftControl>().SetValue(this.hitPoint);
    _collider.gameObject.GetComponent<CannonBallFace>().PlayPopForDestroy();
  }
}
