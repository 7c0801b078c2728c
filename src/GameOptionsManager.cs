/*
 * Holds the menu's match choices and carries them into game scenes. Start seeds PlayerPrefs
 * defaults on first run, loads every stored option into fields and labels, keeps itself and a
 * music manager alive across scene loads, and applies the saved music state. Each Change method is
 * a button handler: it advances a label through a fixed cycle, sets the matching field and saves
 * it to PlayerPrefs. The Update...Labels methods map fields back to the same display names.
 * Start1Player and Start2Player set numberOfPlayers, then BeginGame loads the scene; match scenes
 * read the fields and call ChooseRandomBallPossesion.
 */
using UnityEngine;

public class GameOptionsManager : MonoBehaviour {

	public enum GameType {Soccer,Fighting,Football,Jetmania,Wrestling}
	/// <summary>
	/// Set to 1 or 2 by the start buttons and read by the fighting scene's Start.
	/// </summary>
	public int numberOfPlayers;
	/// <summary>
	/// Holds 1 or 2, rerolled before a soccer match and on a draw.
	/// </summary>
	public int ballSpawnSide;
	public bool isProMode;
	/// <summary>
	/// Mirrors the Music Off preference inversely: a stored 0 means music is on.
	/// </summary>
	public bool musicOn;
	
	//For Music Options
	public GameObject musicManagerPrefab;
	/// <summary>
	/// Found by tag or instantiated in Start. ToggleMusic depends on it, so it must be set before
	/// the saved music state is applied.
	/// </summary>
	public GameObject musicManager;
	public UIToggle musicToggle;
	public UIToggle proModeToggle;
	
	public GameObject loadingScreen;
	
	//For Ads
	public GameObject adManager;
	public MyAdManager adManagerScript;
	public GameObject adManagerPrefab;
	
	//Variables for game type and rules
	public GameType currentGameType;
	/// <summary>
	/// Each rule flag is saved under its own PlayerPrefs key as 0 for off and 1 for on, and is
	/// restored in Start.
	/// </summary>
	public bool isScreenWrapOn;
	public bool isChargeJumpingOn;
	public bool isTimeLimitOn;
	public bool isBallRespawnOn;
	public bool isScoreboardOn;
	public int teamSize;
	public RuleManager.BallType currentBallType;
	public RuleManager.Gravity currentGravity;
	public RuleManager.GameSpeed currentGameSpeed;
	public RuleManager.Weather currentWeather;
	public RuleManager.BallSpawnType currentSpawnType;
	
	//Labels for the advanced options
	public UILabel lblBallType;
	public UILabel lblGravity;
	public UILabel lblGameSpeed;
	public UILabel lblWeather;
	public UILabel lblSpawnType;
	public UILabel lblTeamSize;
	public UILabel lblScreenWrap;
	public UILabel lblBallSpawn;
	public UILabel lblChargeJumping;
	public UILabel lblTimeLimit;
	public UILabel lblScoreboard;
	
