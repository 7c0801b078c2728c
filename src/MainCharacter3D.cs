using UnityEngine;

/// <summary>
/// A fighter's state as the rules, hits and kicks read it, and its choice of legs.
/// </summary>
public class MainCharacter3D : MonoBehaviour {
	public bool isDead;
	public bool isKicking;
	public bool isCPU;
	public Rigidbody Skeleton;
	public float springStrength;

	public GameObject[] longLegs;
	public GameObject[] regularLegs;

	public void SetLongLegs(bool state){
		foreach(GameObject leg in longLegs){
			leg.SetActive(state);
		}
		foreach(GameObject leg in regularLegs){
			leg.SetActive(!state);
		}
	}
}
