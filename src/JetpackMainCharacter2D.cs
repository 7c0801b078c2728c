/*
 * Holds a jetpack character's dead flag and nothing else.
 */
using UnityEngine;

public class JetpackMainCharacter2D : MonoBehaviour {
	public bool isDead;
}
