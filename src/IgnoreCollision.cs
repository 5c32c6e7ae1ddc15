/*
 * Runs once at Start and turns off physics collisions scene-wide for the chosen jelly and
 * obstacle. Jelly0 to Jelly3 map to layers 18 to 21, chain maps to layer 23, and water maps to
 * layer 4.
 */
using UnityEngine;

public class IgnoreCollision : MonoBehaviour
{
  public IgnoreCollision.Jelly _jelly;
  public IgnoreCollision.Obstacle _obstacle;

  private void Start()
  {
    int jellyLayer = 0;
    int obstacleLayer = 0;
    if (this._jelly == IgnoreCollision.Jelly.Jelly0)
      jellyLayer = 18;
    else if (this._jelly == IgnoreCollision.Jelly.Jelly1)
      jellyLayer = 19;
    else if (this._jelly == IgnoreCollision.Jelly.Jelly2)
      jellyLayer = 20;
    else if (this._jelly == IgnoreCollision.Jelly.Jelly3)
      jellyLayer = 21;
    else if (this._jelly == IgnoreCollision.Jelly.Ballon)
      jellyLayer = 100;
    if (this._obstacle == IgnoreCollision.Obstacle.chain)
      obstacleLayer = 23;
    else if (this._obstacle == IgnoreCollision.Obstacle.water)
      obstacleLayer = 4;
    // The balloon-and-water pair is a special case: instead of a single layer pair, collisions
    // between layer 4 and each of layers 8 through 17 are disabled.
    if (jellyLayer == 100 && obstacleLayer == 4)
    {
      for (int index = 8; index < 18; ++index)
        Physics.IgnoreLayerCollision(4, index, true);
    }
    else
      Physics.IgnoreLayerCollision(jellyLayer, obstacleLayer, true);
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
