/*
 * Runs one round of the fighting game. Start reads the player count and pro mode from the
 * persistent options object, finds or creates the score keeper, and hands player 2 to the CPU when
 * there is one player. It then rolls speed, legs, gravity and weather and shows them on the HUD.
 * FixedUpdate counts matchTime down and calls GameDraw at zero. PlayerDeath feeds PlayerScored,
 * which moves the round from Playing to Scored or GameOver. currentState is the shared gate: only
 * a Playing round can time out or score, and Update reacts to Scored and GameOver. Reset, Rematch
 * and LoadTitleMenu leave the round by loading a scene.
 */
using UnityEngine;

public class FightingRuleManager : MonoBehaviour {
	/// <summary>
	/// Start moves straight to Playing. FixedUpdate and PlayerScored act only in Playing, so any
	/// other state freezes the round's outcome.
	/// </summary>
	public enum GameState { Intro , Playing , Scored , Draw , GameOver }

	public enum Gravity { Normal , Low , High }

	public enum Weather { Dry , Rain , Snow }

	public enum GameSpeed {Normal , Fast, Turbo, Slow}

	/// <summary>
	/// Taken from the options object when one exists, otherwise the inspector value stays. A value
	/// of 1 turns the player 2 side into the CPU.
	/// </summary>
	public int numberOfPlayers;
	
	//Game States and Abilities
	public GameState currentState;
	public bool proMode;
	public bool endlessMode;
	public bool LongLegs;
	public Gravity currentGravity;
	public Weather currentWeather;
	public GameSpeed currentGameSpeed;

	/// <summary>
	/// Round length in seconds, compared against the whole seconds elapsed since the scene loaded.
	/// </summary>
	public int matchTime;

	/// <summary>
	/// Both character arrays are filled outside this class. Every entry must carry a
	/// MainCharacter3D, because each setup loop fetches one from it.
	/// </summary>
	public GameObject[] player1Players;
	public GameObject[] player2Players;
	public GameObject[] player1Buttons;
	public GameObject[] player2Buttons;

	public string player1Name;
	public string player2Name;

	public Scoreboard scoreBoard;
	public WeatherManager weatherManager;
	public ScoreManager scoreManager;
	public GameObject scoreManagerPrefab;
	public GameObject fireworkPrefab;
	public UserInterfaceController interfaceController;

	public string conditionString;

	public TeamManagerScript teamManager;

	public GameOptionsManager gameOptionsManager;

	/// <summary>
	/// Knock-off counts per side; when one side reaches exactly 4, PlayerDeath gives the round to
	/// the other side.
	/// </summary>
	public int player1Deaths;
	public int player2Deaths;

