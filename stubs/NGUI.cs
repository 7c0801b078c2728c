// Stand-in for the NGUI widgets that the scripts use: each holds the value the scripts read and
// write, and draws nothing.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public Color color = Color.white;
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UIScrollBar : MonoBehaviour {
	public float value;
}

// Calls onChange, as the scene's change handlers, whenever the value changes.
public class UIToggle : MonoBehaviour {
	public System.Action<bool> onChange;
	bool state;

	public bool value {
		get => state;
		set {
			if(value != state){
				state = value;
				onChange?.Invoke(value);
			}
		}
	}
}
