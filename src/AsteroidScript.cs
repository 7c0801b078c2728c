/*
 * Launches the asteroid diagonally down and left. On its first collision it spawns a blast one
 * unit below, stops its particles and removes its collider and rigidbody, so it cannot hit
 * anything again.
 */
using UnityEngine;

public class AsteroidScript : MonoBehaviour {
	public GameObject blastPrefab;
	public int speed;

	// Use this for initialization
	void Start () {
	GetComponent<Rigidbody2D>().velocity = new Vector2(-speed,-speed);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter2D(Collision2D collision){
		Instantiate(blastPrefab,new Vector3(transform.position.x,transform.position.y-1,0),transform.rotation);
		GetComponent<ParticleSystem>().Stop();
		Destroy(GetComponent<Collider2D>());
		Destroy(GetComponent<Rigidbody2D>());
	}
}
