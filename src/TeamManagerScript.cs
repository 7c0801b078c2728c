/*
 * At scene start, caps the frame rate at 60 and paints every object tagged Player 1 or Player 2
 * with its team's kit colour through that object's CharacterCustomizationManager.
 */
using UnityEngine;

public class TeamManagerScript : MonoBehaviour 
{
	
	public Sprite[] HairStyles;
	public Sprite[] Beards;
	
	public Color[] RandomColors;
	
	public GameObject[] Player1Players;
	public GameObject[] Player2Players;
	
	public Color Player1KitColor;
	public Color Player2KitColor;
	
	// Use this for initialization
	void Start () 
	{
		Application.targetFrameRate = 60;
		// Tagged objects are gathered only once, in Start, so players that appear later keep their
		// default kit.
		Player1Players = GameObject.FindGameObjectsWithTag("Player 1");
		Player2Players = GameObject.FindGameObjectsWithTag("Player 2");
		
		foreach(GameObject player in Player1Players)
		{
			CharacterCustomizationManager CCM = player.GetComponent<CharacterCustomizationManager>();
			CCM.SetKitColor (Player1KitColor);
		}
		
		foreach(GameObject player in Player2Players)
		{
            CharacterCustomizationManager CCM = player.GetComponent<CharacterCustomizationManager>();
            CCM.SetKitColor(Player2KitColor);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
