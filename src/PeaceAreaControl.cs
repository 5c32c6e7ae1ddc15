/*
 * Declares no members, so it adds no behavior to its object.
 */
using UnityEngine;

public class PeaceAreaControl : MonoBehaviour
{
}
