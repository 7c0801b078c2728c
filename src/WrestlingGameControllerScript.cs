/*
 * Declares only the wrestling game-type enum, whose one value is Demo.
 */
using UnityEngine;

public class WrestlingGameControllerScript : MonoBehaviour {
	public enum WrestlingGameType {Demo}
}
