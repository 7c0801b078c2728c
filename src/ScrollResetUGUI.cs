/*
 * Holds the slider at its midpoint, 0.5, on every frame except while OnPress reports that it is
 * held down.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollResetUGUI : MonoBehaviour {

    public Slider bar;
    public bool pressed = false;
    private void Start()
    {

    }
    private void Update () {
        if (!pressed)
        {
            bar.value = 0.5f;
        }
    }

	public void OnPress (bool isPressed) {

		pressed = isPressed;

	}
}
