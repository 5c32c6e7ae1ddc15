/*
 * Destroys this object once x goes past 40 or below -40, or y drops below -30. When isExtra is
 * set, it also destroys the object once y rises above 28.
 */
using UnityEngine;

public class UIObjectControl : MonoBehaviour
{
    public bool isExtra = false;

    Transform myTransform;

    void Start()
    {
        myTransform = transform;
    }

    void Update()
    {
        if (myTransform.position.x > 40 || myTransform.position.x < -40 ||
            myTransform.position.y < -30 )
        {
            Destroy(gameObject);
        }

        if (isExtra)
        {
            if (myTransform.position.y > 28)
            {
                Destroy(gameObject);
            }
        }
    }
}
