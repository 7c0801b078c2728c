using UnityEngine;

public class SmoothFollow2DC: MonoBehaviour {
	
	// The target we are following
	public Transform target;
	public float smoothTime = 0.3f;
	
	private Transform thisTransform;
	private Vector2 velocity;
	private float zoomVelocity;
	
	public bool zoomToBall;
	
	
	public void Start() {
        thisTransform = transform;
    }

	// The rule managers send this when a round is scored, to zoom in on the ball.
	public void ChangeTarget(GameObject newTarget) {
		target = newTarget.transform;
		zoomToBall = true;
	}

    public void Update() {

		// When zooming, centre on the target at size 4; otherwise return to the origin at size
		// 8.76.
		if(zoomToBall)
		{
			// Smoothly follow the target
			thisTransform.position = new Vector2 (Mathf.SmoothDamp (thisTransform.position.x, target.position.x, ref velocity.x, smoothTime), Mathf.SmoothDamp (thisTransform.position.y, target.position.y, ref velocity.y, smoothTime));
			
			GetComponent<Camera>().orthographicSize = Mathf.SmoothDamp (GetComponent<Camera>().orthographicSize, 4f, ref zoomVelocity, smoothTime);
			
			
		}
		else
		{


			thisTransform.position = new Vector2 (Mathf.SmoothDamp (thisTransform.position.x, 0, ref velocity.x, smoothTime), Mathf.SmoothDamp (thisTransform.position.y, 0, ref velocity.y, smoothTime));

			
			GetComponent<Camera>().orthographicSize = Mathf.SmoothDamp (GetComponent<Camera>().orthographicSize, 8.76f, ref zoomVelocity, smoothTime);
			
		}
    }
}
