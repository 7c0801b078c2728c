using UnityEngine;

public class BloodScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Objects without a particle system are never destroyed by this script.
		if(GetComponent<ParticleSystem>()){
		if(GetComponent<ParticleSystem>().IsAlive()==false){
			Destroy(gameObject);
		}}
	}
}
