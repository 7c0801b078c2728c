/*
 * Each frame, points this sprite at goToTrack. When the target leaves the main camera's view, the
 * sprite is shown pinned to the screen edge.
 */
using UnityEngine;

public class Tracker : MonoBehaviour
{

	public GameObject goToTrack;
	
	// Update is called once per frame
	void Update ()
	{
		//CALCULATE ANGLE
		float angle = Mathf.Atan2(goToTrack.transform.position.y - transform.position.y, goToTrack.transform.position.x - transform.position.x);
		float angleInDeg = Mathf.Rad2Deg * angle;
		transform.rotation = Quaternion.Euler(0, 0, angleInDeg);
		
		
		Vector3 viewportPos = Camera.main.WorldToViewportPoint(goToTrack.transform.position);
		
		// The 0.01 margin keeps the marker hidden while the target sits just past the edge. Once
		// shown, the marker is clamped to 0.01–0.99 of the viewport.
		if(viewportPos.x > -0.01f && viewportPos.x < 1.01f && viewportPos.y > -0.01f && viewportPos.y < 1.01f)
		{
			GetComponent<SpriteRenderer>().enabled = false;
		}
		else
		{
			GetComponent<SpriteRenderer>().enabled = true;
			viewportPos.x = Mathf.Clamp(viewportPos.x, 0.01f, 0.99f);
			viewportPos.y = Mathf.Clamp(viewportPos.y, 0.01f, 0.99f);
			transform.position = Camera.main.ViewportToWorldPoint(viewportPos);
		}
		
	}
}
