/*
 * An empty script type for wrestling characters, with no fields or methods.
 */
using UnityEngine;

public class WrestlingMainChar2D : MonoBehaviour {
}
