using UnityEngine;

public class WestBoundScript : MonoBehaviour {

	public GameObject eastBound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Wraps Player 1 to the east bound's x with y and z reset to 0, moving the root's first child.
	/// </summary>
	public void OnTriggerEnter (Collider hit ){
		if(hit.gameObject.transform.root.gameObject.tag == "Player 1"){
			hit.gameObject.transform.root.GetChild(0).transform.position = new Vector3(eastBound.transform.position.x,0,0);
		}
	}
}
