using UnityEngine;

/// <summary>
/// The colours and sprites that wrestlers are dressed from.
/// </summary>
public class ColorManagerScript : MonoBehaviour {
	public Color[] cpuOutiftColours;
	public Color[] skinColours;
	public Color[] hairColours;

	public Sprite[] hair;
	public Sprite[] facialHair;
	public Sprite[] boots1;
	public Sprite[] boots2;
	public Sprite[] shorts1;
	public Sprite[] shorts2;
}
