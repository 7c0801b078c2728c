/*
 * Chooses which in-game HUD is visible, and pauses or resumes play. SetupHUD picks one of four HUD
 * objects from ProMode and NumberOfPlayers. Pausing hides them all, and resuming restores them
 * through SetupHUD.
 */
using UnityEngine;

public class UserInterfaceController : MonoBehaviour {

	public bool ProMode = false;

	public GameObject simpleHUD;
	public GameObject proHUD;
	public GameObject simpleHUD1Player;
	public GameObject proHUD1Player;
	public GameObject introHUD;
	
	public UILabel lblConditions;
	public UILabel lblStartTitle;
	
	public GameObject goalPanel;
	public GameObject goalBanner;
	public UILabel lblGoal;
	
	public GameObject gameOverPanel;
	public GameObject gameOverBanner;
	public UILabel lblGameOver;
	
	public GameObject pauseMenu;
	
	public float currentTimeScale;
	public GameObject loadingPanel;

	public int NumberOfPlayers;
	
	// Use this for initialization
	void Start () {
		
	}
	public void SetupHUD(){
        if (ProMode) {
			simpleHUD.SetActive(false);
			// Exactly one HUD stays active. For example, with ProMode on and one player, only
			// proHUD1Player is shown.
			proHUD.SetActive(NumberOfPlayers != 1);
			simpleHUD1Player.SetActive(false);
			proHUD1Player.SetActive(NumberOfPlayers == 1);
		}
		else {
			simpleHUD.SetActive(NumberOfPlayers != 1);
			proHUD.SetActive(false);
			simpleHUD1Player.SetActive(NumberOfPlayers == 1);
			proHUD1Player.SetActive(false);
		}
	}
	public void HideHUD()
	{
		simpleHUD.SetActive(false);
		proHUD.SetActive(false);
		simpleHUD1Player.SetActive(false);
		proHUD1Player.SetActive(false);
	}
	public void LoadPauseMenu()
	{
		// The time scale in force before pausing is saved, so UnpauseMenu restores that value
		// rather than assuming normal speed.
		currentTimeScale = Time.timeScale;
		Time.timeScale = 0;
		HideHUD();
		pauseMenu.SetActive(true);

	}
	public void UnpauseMenu()
	{
		pauseMenu.SetActive(false);
		SetupHUD();
		Time.timeScale = currentTimeScale;
		
	}
	
}
