/*
 * While the storm flag is set, adds up frame time and spawns the asteroid prefab once the total
 * passes spawnIterations seconds. Each spawn resets the timer.
 */
using UnityEngine;

public class AsteroidManager : MonoBehaviour {
	public bool isStormActive;
	public GameObject asteroidPrefab;
	public float timeSinceLastAsteroid;
	public float spawnIterations;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isStormActive){
			timeSinceLastAsteroid += Time.deltaTime;
			if(timeSinceLastAsteroid > spawnIterations){
				SpawnAsteroid();
			}
		}
		
	}
	
	public void SpawnAsteroid(){
		timeSinceLastAsteroid = 0;
		// Viewport y of 1.3 to 1.7 is above the top edge. Viewport x of 0.3 to 2.5 is often past
		// the right edge.
		Vector3 screenPosition = new Vector3(Random.Range(0.3f,2.5f),Random.Range(1.3f,1.7f));
		screenPosition = Camera.main.ViewportToWorldPoint(screenPosition);
		screenPosition.z = 0;
		Instantiate(asteroidPrefab,screenPosition,transform.rotation);	
	}
}
