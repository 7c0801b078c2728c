/*
 * Tints every listed kit sprite of a fighter with one colour.
 */
using UnityEngine;

public class CharacterCustomizationManager : MonoBehaviour {
	public SpriteRenderer[] kitSprites;

	public void SetKitColor(Color kitColor){
		foreach(SpriteRenderer spr in kitSprites){
			spr.color = kitColor;
		}
	}
}
