using UnityEngine;

public class BoundsSetupScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Places this object at the top centre of the camera view, whatever the screen size or
		// aspect.
		transform.position = Camera.main.ViewportToWorldPoint(new Vector3(.5f,1,0));
	}

	// Update is called once per frame
	void Update () {
		 
	}
}
