using UnityEngine;

public class IgnoreCollision : MonoBehaviour
{
  public IgnoreCollision.Jelly _jelly;
  public IgnoreCollision.Obstacle _obstacle;

  /// <summary>
  /// Layer collision settings are global to the physics engine and outlast this object.
  /// </summary>
  private void Start()
  {
    int num1 = 0;
    int num2 = 0;
    // Jelly0–3 map to layers 18–21, the same 18 + index scheme JellyControl uses.
    if (this._jelly == IgnoreCollision.Jelly.Jelly0)
      num1 = 18;
    else if (this._jelly == IgnoreCollision.Jelly.Jelly1)
      num1 = 19;
    else if (this._jelly == IgnoreCollision.Jelly.Jelly2)
      num1 = 20;
    else if (this._jelly == IgnoreCollision.Jelly.Jelly3)
      num1 = 21;
    else if (this._jelly == IgnoreCollision.Jelly.Ballon)
      num1 = 100;
    if (this._obstacle == IgnoreCollision.Obstacle.chain)
      num2 = 23;
    else if (this._obstacle == IgnoreCollision.Obstacle.water)
      num2 = 4;
    // 100 is outside the 0–31 layer range and only flags the balloon case. Balloon with water
    // makes layer 4 ignore layers 8–17.
    if (num1 == 100 && num2 == 4)
    {
      int index = 8;
      for (; index < 18; ++index)
        Physics.IgnoreLayerCollision(4, index, true);
    }
    else
      Physics.IgnoreLayerCollision(num1, num2, true);
  }

  public enum Jelly
  {
    Jelly0,
    Jelly1,
    Jelly2,
    Jelly3,
    Ballon,
  }

  public enum Obstacle
  {
    chain,
    water,
  }
}
