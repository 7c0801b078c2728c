/*
 * At start, fits the wrestling ring to the screen width. The posts go to fixed viewport fractions,
 * the ring parts are stretched to the distance between them, and the bounds are placed beyond both
 * screen edges.
 */
using UnityEngine;

public class WresltingSceneLayoutScript : MonoBehaviour {
	
	public Transform ringPostLeft;
	public Transform ringPostRight;
	public GameObject ringCenter;
	public GameObject ringBase;
	public Transform boundsLeft;
	public Transform boundsRight;
	// Use this for initialization
	void Start () 
    {
        // Only x comes from the viewport, at 14% and 86% of the width. Each post keeps its own y
        // and z.
        ringPostLeft.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.14f, 0, 0)).x, ringPostLeft.transform.position.y, ringPostLeft.transform.position.z);
        ringPostRight.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.86f, 0, 0)).x, ringPostRight.transform.position.y, ringPostRight.transform.position.z);

        float postDistance = Vector2.Distance(ringPostLeft.position, ringPostRight.position);
        // The scales follow the post distance. For example, posts 10 units apart give the centre
        // an x scale of 15.5.
        ringCenter.transform.localScale = new Vector3(postDistance * 1.55f, ringCenter.transform.localScale.y, ringCenter.transform.localScale.z);
        ringBase.transform.localScale = new Vector3(postDistance * 1.635f, ringBase.transform.localScale.y, ringBase.transform.localScale.z);

        // Both bounds sit 20% of a screen width outside the view and copy the left post's y and z.
        boundsLeft.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(-0.2f, 0, 0)).x, ringPostLeft.transform.position.y, ringPostLeft.transform.position.z);
        boundsRight.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(1.2f, 0, 0)).x, ringPostLeft.transform.position.y, ringPostLeft.transform.position.z);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
