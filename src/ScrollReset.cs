using UnityEngine;

public class ScrollReset : MonoBehaviour {

	public UIScrollBar bar;
	public bool pressed = false;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    // Snaps the bar back to centre every frame unless it is being held.
	    if(!pressed)
		{
			bar.value = 0.5f;
		}
	}

	void OnPress(bool isPressed)
	{
		pressed = isPressed;
	}
}
