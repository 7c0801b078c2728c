using UnityEngine;

/// <summary>
/// Persists across scenes and holds the versus scores and game count between matches.
/// </summary>
public class GlobalScript : MonoBehaviour {


	//variables to store the win state of players against each other
	public WrestlingGameControllerScript.WrestlingGameType currentGlobalGameType;
	public int vsP1Scr;
	public int vsP2Scr;
	public int gameNumber;
	// Use this for initialization
	void Start () {
	
		// Each new instance restarts the count at 0 and the game type at Demo.
		gameNumber = 0;
		DontDestroyOnLoad(this.gameObject);
		currentGlobalGameType = WrestlingGameControllerScript.WrestlingGameType.Demo;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
