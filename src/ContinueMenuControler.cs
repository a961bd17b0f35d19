/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;

public class ContinueMenuControler : MonoBehaviour
{
}
