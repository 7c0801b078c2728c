using UnityEngine;

public class StarScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// A random viewport point puts the star somewhere on screen; z is flattened to 0 after
		// conversion.
		Vector3 rndPosition = new Vector3(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
		rndPosition = Camera.main.ViewportToWorldPoint(rndPosition);
		rndPosition = new Vector3(rndPosition.x,rndPosition.y,0.0f);
		transform.position = rndPosition;

		// Uniform size between 0.1 and 0.6, kept flat on z.
		float scale = Random.Range (0.1f, 0.6f);
		transform.localScale = new Vector3(scale, scale, 1);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
