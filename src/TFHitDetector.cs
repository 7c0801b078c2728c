/*
 * Turns 3D collisions between the two players' body parts into damage and blood effects, in every
 * game type except Jetpack. Both colliders are resolved to their root objects, which must carry
 * MainCharacter3D. Nothing happens when both roots share a tag or when either character is already
 * dead.
 */
using UnityEngine;

public class TFHitDetector : MonoBehaviour {
	
	public GameObject bloodParticleEffect;
	public Ground3D.Gametype currentGameType;
	public AudioSource collideSound;

	// Use this for initialization
	void Start () {

	}
	private void OnCollisionEnter2D(Collision2D collision)
	{
	}
	
	// Update is called once per frame
	void Update () {
	}
	private void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.gameObject.transform.root.tag == "Player 1" || collision.collider.gameObject.transform.root.tag == "Player 2"){





			GameObject otherGO = collision.collider.gameObject.transform.root.gameObject;
			GameObject thisGO = gameObject.transform.root.gameObject;

			if(currentGameType != Ground3D.Gametype.Jetpack)
			{


				if(otherGO.tag != thisGO.tag){
					if(otherGO.GetComponent<MainCharacter3D>().isDead == false && thisGO.GetComponent<MainCharacter3D>().isDead == false){


						// A hit from one of these named leg parts always costs this side 5 points,
						// whatever the impact speed.
						if(collision.collider.gameObject.name == "Leg 02 - Leg" || collision.collider.gameObject.name == "Leg 02 - Leg Long Nude") {

							gameObject.transform.root.SendMessage("Damage", 5.0f);
							foreach(ContactPoint contact in collision.contacts) {
								Instantiate(bloodParticleEffect, contact.point, Quaternion.identity);
							}

						}
						else if(collision.relativeVelocity.magnitude > 6.0f){

							foreach(ContactPoint contact in collision.contacts) {
								Instantiate(bloodParticleEffect, contact.point, Quaternion.identity);
							}
							gameObject.transform.root.SendMessage("Damage", otherGO.GetComponent<MainCharacter3D>().Skeleton.velocity.magnitude);
							collision.gameObject.transform.root.SendMessage("Damage", thisGO.GetComponent<MainCharacter3D>().Skeleton.velocity.magnitude);
						}

					}
				}
			}

		}
	}
	private void OnCollisionStay(Collision collision)
	{

	}
}
