// The start: the engine's part for the level named by the argument (default: the fighting title).
// It runs frames, makes a player's inputs and prints what the labels, scores and levels become.
using System;
using System.Linq;
using UnityEngine;

// A name that matches none of the four constants in Levels builds nothing, which leaves the host
// an empty scene to run.
string level = args.Length > 0 ? args[0] : Levels.Title;
// Engine calls this at the end of a frame in which a load is pending, after destroying every
// object not kept across loads.
Engine.LevelLoader = Levels.Build;

// Each frame advances game time by 1/60 s at a time scale of 1, so Play(60) is one second of play.
void Play(int frames){
	for(int i = 0; i < frames; i++){
		Engine.Frame(1f / 60);
	}
}

void Show(string what, object value){
	Console.WriteLine(what + ": " + value);
}

void PlayFight(){
	FightingRuleManager rules = Levels.fight;
	Show("Conditions", rules.interfaceController.lblConditions.text);
	Show("Start title", rules.interfaceController.lblStartTitle.text);
	// Player 1's first fighter kicks each of player 2's fighters until it is knocked out.
	foreach(GameObject fighter in rules.player2Players){
		// No frames run between kicks; each pass is one body-and-leg collision.
		while(!fighter.GetComponent<MainCharacter3D>().isDead){
			Levels.Kick(rules.player1Players[0], fighter);
		}
		Show(fighter.name + " knocked out, player 2 knockouts", rules.player2Deaths);
	}
	Play(10);
	Show("Goal panel", rules.interfaceController.goalPanel.activeSelf + " - " + rules.interfaceController.lblGoal.text);
	Show("Scoreboard", rules.scoreBoard.lblPlayer1.text + " " + rules.scoreBoard.lblPlayer1Score.text + " - " + rules.scoreBoard.lblPlayer2Score.text + " " + rules.scoreBoard.lblPlayer2.text);
	Console.WriteLine("Next round");
	// The prints below read Levels.fight again rather than rules, because a rebuilt level gives
	// that field a new manager while rules keeps the old one.
	rules.Reset();
	Play(2);
	Show("Level", Application.loadedLevelName);
	Show("Start title", Levels.fight.interfaceController.lblStartTitle.text);
	Console.WriteLine("Rematch");
	Levels.fight.Rematch();
	Play(2);
	Show("Level", Application.loadedLevelName);
	Show("Start title", Levels.fight.interfaceController.lblStartTitle.text);
}

// Engine carries out a pending load at the end of a frame and runs Start on the new scripts in the
// frame after, which is why two frames are played.
Application.LoadLevel(level == Levels.Fight ? Levels.Title : level);
Play(2);
Show("Level", Application.loadedLevelName);

if(level == Levels.Title){
	GameOptionsManager options = Levels.options;
	Show("Options", string.Join(", ", new[] { options.lblBallType, options.lblGravity, options.lblGameSpeed, options.lblWeather, options.lblSpawnType, options.lblTeamSize }.Select(l => l.name + " " + l.text)));
	options.ChangeGravity(options.lblGravity);
	options.ChangeWeather(options.lblWeather);
	options.ChangeTeamSize(options.lblTeamSize);
	Show("Changed", options.lblGravity.text + " gravity, " + options.lblWeather.text + " weather, team size " + options.lblTeamSize.text);
	Levels.title.LoadSettings();
	Show("Settings panel", Levels.title.settingsPanel.activeSelf);
	Levels.title.LoadTitle();
	Show("Title panel", Levels.title.titlePanel.activeSelf);
	Show("Upgraded", Levels.title.hasUpgraded);
}

if(level == Levels.Title || level == Levels.Fight){
	// The fight takes its options from the object that the title leaves, so it starts from the title.
	Console.WriteLine("Two players");
	Levels.options.Start2Player();
	Play(2);
	Show("Level", Application.loadedLevelName);
	// FindGameObjectWithTag skips destroyed and inactive objects, so this is true only if the
	// options object survived the load and is active.
	Show("Options kept", GameObject.FindGameObjectWithTag("Game Options Manager") != null);
	PlayFight();
}else if(level == Levels.Soccer){
	BallScript ball = Levels.ball;
	// Before the header the ball's speed is sqrt(3² + 1²), about 3.16, to compare with the printed
	// speed.
	ball.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 1);
	ball.SendMessage("OnCollisionEnter2D", new Collision2D { collider = Levels.head.GetComponent<Collider2D>() });
	Show("Headed, ball speed", ball.GetComponent<Rigidbody2D>().velocity.magnitude);
	// A trigger message takes the Collider2D itself, not a Collision2D.
	ball.SendMessage("OnTriggerEnter2D", Levels.rightGoal.GetComponent<Collider2D>());
	Play(60);
	Show("Goal panel", Levels.soccer.interfaceController.lblGoal.text);
	Show("Score", Levels.soccer.scoreManager.player1Score + " - " + Levels.soccer.scoreManager.player2Score);
	SmoothFollow2DC follow = Camera.main.GetComponent<SmoothFollow2DC>();
	Show("Camera", "follows " + follow.target.name + ", zoom " + follow.zoomToBall + ", size " + Camera.main.orthographicSize.ToString("0.00"));
}else if(level == Levels.Boxing){
	BoxingCharacterController player = Levels.boxers[0];
	BoxingCharacterController cpu = Levels.boxers[1];
	player.JabArm01();
	player.JabArm02();
	Show("Two jabs, stamina", player.stamina);
	player.GuardUp();
	Play(60);
	player.GuardDown();
	Show("Guarded a second, stamina", player.stamina.ToString("0.0"));
	// The fist's relative velocity has a magnitude of 4.
	cpu.SendMessage("OnCollisionEnter2D", new Collision2D { collider = player.hand01.GetComponent<Collider2D>(), relativeVelocity = new Vector2(4, 0) });
	Show("Hit sound volume", cpu.thisMusicManager.hitSFX.volume);
	for(int i = 0; i < 4; i++){
		// Four hits of 30 against the health of 100 that Levels.Boxer gives.
		cpu.ReduceHealth(30);
		Show("CPU health", cpu.health);
	}
	Show("KO label", Levels.boxing.lblKO.text);
	player.RestartTest();
	Play(1);
	Show("Level", Application.loadedLevelName);
}