	private void Start(){
		Everyplay.StartRecording();

		Application.targetFrameRate = 60;

		// The options object survives from the menu scene. When this scene starts without it,
		// numberOfPlayers and proMode keep their inspector values.
		GameObject optionsObject =  GameObject.FindGameObjectWithTag("Game Options Manager");
		if(optionsObject){
			gameOptionsManager = optionsObject.GetComponent<GameOptionsManager>();

			numberOfPlayers = gameOptionsManager.numberOfPlayers;
			proMode = gameOptionsManager.isProMode;
		}

		// The HUD layout depends on these two values, so they are pushed before SetupHUD runs.
		interfaceController.ProMode = proMode;
		interfaceController.NumberOfPlayers = numberOfPlayers;
		interfaceController.SetupHUD();

		currentState = GameState.Playing;

		// An existing tagged Score Manager is reused, so running scores are read from it. The
		// prefab is only instantiated when none is found.
		GameObject scoreManagerObject = GameObject.FindGameObjectWithTag("Score Manager");
		if(scoreManagerObject == null){
			scoreManagerObject = (GameObject)Instantiate(scoreManagerPrefab);
		}
		
		scoreManager = scoreManagerObject.GetComponent<ScoreManager>();
		RefreshScoreboard();

		player1Buttons = GameObject.FindGameObjectsWithTag("Player 1 Buttons");
		player2Buttons = GameObject.FindGameObjectsWithTag("Player 2 Buttons");

		//if we're playing 1 player
		if(numberOfPlayers == 1){
			// With one player, the second side is named CPU, its buttons are hidden and its
			// characters are flagged isCPU. Any other count gives two human sides.
			player2Name = "CPU";
			//turn off the player 2 buttons
			foreach(GameObject button in player2Buttons){
				button.SetActive(false);
			}
			//tell the cpu players that they are cpu
			foreach(GameObject p in player2Players){
				p.GetComponent<MainCharacter3D>().isCPU = true;
			}
		}else{
			player2Name = "Player 2";
		}

		player1Name = "Player 1";

		// Order matters: SetupGravity reads LongLegs, so SetupLegMode must run first. The
		// condition string below also reads the labels that these four calls write.
		SetupGameSpeed();
		SetupLegMode();
		SetupGravity();
		SetupWeather();


		conditionString = scoreBoard.lblWeather.text + " - " + scoreBoard.lblGravity.text + " - " + scoreBoard.lblSpeed.text;
		interfaceController.lblConditions.text = conditionString;

		int p1Score = scoreManager.player1Score;
		int p2Score = scoreManager.player2Score;

		// The start banner is chosen from the carried-over scores, and the first matching case
		// wins. 0-0 gives the opening text and equal scores the even text. A side at 0 against
		// more than 2 is being thrashed; otherwise the leader is named. In one-player mode, 0-3
		// reads CPU is thrashing Player 1!, while 0-2 only reads CPU is in the lead!
		if(p1Score == 0 && p2Score == 0){
			interfaceController.lblStartTitle.text = "First to 5 wins!";
		}else if(p1Score == p2Score){
			interfaceController.lblStartTitle.text = "Both teams are even!";
		}else if(p1Score == 0 && p2Score > 2){
			interfaceController.lblStartTitle.text = player2Name + " is thrashing " + player1Name + "!";
		}else if(p2Score == 0 && p1Score > 2){
			interfaceController.lblStartTitle.text = player1Name + " is thrashing " + player2Name + "!";
		}else if(p1Score > p2Score){
			interfaceController.lblStartTitle.text = player1Name + " is in the lead!";
		}else if(p2Score > p1Score){
			interfaceController.lblStartTitle.text = player2Name + " is in the lead!";
		}

		scoreBoard.lblPlayer1.text = player1Name;
		scoreBoard.lblPlayer2.text = player2Name;
		
	}

	public void SetupWeather(){

		// Integer Random.Range excludes its maximum, so 0, 1 and 2 are equally likely: Dry, Rain
		// and Snow each come up about one time in three.
		currentWeather = (Weather)Random.Range(0,3);

		if(currentWeather == Weather.Rain){
			weatherManager.SetRaining();
			
			scoreBoard.lblWeather.text = "Raining";
			
		}else if(currentWeather == Weather.Snow){
			weatherManager.SetSnowing();
			
			scoreBoard.lblWeather.text = "Snowing";
		}else if(currentWeather == Weather.Dry){
			weatherManager.SetDry();
			
			scoreBoard.lblWeather.text = "Dry";
		}

	}

	/// <summary>
	/// Applies the LongLegs flag to every character on both sides and names it on the scoreboard.
	/// The flag is cleared on entry, so each call applies regular legs.
	/// </summary>
	public void SetupLegMode(){

		LongLegs = false;

		if(LongLegs){
			foreach(GameObject p in player1Players){
				p.GetComponent<MainCharacter3D>().SetLongLegs(true);
			}
			
			foreach(GameObject p in player2Players){
				p.GetComponent<MainCharacter3D>().SetLongLegs(true);
			}
			scoreBoard.lblLegs.text = "Long Legs";
		}else{
			foreach(GameObject p in player1Players){
				p.GetComponent<MainCharacter3D>().SetLongLegs(false);
			}
			
			foreach(GameObject p in player2Players){
				p.GetComponent<MainCharacter3D>().SetLongLegs(false);
			}
			scoreBoard.lblLegs.text = "Regular Legs";
		}

	}