	// Use this for initialization
	void Start () {
		//Check to see if the game has been loaded with advanced options set
		if(PlayerPrefs.GetInt("First Load") !=4){
			// Defaults are written whenever the stored First Load marker is not 4. The marker is
			// then set to 4, so later runs keep the player's choices.
			PlayerPrefs.SetInt("Ball Type",(int)RuleManager.BallType.Ran);
			PlayerPrefs.SetInt("Gravity",(int)RuleManager.Gravity.Low);
			PlayerPrefs.SetInt("Game Speed",(int)RuleManager.GameSpeed.Fast);
			PlayerPrefs.SetInt("Weather",(int)RuleManager.Weather.Ran);
			PlayerPrefs.SetInt("Spawn Type",(int)RuleManager.BallSpawnType.Single);
			PlayerPrefs.SetInt("Team Size",5);
			PlayerPrefs.SetInt("ScoreboardOn", 1);
			PlayerPrefs.SetInt("First Load",4);
		}
		
		//Set the variables in the manager to the values stored in the Player Pref Memory
		currentBallType = (RuleManager.BallType)PlayerPrefs.GetInt("Ball Type");
		currentGravity = (RuleManager.Gravity)PlayerPrefs.GetInt("Gravity");
		currentGameSpeed = (RuleManager.GameSpeed)PlayerPrefs.GetInt("Game Speed");
		currentWeather = (RuleManager.Weather)PlayerPrefs.GetInt("Weather");
		currentSpawnType = (RuleManager.BallSpawnType)PlayerPrefs.GetInt("Spawn Type");
		teamSize = PlayerPrefs.GetInt("Team Size");
		
		// PlayerPrefs.GetInt returns 0 for a missing key. Screen wrap, charge jumping, ball
		// respawn and time limit were not seeded, so they start OFF on a fresh install, while the
		// scoreboard was seeded to 1 and starts ON.
		int screenWrap = PlayerPrefs.GetInt("ScreenWrap");
		if(screenWrap == 0){
			isScreenWrapOn = false;
			lblScreenWrap.text = "OFF";
		}else{
			isScreenWrapOn = true;
			lblScreenWrap.text = "ON";
		}
		
		int chargeJump = PlayerPrefs.GetInt("ChargeJumping");
		if(chargeJump == 0){
			isChargeJumpingOn = false;
			lblChargeJumping.text = "OFF";
		}else{
			isChargeJumpingOn = true;
			lblChargeJumping.text = "ON";
		}
		
		int ballSpawn = PlayerPrefs.GetInt("BallSpawn");
		if(ballSpawn == 0){
			isBallRespawnOn = false;
			lblBallSpawn.text = "OFF";
		}else{
			isBallRespawnOn = true;
			lblBallSpawn.text = "ON";
		}
	
		int timerOn = PlayerPrefs.GetInt("TimeLimitOn");
		if(timerOn == 0){
			isTimeLimitOn = false;
			lblTimeLimit.text = "OFF";
		}else{
			isTimeLimitOn = true;
			lblTimeLimit.text = "ON";
		}
		
		int scoreboard = PlayerPrefs.GetInt("ScoreboardOn");
		
		if(scoreboard == 0){
			isScoreboardOn = false;
			lblScoreboard.text = "OFF";
		}else{
			isScoreboardOn = true;
			lblScoreboard.text = "ON";
		}
		// Shows the raw enum name for now; UpdateBallTypeLabels below replaces it with the display
		// name.
		lblBallType.text = currentBallType.ToString();
		
		//Make this game options object persistent
		DontDestroyOnLoad(this.gameObject);
		
		//See if we already have a music manager object
		musicManager = GameObject.FindGameObjectWithTag("Music Manager");
		//if not create one here
		if(musicManager == null){
			// The new music manager is also kept across loads, so one instance carries on between
			// scenes.
			musicManager = (GameObject) Instantiate(musicManagerPrefab);
			DontDestroyOnLoad(musicManager);
		}
		
		// A missing key reads as 0, so music starts on by default; ToggleMusic both plays the
		// track and rewrites the preference.
		if(PlayerPrefs.GetInt("Music Off") == 0){
			ToggleMusic(true);
			musicToggle.value = true;
		}else{
			ToggleMusic(false);
			musicToggle.value = false;
		}
		
		// The Pro Mode On key stores 0 for on, matching ToggleProMode, so a fresh install shows
		// the toggle as on.
		if(PlayerPrefs.GetInt("Pro Mode On") == 0){
			proModeToggle.value = true;
		}else{
			proModeToggle.value = false;
		}
		
		// Refreshes the advanced-option labels from the values just loaded.
		UpdateBallTypeLabels();
		UpdateGravityLabels();
		UpdateSizeLabels();
		UpdateSpawnLabels();
		UpdateSpeedLabels();
		UpdateWeatherLabels();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//methods to for starting the game with either one or two players
	public void Start1Player(){
	
		numberOfPlayers = 1;
		BeginGame();
	}
	
	public void Start2Player(){
		numberOfPlayers = 2;
		BeginGame();
	}
	
	/// <summary>
	/// The loading screen is shown first. Soccer rolls possession before its scene loads, and
	/// Fighting loads its own scene; other game types match neither branch.
	/// </summary>
	public void BeginGame(){
		//display our loading screen
		loadingScreen.SetActive(true);
		
		//choose a random number to determine ball possession
		if(currentGameType == GameType.Soccer){
			ChooseRandomBallPossesion();
			Application.LoadLevel("Pocket Soccer Main");
		}else if(currentGameType == GameType.Fighting){
			Application.LoadLevel("Tiny Fighters Main");
		}
		
	}
	
	public void ChooseRandomBallPossesion(){
		// The integer maximum is exclusive, so the result is 1 or 2 with equal chance.
		ballSpawnSide = Random.Range(1,3);	
	}
	
	/// <summary>
	/// Saves the inverted preference, then plays or pauses the music manager's main track;
	/// musicManager must already be assigned.
	/// </summary>
	public void ToggleMusic(bool state){
		musicOn = state;
		
		if(musicOn){
			PlayerPrefs.SetInt("Music Off",0);
			musicManager.GetComponent<MusicManager>().mainMusic.Play();
		}else{
			PlayerPrefs.SetInt("Music Off",1);
			musicManager.GetComponent<MusicManager>().mainMusic.Pause();
		}
		
	}
	
	/// <summary>
	/// Stores 0 for on and 1 for off, the same convention that Start reads back.
	/// </summary>
	public void ToggleProMode(bool state){
		isProMode = state;
		
		if(isProMode){
			PlayerPrefs.SetInt("Pro Mode On",0);
		}else{
			PlayerPrefs.SetInt("Pro Mode On",1);
		}
		
	}
	
	//Methods for changing the advanced ruleset options
	//Ball Type
	public void ChangeBallType(UILabel sender){
		
		// The cycle is driven by the label's current text: Random, Soccer, USA Football,
		// Beachball, Tennis Ball, then back to Random. Soccer maps to BallType.Football and USA
		// Football to Rugby. Text outside the cycle changes nothing, but the current value is
		// still saved.
		if(sender.text.Equals("Random")){
			sender.text = "Soccer";
			currentBallType = RuleManager.BallType.Football;
		}else if(sender.text.Equals("Soccer")){
			sender.text = "USA Football";
			currentBallType = RuleManager.BallType.Rugby;
		}else if(sender.text.Equals("USA Football")){
			sender.text = "Beachball";
			currentBallType = RuleManager.BallType.Beachball;
		}else if(sender.text.Equals("Beachball")){
			sender.text = "Tennis Ball";
			currentBallType = RuleManager.BallType.Tennis;
		}else if(sender.text.Equals("Tennis Ball")){
			sender.text = "Random";
			currentBallType = RuleManager.BallType.Ran;
		}
		
		PlayerPrefs.SetInt("Ball Type",(int)currentBallType);
	}
	
	/// <summary>
	/// The inverse of ChangeBallType's mapping, used when loading; an unlisted value leaves the
	/// label as it was.
	/// </summary>
	public void UpdateBallTypeLabels(){
		if(currentBallType == RuleManager.BallType.Ran){
			lblBallType.text = "Random";
		}else if(currentBallType == RuleManager.BallType.Football){
			lblBallType.text = "Soccer";
		}else if(currentBallType == RuleManager.BallType.Rugby){
			lblBallType.text = "USA Football";
		}else if(currentBallType == RuleManager.BallType.Beachball){
			lblBallType.text = "Beachball";
		}else if(currentBallType == RuleManager.BallType.Tennis){
			lblBallType.text = "Tennis Ball";
		}
	}
	
	//Gravity
	public void ChangeGravity(UILabel sender){
		// Cycles Random, Low, Normal, High and back to Random, saving the chosen value as an int.
		if(sender.text.Equals("Random")){
			sender.text = "Low";
			currentGravity = RuleManager.Gravity.Low;
		}else if(sender.text.Equals("Low")){
			sender.text = "Normal";
			currentGravity = RuleManager.Gravity.Normal;
		}else if(sender.text.Equals("Normal")){
			sender.text = "High";
			currentGravity = RuleManager.Gravity.High;
		}else if(sender.text.Equals("High")){
			sender.text = "Random";
			currentGravity = RuleManager.Gravity.Ran;
		}
		PlayerPrefs.SetInt("Gravity",(int)currentGravity);
	}
	
	public void UpdateGravityLabels(){
		if(currentGravity == RuleManager.Gravity.Ran){
			lblGravity.text = "Random";
		}else if(currentGravity == RuleManager.Gravity.Low){
			lblGravity.text = "Low";
		}else if(currentGravity == RuleManager.Gravity.Normal){
			lblGravity.text = "Normal";
		}else if(currentGravity == RuleManager.Gravity.High){
			lblGravity.text = "High";
		}
	}
	
	//Game Speed
	public void ChangeGameSpeed(UILabel sender){
		// Cycles Random, Slow, Normal, Fast, Turbo and back to Random.
		if(sender.text.Equals("Random")){
			sender.text = "Slow";
			currentGameSpeed = RuleManager.GameSpeed.Slow;
		}else if(sender.text.Equals("Slow")){
			sender.text = "Normal";
			currentGameSpeed = RuleManager.GameSpeed.Normal;
		}else if(sender.text.Equals("Normal")){
			sender.text = "Fast";
			currentGameSpeed = RuleManager.GameSpeed.Fast;
		}else if(sender.text.Equals("Fast")){
			sender.text = "Turbo";
			currentGameSpeed = RuleManager.GameSpeed.Turbo;
		}else if(sender.text.Equals("Turbo")){
			sender.text = "Random";
			currentGameSpeed = RuleManager.GameSpeed.Ran;
		}
		PlayerPrefs.SetInt("Game Speed",(int)currentGameSpeed);
	}
	
	public void UpdateSpeedLabels(){
		if(currentGameSpeed == RuleManager.GameSpeed.Ran){
			lblGameSpeed.text = "Random";
		}else if(currentGameSpeed == RuleManager.GameSpeed.Slow){
			lblGameSpeed.text = "Slow";
		}else if(currentGameSpeed == RuleManager.GameSpeed.Normal){
			lblGameSpeed.text = "Normal";
		}else if(currentGameSpeed == RuleManager.GameSpeed.Fast){
			lblGameSpeed.text = "Fast";
		}else if(currentGameSpeed == RuleManager.GameSpeed.Turbo){
			lblGameSpeed.text = "Turbo";
		}
	}
	
	//Weather
	public void ChangeWeather(UILabel sender){
		// Cycles Random, Dry, Raining, Snowing and back to Random; the Raining and Snowing labels
		// map to Rain and Snow.
		if(sender.text.Equals("Random")){
			sender.text = "Dry";
			currentWeather = RuleManager.Weather.Dry;
		}else if(sender.text.Equals("Dry")){
			sender.text = "Raining";
			currentWeather = RuleManager.Weather.Rain;
		}else if(sender.text.Equals("Raining")){
			sender.text = "Snowing";
			currentWeather = RuleManager.Weather.Snow;
		}else if(sender.text.Equals("Snowing")){
			sender.text = "Random";
			currentWeather = RuleManager.Weather.Ran;
		}
		PlayerPrefs.SetInt("Weather",(int)currentWeather);
	}
	
	public void UpdateWeatherLabels(){
		if(currentWeather == RuleManager.Weather.Ran){
			lblWeather.text = "Random";
		}else if(currentWeather == RuleManager.Weather.Dry){
			lblWeather.text = "Dry";
		}else if(currentWeather == RuleManager.Weather.Rain){
			lblWeather.text = "Raining";
		}else if(currentWeather == RuleManager.Weather.Snow){
			lblWeather.text = "Snowing";
		}
	}
	
	//Ball Spawn Type
	public void ChangeSpawn(UILabel sender){
		// Cycles through the spawn types; the Trickle Spawn label stands for
		// BallSpawnType.Constant.
		if(sender.text.Equals("Random")){
			sender.text = "Single Spawn";
			currentSpawnType = RuleManager.BallSpawnType.Single;
		}else if(sender.text.Equals("Single Spawn")){
			sender.text = "Double Spawn";
			currentSpawnType = RuleManager.BallSpawnType.Double;
		}else if(sender.text.Equals("Double Spawn")){
			sender.text = "Multi Spawn";
			currentSpawnType = RuleManager.BallSpawnType.Multi;
		}else if(sender.text.Equals("Multi Spawn")){
			sender.text = "Trickle Spawn";
			currentSpawnType = RuleManager.BallSpawnType.Constant;
		}else if(sender.text.Equals("Trickle Spawn")){
			sender.text = "Random";
			currentSpawnType = RuleManager.BallSpawnType.Ran;
		}
		PlayerPrefs.SetInt("Spawn Type",(int)currentSpawnType);
	}
	
	public void UpdateSpawnLabels(){
		if(currentSpawnType == RuleManager.BallSpawnType.Ran){
			lblSpawnType.text = "Random";
		}else if(currentSpawnType == RuleManager.BallSpawnType.Single){
			lblSpawnType.text = "Single Spawn";
		}else if(currentSpawnType == RuleManager.BallSpawnType.Double){
			lblSpawnType.text = "Double Spawn";
		}else if(currentSpawnType == RuleManager.BallSpawnType.Multi){
			lblSpawnType.text = "Multi Spawn";
		}else if(currentSpawnType == RuleManager.BallSpawnType.Constant){
			lblSpawnType.text = "Trickle Spawn";
		}
	}
	
	//Team Size
	public void ChangeTeamSize(UILabel sender){
		// Steps the size 1 to 5 and wraps from 5 back to 1. For example, a label showing 5 becomes
		// 1 and saves 1.
		if(sender.text.Equals("1")){
			sender.text = "2";
			teamSize = 2;
		}else if(sender.text.Equals("2")){
			sender.text = "3";
			teamSize = 3;
		}else if(sender.text.Equals("3")){
			sender.text = "4";
			teamSize = 4;
		}else if(sender.text.Equals("4")){
			sender.text = "5";
			teamSize = 5;
		}else if(sender.text.Equals("5")){
			sender.text = "1";
			teamSize = 1;
		}
		PlayerPrefs.SetInt("Team Size",teamSize);
	}
	
	/// <summary>
	/// Sizes outside 1 to 5 leave the label unchanged.
	/// </summary>
	public void UpdateSizeLabels(){
		if(teamSize == 1){
			lblTeamSize.text = "1";
		}else if(teamSize == 2){
			lblTeamSize.text = "2";
		}else if(teamSize == 3){
			lblTeamSize.text = "3";
		}else if(teamSize == 4){
			lblTeamSize.text = "4";
		}else if(teamSize == 5){
			lblTeamSize.text = "5";
		}
	}
	
	//Screen Wrap
	public void ChangeScreenWrap(UILabel sender){
		// Reads the label passed in rather than lblScreenWrap. Any text other than ON switches
		// wrapping on.
		if(sender.text.Equals("ON")){
			isScreenWrapOn = false;
			sender.text = "OFF";
			PlayerPrefs.SetInt("ScreenWrap",0);
		}else{
			isScreenWrapOn = true;
			sender.text = "ON";
			PlayerPrefs.SetInt("ScreenWrap",1);
		}
	}
	
	//Charge Jump
	public void ChangeChargeJump(){
		// Any text other than ON on the label switches charge jumping on, so an unset label flips
		// to ON.
		if(lblChargeJumping.text.Equals("ON")){
			isChargeJumpingOn = false;
			lblChargeJumping.text = "OFF";
			PlayerPrefs.SetInt("ChargeJumping",0);
		}else{
			isChargeJumpingOn = true;
			lblChargeJumping.text = "ON";
			PlayerPrefs.SetInt("ChargeJumping",1);
		}
	}
	
	//Ball Respawn
	public void ChangeBallSpawn(){
		if(lblBallSpawn.text.Equals("ON")){
			isBallRespawnOn = false;
			lblBallSpawn.text = "OFF";
			PlayerPrefs.SetInt("BallSpawn",0);
		}else{
			isBallRespawnOn = true;
			lblBallSpawn.text = "ON";
			PlayerPrefs.SetInt("BallSpawn",1);
		}
	}
	
	//Match Timer
	public void ChangeTimer(){
		if(lblTimeLimit.text.Equals("ON")){
			isTimeLimitOn = false;
			lblTimeLimit.text = "OFF";
			PlayerPrefs.SetInt("TimeLimitOn",0);
		}else{
			isTimeLimitOn = true;
			lblTimeLimit.text = "ON";
			PlayerPrefs.SetInt("TimeLimitOn",1);
		}
	}
	
	/// <summary>
	/// Like the other toggles, this flips on the label text and saves 0 or 1 under ScoreboardOn.
	/// </summary>
	public void ChangeScoreboard(){
		if(lblScoreboard.text.Equals("ON")){
			isScoreboardOn = false;
			lblScoreboard.text = "OFF";
			PlayerPrefs.SetInt("ScoreboardOn",0);
		}else{
			isScoreboardOn = true;
			lblScoreboard.text = "ON";
			PlayerPrefs.SetInt("ScoreboardOn",1);
		}
	}
	
}
