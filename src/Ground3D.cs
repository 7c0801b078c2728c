using UnityEngine;

public class Ground3D : MonoBehaviour {
	// Fighting comes first, so a fighter's hits count unless it is set to Jetpack.
	public enum Gametype {Fighting, Jetpack}
}
