using UnityEngine;

public class WrestlingArmScript : MonoBehaviour {

	public WrestlingMainChar2D wrestlerScript;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Only logs the tag of whatever the arm hits.
	/// </summary>
	void OnCollisionEnter2D (Collision2D coll){
		print (coll.gameObject.tag);
	}
}
