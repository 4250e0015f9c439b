/*
 * An empty MonoBehaviour base class that adds no members of its own.
 */
using UnityEngine;

public class WindowManagerBase : MonoBehaviour
{
}
