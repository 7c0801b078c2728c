using UnityEngine;

public class SliderControl : MonoBehaviour {

	
	
	public UISlider thisSlider;

	// Use this for initialization
	void Start () {
		thisSlider = GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	void Update () {
		// Caps the slider at its midpoint; anything above 0.5 snaps back each frame.
		if(thisSlider.value > 0.5f)
		{
			thisSlider.value = 0.5f;
		}
	}
}
