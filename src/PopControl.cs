using UnityEngine;

public class PopControl : MonoBehaviour
{
}