	public void SetupGameSpeed(){
		// 30 of the 100 possible values pass, so roughly 30% of rounds roll a random speed and the
		// rest stay Normal.
		if(Random.Range(0,100) < 30){
			currentGameSpeed = (GameSpeed)Random.Range(0,5);
		}else{
			currentGameSpeed = GameSpeed.Normal;
		}




		// Sets the global time scale, which also scales physics and timed calls: Normal gives
		// 1.25, Slow 0.75, Fast 1.75, and any other value 2.25.
		if(currentGameSpeed == GameSpeed.Normal){
			Time.timeScale = 1.25f;
			scoreBoard.lblSpeed.text = "Normal Speed";
		}else if(currentGameSpeed == GameSpeed.Slow){
			Time.timeScale = 0.75f;
			scoreBoard.lblSpeed.text = "Low Speed";
		}else if(currentGameSpeed == GameSpeed.Fast){
			Time.timeScale = 1.75f;
			scoreBoard.lblSpeed.text = "High Speed";
		}else{
			Time.timeScale = 2.25f;
			scoreBoard.lblSpeed.text = "Turbo Speed";
		}
	}


	public void SetupGravity(){
		// This uses the same 30% roll as the speed, and the random pick of 0 to 2 can itself land
		// on Normal. So Normal gravity comes up in about 0.7 + 0.3 / 3 = 80% of rounds.
		if(Random.Range(0,100) < 30){
			currentGravity = (Gravity)Random.Range(0,3);
		}else{
			currentGravity = Gravity.Normal;
		}

		if(currentGravity == Gravity.Normal){
			// Only the vertical axis changes: -9.81 for normal, -3.81 for low and -13.81 for high.
			Physics.gravity = new Vector3(0, -9.81f, 0);
			scoreBoard.lblGravity.text = "Normal Gravity";
		}else if(currentGravity == Gravity.Low){
			Physics.gravity = new Vector3(0, -3.81f, 0);
			scoreBoard.lblGravity.text = "Low Gravity";
		}else if(currentGravity == Gravity.High){
			Physics.gravity = new Vector3(0, -13.81f, 0);

			scoreBoard.lblGravity.text = "High Gravity";

			if(LongLegs){
				foreach(GameObject p in player1Players){
					p.GetComponent<MainCharacter3D>().springStrength = 30;
				}
				
				foreach(GameObject p in player2Players){
					p.GetComponent<MainCharacter3D>().springStrength = 30;
				}
			}else{
				foreach(GameObject p in player1Players){
					p.GetComponent<MainCharacter3D>().springStrength = 30;
				}
				
				foreach(GameObject p in player2Players){
					p.GetComponent<MainCharacter3D>().springStrength = 30;
				}
			}

		}
	}


	private void FixedUpdate(){

		if(currentState == GameState.Playing){
			// Time.timeSinceLevelLoad runs on scaled time, so the speed setting also speeds up the
			// countdown. With matchTime 90 and 30.7 s elapsed, the int cast gives 90 - 30 = 60
			// secs.
			int timeLeft = matchTime - (int)Time.timeSinceLevelLoad;

			if(timeLeft > 0){
				scoreBoard.lblTimeLeft.text = timeLeft.ToString() + " secs";
			}else{
				// GameDraw leaves the Playing state, so the draw fires only once.
				GameDraw();
			}
		}





	}

	private void Update(){

		// About one frame in twenty does this work. Fireworks appear only after GameOver, with at
		// most five alive at once.
		if(Random.Range(0,100) < 5){

			GameObject[] fireworks = GameObject.FindGameObjectsWithTag("Firework");

			if(currentState == GameState.GameOver && fireworks.Length < 5){
				GameObject f = (GameObject)Instantiate(fireworkPrefab);
				// The integer ranges give x from -18 to 17 and y from 0 to 8, at z of -10.
				f.transform.position = new Vector3(Random.Range(-18, 18), Random.Range(0, 9), -10);
			
			}
		}

		// While Scored, the time scale is forced to half speed every frame, overriding the speed
		// chosen in SetupGameSpeed.
		if(currentState == GameState.Scored){

			Time.timeScale = 0.5f;
		}
	}

	public void Reset(){
		// Reloads the fight scene without touching the scores held by the score keeper.
		interfaceController.loadingPanel.SetActive(true);

		Application.LoadLevel("Tiny Fighters Main");
	}

	public void Rematch(){
		interfaceController.loadingPanel.SetActive(true);

		// Scores are zeroed before the reload, so the next Start reads 0-0 from the score keeper.
		scoreManager.player1Score = 0;
		scoreManager.player2Score = 0;

		GameObject mm = GameObject.FindGameObjectWithTag("Music Manager");
		// Music restarts only when a music manager exists and either there is no options object or
		// music is switched on.
		if(mm)
		if(!gameOptionsManager || gameOptionsManager.musicOn) mm.GetComponent<MusicManager>().PlayMainMusic();

		Application.LoadLevel("Tiny Fighters Main");
	}

