/*
 * On start, pushes every object tagged Player 1 or Player 2 away from a point five units below
 * this object. The push is strongest near that point and falls off linearly to zero at range.
 */
using UnityEngine;

public class AsteroidExplosionScript : MonoBehaviour {
	public float force;
	public float range;	
	// Use this for initialization
	void Start () {
		GameObject[] objPlayer01 = GameObject.FindGameObjectsWithTag("Player 1");
		foreach(GameObject foundObject  in objPlayer01)
		{
			AddExplosionForce(foundObject.GetComponent<Rigidbody2D>(),force,new Vector3(transform.position.x,transform.position.y-5.0f,0),range);

		}
		GameObject[] objPlayer02 = GameObject.FindGameObjectsWithTag("Player 2");
		foreach(GameObject foundObject  in objPlayer02)
		{
			AddExplosionForce(foundObject.GetComponent<Rigidbody2D>(),force,new Vector3(transform.position.x,transform.position.y-5.0f,0),range);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static void AddExplosionForce (Rigidbody2D body, float expForce, Vector3 expPosition, float expRadius) {
		Vector3 lVec = body.transform.position - expPosition;
		
		var lMag = lVec.magnitude;
		// Linear falloff, clamped below at zero so distant bodies are never pulled inward. For
		// example, with expRadius 10 a body 4 units away gets scale 0.6, and one at 10 or more
		// gets 0.
		var lFScale = (1 - (lMag / expRadius));
		if(lFScale <= 0f){
			lFScale = 0f;
		}
		body.AddForce((lVec.normalized * expForce) * lFScale); 
	}
}
