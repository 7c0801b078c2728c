/*
 * When this object touches a living character from the other side, spawns blood at each contact
 * point and shoves that character's skeleton along its current direction of travel.
 */
using UnityEngine;

public class TFKick : MonoBehaviour {

	public GameObject bloodParticleEffect;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	
	public void OnCollisionEnter (Collision collision){
		
		print("Kick");
		
		if(collision.collider.gameObject.transform.root.tag == "Player 1" || collision.collider.gameObject.transform.root.tag == "Player 2"){
			
			GameObject otherGO = collision.collider.gameObject.transform.root.gameObject;
			GameObject thisGO = gameObject.transform.root.gameObject;

			if(otherGO.tag != thisGO.tag){
				if(otherGO.GetComponent<MainCharacter3D>().isDead == false && thisGO.GetComponent<MainCharacter3D>().isDead == false){

					print("KICK");
					foreach(ContactPoint contact in collision.contacts) {
						Instantiate(bloodParticleEffect, contact.point, Quaternion.identity);
						// The push keeps the skeleton's own heading, rescaled to 5700, and
						// Acceleration mode ignores its mass. A still body gets no push, and a
						// two-point contact pushes twice.
						Vector3 velocity = otherGO.GetComponent<MainCharacter3D>().Skeleton.GetComponent<Rigidbody>().velocity.normalized * 5700f;

						otherGO.GetComponent<MainCharacter3D>().Skeleton.GetComponent<Rigidbody>().AddForce(velocity, ForceMode.Acceleration);
					}
				}
			}
		}
		
		
		
	}
	
	
}
