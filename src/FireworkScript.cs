/*
 * Gives each spawned firework's particle system a random colour from possibleColours, draws it far
 * back on the Background layer, and destroys the object once its particles finish.
 */
using UnityEngine;

public class FireworkScript : MonoBehaviour {

	public Color[] possibleColours;


	// Use this for initialization
	void Start () {
		GetComponent<ParticleSystem>().startColor = possibleColours[Random.Range(0,possibleColours.Length)];

		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "Background";

		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = -750;
	}
	
	// Update is called once per frame
	void Update () {
		if(GetComponent<ParticleSystem>() && !GetComponent<ParticleSystem>().IsAlive()){
			Destroy(gameObject);
		}
	}
}
