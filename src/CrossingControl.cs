/*
 * An empty MonoBehaviour with no fields and no engine messages.
 */
using UnityEngine;

public class CrossingControl : MonoBehaviour
{
}