	public void ViewReplay(){
		Everyplay.PlayLastRecording();
	}

	public void LoadTitleMenu(){
		interfaceController.loadingPanel.SetActive(true);
		// Restores the Normal time scale used by SetupGameSpeed, since a Scored round leaves it at
		// 0.5.
		Time.timeScale = 1.25f;

		scoreManager.player1Score = 0;
		scoreManager.player2Score = 0;
		if(gameOptionsManager) Destroy(gameOptionsManager.gameObject);

		GameObject mm = GameObject.FindGameObjectWithTag("Music Manager");
		// Unlike Rematch, this starts the main music without checking musicOn.
		if(mm)
			mm.GetComponent<MusicManager>().PlayMainMusic();

		Application.LoadLevel("Tiny Fighters Title");
	}

	public void GameDraw(){
		// Invoke counts in scaled time, so recording stops 1.5 s of game time after the draw.
		Invoke("StopRecording", 1.5f);
		currentState = GameState.Draw;

		// This re-rolls the possession side stored on the shared options object, when there is one.
		if(gameOptionsManager) gameOptionsManager.ChooseRandomBallPossesion();

		interfaceController.goalBanner.GetComponent<UISprite>().color = Color.white;
		interfaceController.lblGoal.text = "Draw";
		interfaceController.goalPanel.SetActive(true);
	}

	public void StopRecording(){
		Everyplay.StopRecording();
	}

	/// <summary>
	/// Called with the ball to follow and the scoring side: 1 means player 1, and any other number
	/// means player 2. Only a Playing round is scored, so repeat calls in the same round just
	/// schedule another StopRecording.
	/// </summary>
	public void PlayerScored(GameObject ball, int scorer){
		Invoke("StopRecording", 1.5f);

		if(currentState == GameState.Playing){
			currentState = GameState.Scored;

			Camera.main.gameObject.SendMessage("ChangeTarget",ball);

			if(scorer == 1){
				interfaceController.lblGoal.text = player1Name + " wins the round";
				interfaceController.goalBanner.GetComponent<UISprite>().color = teamManager.Player1KitColor;
				interfaceController.gameOverBanner.GetComponent<UISprite>().color = teamManager.Player1KitColor;
				scoreManager.player1Score ++;		
			}else{
				interfaceController.lblGoal.text = player2Name + " wins the round";
				interfaceController.goalBanner.GetComponent<UISprite>().color = teamManager.Player2KitColor;
				interfaceController.gameOverBanner.GetComponent<UISprite>().color = teamManager.Player2KitColor;
				scoreManager.player2Score ++;
			}

			// When the score keeper reports a win, the game-over panel is shown instead of the
			// goal panel and the higher score is named. Equal scores fall through to the player 2
			// text.
			if(scoreManager.CheckWinConditions()){
				currentState = GameState.GameOver;
				
				interfaceController.gameOverPanel.SetActive(true);

				GameObject mm = GameObject.FindGameObjectWithTag("Music Manager");
				if(mm)
					mm.GetComponent<MusicManager>().PlayWinMusic();

				if(scoreManager.player1Score > scoreManager.player2Score){
					interfaceController.lblGameOver.text = player1Name + " wins!!!";
				}else{
					interfaceController.lblGameOver.text = player2Name + " wins!!!";
				}
			}else{
				interfaceController.goalPanel.SetActive(true);
			}
			// The scoreboard is refreshed after the increment in both outcomes.
			RefreshScoreboard();
		}
	}

	//method to be called when a player is knocked off
	public void PlayerDeath(int playerNumber,GameObject player){

		// Deaths are not reset in this class. The == 4 test fires only once per side, and player 1
		// is checked first. The dead character is passed on as the camera target.
		if(playerNumber == 1) player1Deaths += 1;
		else player2Deaths += 1;

		if(player1Deaths == 4) PlayerScored(player,2);
		else if(player2Deaths == 4) PlayerScored(player,1);
	}

	public void RefreshScoreboard(){
		scoreBoard.lblPlayer1Score.text = scoreManager.player1Score.ToString();
		scoreBoard.lblPlayer2Score.text = scoreManager.player2Score.ToString();
	}
}
