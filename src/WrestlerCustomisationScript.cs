/*
 * Dresses one wrestler from saved preferences when it starts. Start finds a ColorManagerScript if
 * none is assigned. LoadSavedCharacterAttributes then builds the per-player key prefix and
 * refreshes hair, facial hair, hair colour, skin and kit in that order. A stored 0, or an empty or
 * "random" style, means a random pick from the manager's arrays; any other stored number indexes
 * those arrays directly.
 */
using UnityEngine;

public class WrestlerCustomisationScript : MonoBehaviour {
	
	
	public SpriteRenderer[] skin;
	public SpriteRenderer[] outfit;
	
	public Color currSknClr;
	
	public ColorManagerScript colorManager;
	
	public GameObject wrestlingGameController;
	
	public Color curOutfitClr;
	
	public SpriteRenderer sprHair;
	public SpriteRenderer sprFacialHair;

	public SpriteRenderer sprBoots1;
	public SpriteRenderer sprBoots2;
	public SpriteRenderer sprShorts1;
	public SpriteRenderer sprShorts2;
	
	public bool isRandomOutfitClr;
	public bool isRandomHairClr;
	public bool isRandomSkinClr;
	public bool isRandomOutfit;
	public bool isRandomHair;
	public bool isRandomFacialHair;

	
	public int playerNumber;
	public int teamNumber;
	
	public string playerPrefKeyPrefix;
	
	public string currentHairStyle;
	public string currentFacialHairStyle;
	public int currentHairColor;
	public int currentSkinColor;
	public int currentKitColor;

	public void LoadSavedCharacterAttributes()
	{
		// The prefix joins team and player with a dash, so team 1, player 2 reads keys such as
		// "1-2SkinColor".
		playerPrefKeyPrefix =  teamNumber + "-"+ playerNumber;
		
		RefreshHair();
		RefreshFacialHair();
		// Hair colour runs after both style refreshes because it only tints renderers that already
		// have a sprite.
		RefreshHairColor ();
		RefreshSkinColor ();
		RefreshKitColor ();
	}
	
	
	
	
	public void RefreshKitColor()
	{
		// Team 0 leaves the outfit colour untouched, and any team other than 1 reads the team 2
		// key.
		if(teamNumber != 0)
		{
			if(teamNumber == 1)
			{
				currentKitColor = PlayerPrefs.GetInt("Team 01 KitColor");
			}
			else
			{
				currentKitColor = PlayerPrefs.GetInt("Team 02 KitColor");
			}
			
			// A kit colour of 0, which is also what a missing key returns, gives each team a fixed
			// colour (entry 24 or 25) rather than a random one.
			if(currentKitColor == 0)
			{
				foreach(SpriteRenderer spr in outfit)
				{
					if(teamNumber == 1)
					{
						spr.color = colorManager.cpuOutiftColours[24];
					}
					else
					{
						spr.color = colorManager.cpuOutiftColours[25];
					}
				}
				
			}
			else
			{
				Color clr = colorManager.cpuOutiftColours[currentKitColor];
				
				foreach(SpriteRenderer spr in outfit)
				{
					spr.color = clr;
				}
			}
		}
	}
	
	public void RefreshSkinColor()
	{
		currentSkinColor = PlayerPrefs.GetInt(playerPrefKeyPrefix + "SkinColor");
		if(currentSkinColor == 0)
		{
			// One random colour is drawn and applied to every skin renderer, so the body parts
			// match.
			Color rndmSknClr = colorManager.skinColours[Random.Range( 0, colorManager.skinColours.Length)];
			
			foreach(SpriteRenderer spr in skin)
			{
				spr.color = rndmSknClr;
			}
			
		}
		else
		{
			Color clr = colorManager.skinColours[currentSkinColor];
			
			foreach(SpriteRenderer spr in skin)
			{
				spr.color = clr;
			}
		}
	}
	public void RefreshHairColor()
	{
		currentHairColor = PlayerPrefs.GetInt(playerPrefKeyPrefix + "HairColor");
		if( currentHairColor == 0)
		{
			Color randomClr = 	colorManager.hairColours[Random.Range(0, colorManager.hairColours.Length)];
			
			// A renderer without a sprite keeps its current colour.
			if(sprHair.sprite)
			{
				sprHair.color = randomClr;
			}
			if(sprFacialHair.sprite)
			{
				sprFacialHair.color = randomClr;
			}
			
		}
		else
		{
			Color clr = colorManager.hairColours[currentHairColor];
			
			if(sprHair.sprite)
			{
				sprHair.color = clr;
			}
			if(sprFacialHair.sprite)
			{
				sprFacialHair.color = clr;
			}
			
		}
	}
	
	public void RefreshHair()
	{
		currentHairStyle = PlayerPrefs.GetString(playerPrefKeyPrefix +"HairStyle");
		if(currentHairStyle == string.Empty || currentHairStyle.Equals("random"))
		{
			currentHairStyle = "random";
			isRandomHair = true;
			sprHair.sprite = colorManager.hair[Random.Range(0, colorManager.hair.Length)];
		}
		else
		{
			isRandomHair = false;
			// The stored style is parsed as an integer index into colorManager.hair.
			sprHair.sprite = colorManager.hair[int.Parse(currentHairStyle)];
		}
	}
	
	
	public void RefreshFacialHair()
	{
		currentFacialHairStyle = PlayerPrefs.GetString (playerPrefKeyPrefix + "FacialHairStyle");
		if(currentFacialHairStyle == string.Empty || currentFacialHairStyle.Equals("random"))
		{
			currentFacialHairStyle = "random";
			isRandomFacialHair = true;
			sprFacialHair.sprite = colorManager.facialHair[Random.Range(0, colorManager.facialHair.Length)];
		}
		else
		{
			isRandomFacialHair = false;
			sprFacialHair.sprite = colorManager.facialHair[int.Parse(currentFacialHairStyle)];
		}
	}
	
	
	
	// Use this for initialization
	void Start () 
	{
		// An assigned colorManager skips the tag lookup; otherwise an object tagged Wrestling Game
		// Controller must exist.
		if(colorManager == null)
		{
			wrestlingGameController = GameObject.FindGameObjectWithTag("Wrestling Game Controller");
			colorManager = wrestlingGameController.GetComponent<ColorManagerScript>();
		}
		
		LoadSavedCharacterAttributes();
		
		if(isRandomOutfit)
		{
			
			// One index picks both boots, and a second index picks both shorts, so each pair
			// matches. boots2 and shorts2 need at least as many entries as boots1 and shorts1.
			int random = Random.Range(0, colorManager.boots1.Length);
			sprBoots1.sprite = colorManager.boots1[random];
			sprBoots2.sprite = colorManager.boots2[random];
			
			random = Random.Range(0, colorManager.shorts1.Length);
			sprShorts1.sprite = colorManager.shorts1[random];
			sprShorts2.sprite = colorManager.shorts2[random];
		}
		
	}
}
