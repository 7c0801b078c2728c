/*
 * Applies a weather look to the scene. Rain or snow sets the friction of the player physics
 * material, toggles the particle objects, and recolours the sky and every object tagged Cloud.
 * They also swap the ground's sprite, colour and physics material, while SetDry changes only
 * friction.
 */
using UnityEngine;



public class WeatherManager : MonoBehaviour {

	public Color rainSkyColor;
	public Color rainCloudColor;
	public Color rainGroundColor;
	public PhysicsMaterial2D rainMaterial;
	
	public Color snowSkyColor;
	public Color snowCloudColor;
	public Color snowGroundColor;
	public PhysicsMaterial2D snowMaterial;

	public Sprite dryGroundSprite;
	public Sprite snowGroundSprite;
	public GameObject groundPlane;
	public GameObject snowParticles;
	public GameObject rainParticles;
    public PhysicsMaterial2D playerMaterial;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Rain keeps the dry ground sprite and snow shows the snow sprite, each with its own ground
	/// colour; they also differ in material, friction, particles and sky.
	/// </summary>
	public void SetRaining(){
        // playerMaterial is a material asset shared by every collider that references it, so this
        // friction value reaches all of them at once.
        playerMaterial.friction = 0.05f;
        snowParticles.SetActive(false);
		rainParticles.SetActive(true);
		
		Camera.main.backgroundColor = rainSkyColor;
		// Clouds are found by tag at call time, so only clouds already in the scene are
		// recoloured.
		GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");
		foreach(GameObject cloud in clouds){
			cloud.GetComponent<SpriteRenderer>().color = rainCloudColor;
		}

		groundPlane.GetComponent<SpriteRenderer>().sprite = dryGroundSprite;
		groundPlane.GetComponent<SpriteRenderer>().color = rainGroundColor;
		groundPlane.GetComponent<Collider2D>().sharedMaterial = rainMaterial;

	}
	public void SetSnowing(){
        playerMaterial.friction = 0f;
		snowParticles.SetActive(true);
		rainParticles.SetActive(false);
		
		Camera.main.backgroundColor = snowSkyColor;
		GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");
		foreach(GameObject cloud in clouds){
			cloud.GetComponent<SpriteRenderer>().color = snowCloudColor;
		}

		groundPlane.GetComponent<SpriteRenderer>().sprite = snowGroundSprite;
		groundPlane.GetComponent<SpriteRenderer>().color = snowGroundColor;
		groundPlane.GetComponent<Collider2D>().sharedMaterial = snowMaterial;

	}
    /// <summary>
    /// Only friction changes here. Particles, colours and ground keep whatever the last rain or
    /// snow call set.
    /// </summary>
    public void SetDry() {
        playerMaterial.friction = 0.4f;
    }
	void Update () {
	
	}
}
