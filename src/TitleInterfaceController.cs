/*
 * Switches the title screen between its title, settings and customise panels and their cameras. It
 * also opens external pages, and unlocks the customise button once an upgrade flag is stored in
 * PlayerPrefs.
 */
using UnityEngine;

public class TitleInterfaceController : MonoBehaviour {

	public GameObject titlePanel;
	public GameObject settingsPanel;
	public GameObject customizePanel;
	public GameObject customizeCamera;
	public GameObject mainCamera;

	public GameObject nguiCamera;

	public bool hasUpgraded;
	public GameObject btnCustomize;
	public GameObject btnUpgrade;
	public GameObject lblUpgradeDetails;
	// Use this for initialization
	void Start () {

		// A missing key reads as 0, so a fresh install starts without the upgrade. Any nonzero
		// stored value replays UpgradeComplete.
		int hasUpgradedInt = PlayerPrefs.GetInt ("Has Upgraded");
		if (hasUpgradedInt == 0)
        {
			hasUpgraded = false;
		} else {
			hasUpgraded = true;
			UpgradeComplete ();
		}
	}

	public void LoadSettings()
	{
		titlePanel.SetActive(false);		
		settingsPanel.SetActive(true);
	}
	public void LoadTitle()
	{
		titlePanel.SetActive(true);		
		settingsPanel.SetActive(false);
		mainCamera.SetActive(true);
		customizePanel.SetActive(false);
		customizeCamera.SetActive(false);
		// Turning nguiCamera off and straight back on makes its components run their disable and
		// enable steps again.
		nguiCamera.SetActive(false);
		nguiCamera.SetActive(true);
	}
	public void LoadCustomizeOptions()
	{
		titlePanel.SetActive(false);		
		settingsPanel.SetActive(false);
		mainCamera.SetActive(false);
		customizePanel.SetActive(true);
		customizeCamera.SetActive(true);
		nguiCamera.SetActive(false);
		nguiCamera.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void LoadEveryplay(){
		Everyplay.Show ();
	}
	public void LoadFacebook(){
		Application.OpenURL ("https://www.facebook.com/pages/Example-Games/100000000000000");
	}
	public void LoadTwitter(){
		Application.OpenURL ("https://twitter.com/EXAMPLE_GAMES");
	}

	/// <summary>
	/// Start also calls this when the flag is already set, so the same value is simply written
	/// again. btnCustomize is cycled off and on after its collider is enabled.
	/// </summary>
	public void UpgradeComplete(){
		PlayerPrefs.SetInt ("Has Upgraded", 1);
		hasUpgraded = true;
		btnCustomize.GetComponent<BoxCollider> ().enabled = true;
		btnCustomize.SetActive (false);
		btnCustomize.SetActive (true);
		btnUpgrade.SetActive (false);
		lblUpgradeDetails.SetActive (false);



	}
}
