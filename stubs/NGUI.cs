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

public class UIToggle : MonoBehaviour {
	public bool value;
}
