/*
 * Fills the knockout label with a player's name and makes it visible.
 */
using UnityEngine;

public class BoxingGameController : MonoBehaviour {
	public UILabel lblKO;

	public void ShowKOLabel(string player){
		lblKO.text = player + " is knocked out!";
		lblKO.gameObject.SetActive(true);
	}
}
