/*
 * Scene tests for the team fight. StartFight loads the title, starts a one- or two-player game
 * through the options object, and plays on into the fight, keeping the rule manager and interface
 * controller in fields. The tests kick, collide and knock out fighters, run the round clock, and
 * drive knockout scoring, rematches, the title return, pause, weather, kits and effects that
 * remove themselves. They check health, scores, HUD labels, time scale, gravity and which panels
 * are active. KnockOut relies on each kick hurting a living opponent of the other team.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : SceneTest {
	FightingRuleManager rules;
	UserInterfaceController ui;

	/// <summary>
	/// The start buttons request a level change, which the stub Engine carries out at the end of a
	/// frame. Play(2) lets that happen, so Levels.fight is read only afterward, from the loaded
	/// fight.
	/// </summary>
	FightingRuleManager StartFight(bool onePlayer = false){
		Load(Levels.Title);
		if(onePlayer){
			Levels.options.Start1Player();
		}else{
			Levels.options.Start2Player();
		}
		Play(2);
		ui = Levels.fight.interfaceController;
		return rules = Levels.fight;
	}

	/// <summary>
	/// Kicks until isDead is set. The loop has no cap, so it ends only if the kicks keep hurting
	/// this target.
	/// </summary>
	void KnockOut(GameObject attacker, GameObject target){
		while(!target.GetComponent<MainCharacter3D>().isDead){
			Levels.Kick(attacker, target);
		}
	}

	[Fact]
	public void LegHitsKnockOutAFighterAndReportTheDeathToTheRules(){
		StartFight();
		GameObject target = rules.player2Players[0];
		TFHealthController health = target.GetComponent<TFHealthController>();

		// Nineteen kicks leave 5 of 100, so each kick takes 5 and the twentieth ends the fight for
		// this target.
		for(int i = 0; i < 19; i++){
			Levels.Kick(rules.player1Players[0], target);
		}
		Assert.Equal(5, health.currentHealth);
		Assert.Equal(0, rules.player2Deaths);

		Levels.Kick(rules.player1Players[0], target);
		Assert.True(target.GetComponent<MainCharacter3D>().isDead);
		Assert.Equal(1, rules.player2Deaths);
		Assert.True(health.eyesDead.activeSelf);
		// The test checks that the first child is on layer 26 after the knockout, and checks
		// nothing else about that layer.
		Assert.Equal(26, target.transform.GetChild(0).gameObject.layer);
		// A knocked-out fighter takes no more hits, and team mates never hurt each other.
		Levels.Kick(rules.player1Players[0], target);
		Levels.Kick(rules.player2Players[1], rules.player2Players[2]);
		Assert.Equal(1, rules.player2Deaths);
		Assert.Equal(100, rules.player2Players[2].GetComponent<TFHealthController>().currentHealth);
	}

	[Fact]
	public void FastBodyContactsHurtBothFighters(){
		StartFight();
		GameObject one = rules.player1Players[0], two = rules.player2Players[0];
		one.GetComponent<MainCharacter3D>().Skeleton.velocity = new Vector3(0, 8, 0);
		two.GetComponent<MainCharacter3D>().Skeleton.velocity = new Vector3(3, 0, 0);
		// The collision goes to the second fighter's first child and carries the first fighter's
		// box collider at a relative speed of 6.5.
		var collision = new Collision { collider = one.transform.GetChild(0).GetComponent<BoxCollider>(), relativeVelocity = new Vector3(6.5f, 0, 0) };
		two.transform.GetChild(0).gameObject.SendMessage("OnCollisionEnter", collision);
		// Both fighters are hurt, and each loses as much as the other's body speed: two loses 8,
		// one's upward speed, and one loses 3, two's sideways speed.
		Assert.Equal(92, two.GetComponent<TFHealthController>().currentHealth);
		Assert.Equal(97, one.GetComponent<TFHealthController>().currentHealth);

		// At 6 the same contact does no harm, so the damage threshold lies above 6 and no higher
		// than 6.5.
		collision.relativeVelocity = new Vector3(6, 0, 0);
		two.transform.GetChild(0).gameObject.SendMessage("OnCollisionEnter", collision);
		Assert.Equal(92, two.GetComponent<TFHealthController>().currentHealth);
	}

	[Fact]
	public void TheShieldTakesHitsFirstAndHealthIsCapped(){
		StartFight();
		TFHealthController health = rules.player1Players[0].GetComponent<TFHealthController>();
		health.ActivateShield();
		Assert.Equal(health.transform, health.shield.transform.parent);
		// The shield is parented to the fighter at 0.53 above it.
		Assert.Equal(0.53f, health.shield.transform.localPosition.y);

		// The shield soaks damage before health. It goes from 20 to 8 after the first 12, then to
		// 0 after the second, and the 4 left over from that hit never reaches health.
		health.Damage(12);
		Assert.Equal(8, health.shieldHealth);
		Assert.Equal(100, health.currentHealth);
		health.Damage(12);
		Assert.Equal(0, health.shieldHealth);
		Assert.False(health.isShielded);
		Assert.False(health.shield.GetComponent<ParticleSystem>().IsAlive());
		Assert.Equal(100, health.currentHealth);

		// 5.9 damage leaves exactly 95, not 94.1, so the fraction is dropped.
		health.Damage(5.9f);
		Assert.Equal(95, health.currentHealth);
		health.AddHealth(2);
		Assert.Equal(97, health.currentHealth);
		// Adding 25 to 97 stops at the cap of 100, and the health bar's value follows.
		health.AddHealth(25);
		Assert.Equal(100, health.currentHealth);
		Assert.Equal(100, health.healthBar.valueCurrent);
	}

	[Fact]
	public void AKickPushesTheOpponentAlongItsWayOnce(){
		StartFight();
		Rigidbody body = rules.player2Players[0].GetComponent<MainCharacter3D>().Skeleton;
		body.velocity = new Vector3(3, 4, 0);

		// The captured output of the kick must mention KICK.
		Assert.Contains("KICK", Capture(() => Levels.Kick(rules.player1Players[0], rules.player2Players[0])));
		// The kick adds 114 along the unit direction of the body's own velocity: (3, 4)/5 gives
		// (0.6, 0.8), so x becomes 3 + 68.4 and y becomes 4 + 91.2.
		Assert.Equal(3 + 0.6f * 114, body.velocity.x, 3);
		Assert.Equal(4 + 0.8f * 114, body.velocity.y, 3);

		Levels.Kick(rules.player1Players[0], rules.player2Players[1]);
		// A kick at a second opponent whose velocity is zero leaves it at zero.
		Assert.Equal(0, rules.player2Players[1].GetComponent<MainCharacter3D>().Skeleton.velocity.magnitude);
	}

	[Fact]
	public void RoundSetUpFollowsTheOptionsAndFillsTheHud(){
		StartFight();
		// The round uses the same options object that came from the title.
		Assert.Same(Levels.options, rules.gameOptionsManager);
		// The title's toggle shows pro mode on first load, and the round follows it.
		Assert.True(rules.gameOptionsManager.isProMode);
		Assert.True(ui.proHUD.activeSelf);
		Assert.False(ui.simpleHUD.activeSelf);
		Assert.Equal("Player 2", rules.scoreBoard.lblPlayer2.text);
		Assert.Equal("Regular Legs", rules.scoreBoard.lblLegs.text);
		Assert.False(rules.player1Players[0].transform.GetChild(2).gameObject.activeSelf);

		// Whichever setting was picked, its label is looked up and must match what was applied:
		// time scale for speed, gravity's y, and the weather label.
		var speeds = new Dictionary<string, float> { { "Normal Speed", 1.25f }, { "Low Speed", 0.75f }, { "High Speed", 1.75f }, { "Turbo Speed", 2.25f } };
		Assert.Equal(speeds[rules.scoreBoard.lblSpeed.text], Time.timeScale);
		var gravities = new Dictionary<string, float> { { "Normal Gravity", -9.81f }, { "Low Gravity", -3.81f }, { "High Gravity", -13.81f } };
		Assert.Equal(gravities[rules.scoreBoard.lblGravity.text], Physics.gravity.y);
		var weathers = new Dictionary<FightingRuleManager.Weather, string> { { FightingRuleManager.Weather.Dry, "Dry" }, { FightingRuleManager.Weather.Rain, "Raining" }, { FightingRuleManager.Weather.Snow, "Snowing" } };
		Assert.Equal(weathers[rules.currentWeather], rules.scoreBoard.lblWeather.text);
		// The conditions line joins the weather, gravity and speed labels with " - ".
		Assert.Equal(rules.scoreBoard.lblWeather.text + " - " + rules.scoreBoard.lblGravity.text + " - " + rules.scoreBoard.lblSpeed.text, ui.lblConditions.text);
		Assert.Equal("First to 5 wins!", ui.lblStartTitle.text);
	}

	[Fact]
	public void OnePlayerMakesTheSecondTeamTheCpu(){
		StartFight(onePlayer: true);
		// In one-player mode the second team is run by the CPU, and only player 1's button set is
		// left in the scene.
		Assert.Equal("CPU", rules.scoreBoard.lblPlayer2.text);
		Assert.All(rules.player2Players, p => Assert.True(p.GetComponent<MainCharacter3D>().isCPU));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Player 2 Buttons"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Player 1 Buttons"));
		Assert.True(ui.proHUD1Player.activeSelf);
	}

	[Theory]
	[InlineData(2, 2, "Both teams are even!")]
	[InlineData(0, 3, "Player 2 is thrashing Player 1!")]
	[InlineData(3, 0, "Player 1 is thrashing Player 2!")]
	[InlineData(0, 2, "Player 2 is in the lead!")]
	[InlineData(2, 1, "Player 1 is in the lead!")]
	public void TheStartTitleTellsTheScoreCarriedOver(int p1, int p2, string title){
		// Scores are set before Reset, which shows the loading panel and reloads. The same
		// ScoreManager survives into the new fight. Equal scores are even, a lead of 3 is
		// thrashing, and a lead of 1 or 2 is in the lead.
		StartFight();
		ScoreManager scores = rules.scoreManager;
		scores.player1Score = p1;
		scores.player2Score = p2;
		rules.Reset();
		Assert.True(ui.loadingPanel.activeSelf);
		Play(2);
		Assert.Same(scores, Levels.fight.scoreManager);
		Assert.Equal(title, Levels.fight.interfaceController.lblStartTitle.text);
	}

	[Fact]
	public void TheRoundIsADrawWhenTheTimeRunsOut(){
		StartFight();
		Play(1, 10);
		// The clock label shows 90 minus the whole seconds since the level loaded.
		Assert.Equal(90 - (int)Time.timeSinceLevelLoad + " secs", rules.scoreBoard.lblTimeLeft.text);
		// ballSpawnSide is cleared to 0, so the draw can be seen choosing a side again, 1 or 2.
		Levels.options.ballSpawnSide = 0;

		Play(1, 150);
		Assert.Equal(FightingRuleManager.GameState.Draw, rules.currentState);
		Assert.Equal("Draw", ui.lblGoal.text);
		Assert.True(ui.goalPanel.activeSelf);
		Assert.InRange(Levels.options.ballSpawnSide, 1, 2);
		// Output captured after the draw must report that the recording stopped.
		Assert.Contains("recording stopped", Capture(() => Play(1, 2)));
	}

	[Fact]
	public void OnlyTheFourthKnockoutOfATeamWinsTheRound(){
		StartFight();
		for(int i = 0; i < 3; i++){
			// Three knockouts of team one keep the round in Playing. The fourth one scores the
			// round.
			KnockOut(rules.player2Players[0], rules.player1Players[i]);
		}
		Assert.Equal(FightingRuleManager.GameState.Playing, rules.currentState);

		KnockOut(rules.player2Players[0], rules.player1Players[3]);
		Assert.Equal(FightingRuleManager.GameState.Scored, rules.currentState);
		Assert.Equal(1, rules.scoreManager.player2Score);
		Assert.Equal("Player 2 wins the round", ui.lblGoal.text);
		// The goal banner takes the winning team's kit colour, and the camera's follow script
		// zooms in.
		Assert.Equal(rules.teamManager.Player2KitColor, ui.goalBanner.GetComponent<UISprite>().color);
		Assert.True(ui.goalPanel.activeSelf);
		Assert.Equal("1", rules.scoreBoard.lblPlayer2Score.text);
		Assert.True(Camera.main.GetComponent<SmoothFollow2DC>().zoomToBall);
		Play();
		// After the score, the next Play leaves time at half speed.
		Assert.Equal(0.5f, Time.timeScale);

		// Later knockouts, of either team, score nothing more this round.
		rules.PlayerDeath(1, rules.player1Players[0]);
		for(int i = 0; i < 4; i++){
			rules.PlayerDeath(2, rules.player2Players[i]);
		}
		Assert.Equal(1, rules.scoreManager.player2Score);
		Assert.Equal(0, rules.scoreManager.player1Score);
	}

	[Fact]
	public void WithoutTheOptionsObjectARoundStillDrawsAndItsButtonsWork(){
		StartFight();
		// With the options object destroyed before Reset, knockouts still count, the clock still
		// ends the round, and Rematch and LoadTitleMenu still load their levels.
		Object.Destroy(Levels.options.gameObject);
		rules.Reset();
		Play(2);
		KnockOut(Levels.fight.player1Players[0], Levels.fight.player2Players[0]);
		Assert.Equal(1, Levels.fight.player2Deaths);
		Play(1, 150);
		Assert.True(Levels.fight.interfaceController.goalPanel.activeSelf);
		Levels.fight.Rematch();
		Play(2);
		Levels.fight.LoadTitleMenu();
		Play(2);
		Assert.Equal(Levels.Title, Application.loadedLevelName);
	}

	[Fact]
	public void TheFifthRoundWonEndsTheGameWithWinMusicAndFireworks(){
		StartFight();
		// With player 1 on 4, four knockouts of team two win the fifth round. That leads to game
		// over instead of the goal panel.
		rules.scoreManager.player1Score = 4;
		for(int i = 0; i < 4; i++){
			rules.PlayerDeath(2, rules.player2Players[i]);
		}
		Assert.Equal(FightingRuleManager.GameState.GameOver, rules.currentState);
		Assert.True(ui.gameOverPanel.activeSelf);
		Assert.False(ui.goalPanel.activeSelf);
		Assert.Equal("Player 1 wins!!!", ui.lblGameOver.text);
		MusicManager music = GameObject.FindGameObjectWithTag("Music Manager").GetComponent<MusicManager>();
		Assert.True(music.winMusic.isPlaying);

		// Fireworks are counted by tag after each of 300 Play calls. At least 1 and at most 5 at
		// once are expected.
		int most = 0;
		for(int i = 0; i < 300; i++){
			Play();
			most = System.Math.Max(most, GameObject.FindGameObjectsWithTag("Firework").Length);
		}
		Assert.InRange(most, 1, 5);
	}

	[Fact]
	public void RoundEndButtonsReloadTheFightOrGoBackToTheTitle(){
		StartFight();
		// The score is set to 3 before ViewReplay, and Rematch then resets it to 0 for a new game.
		rules.scoreManager.player1Score = 3;
		Assert.Contains("playing the last recording", Capture(rules.ViewReplay));

		rules.Rematch();
		Assert.Equal(0, rules.scoreManager.player1Score);
		Play(2);
		Assert.Equal(Levels.Fight, Application.loadedLevelName);
		Assert.Equal("First to 5 wins!", Levels.fight.interfaceController.lblStartTitle.text);

		// The old options object is kept so the test can show that the title return destroys it
		// and a fresh tagged one takes over.
		GameOptionsManager options = Levels.options;
		Levels.fight.LoadTitleMenu();
		// LoadTitleMenu sets time scale to 1.25 and starts the main music at once. The level
		// change itself waits for Play(2).
		Assert.Equal(1.25f, Time.timeScale);
		Assert.True(GameObject.FindGameObjectWithTag("Music Manager").GetComponent<MusicManager>().mainMusic.isPlaying);
		Play(2);
		Assert.Equal(Levels.Title, Application.loadedLevelName);
		Assert.False(options);
		Assert.Same(Levels.options.gameObject, GameObject.FindGameObjectWithTag("Game Options Manager"));
	}

	[Fact]
	public void PausingStopsTimeAndHidesTheHudUntilUnpaused(){
		StartFight(onePlayer: true);
		float speed = Time.timeScale;
		// Pausing sets time scale to 0 and swaps the one-player HUD for the pause menu. Unpausing
		// restores the saved speed and shows only the one-player HUD again.
		ui.LoadPauseMenu();
		Assert.Equal(0, Time.timeScale);
		Assert.True(ui.pauseMenu.activeSelf);
		Assert.False(ui.proHUD1Player.activeSelf);
		ui.UnpauseMenu();
		Assert.Equal(speed, Time.timeScale);
		Assert.False(ui.pauseMenu.activeSelf);
		Assert.True(ui.proHUD1Player.activeSelf);
		Assert.False(ui.proHUD.activeSelf);
	}

	[Fact]
	public void WeatherChangesFrictionParticlesSkyAndGround(){
		StartFight();
		WeatherManager weather = rules.weatherManager;
		SpriteRenderer cloud = GameObject.FindGameObjectWithTag("Cloud").GetComponent<SpriteRenderer>(), ground = weather.groundPlane.GetComponent<SpriteRenderer>();

		// Player friction follows the weather: 0.05 in rain, 0 in snow and 0.4 when dry. Rain
		// keeps the dry ground sprite but tints it.
		weather.SetRaining();
		Assert.Equal(0.05f, weather.playerMaterial.friction);
		Assert.True(weather.rainParticles.activeSelf);
		Assert.False(weather.snowParticles.activeSelf);
		Assert.Equal(weather.rainSkyColor, Camera.main.backgroundColor);
		Assert.Equal(weather.rainCloudColor, cloud.color);
		Assert.Same(weather.dryGroundSprite, ground.sprite);
		Assert.Equal(weather.rainGroundColor, ground.color);
		Assert.Same(weather.rainMaterial, weather.groundPlane.GetComponent<Collider2D>().sharedMaterial);

		weather.SetSnowing();
		Assert.Equal(0, weather.playerMaterial.friction);
		Assert.True(weather.snowParticles.activeSelf);
		Assert.Equal(weather.snowCloudColor, cloud.color);
		Assert.Same(weather.snowGroundSprite, ground.sprite);
		Assert.Equal(weather.snowGroundColor, ground.color);
		Assert.Same(weather.snowMaterial, weather.groundPlane.GetComponent<Collider2D>().sharedMaterial);

		weather.SetDry();
		Assert.Equal(0.4f, weather.playerMaterial.friction);
		// SetDry is checked only for friction here, and the snow particles are still active
		// afterward.
		Assert.True(weather.snowParticles.activeSelf);
	}

	[Fact]
	public void EachTeamWearsItsKitColour(){
		StartFight();
		// Every kit sprite on every fighter carries its team's kit colour from teamManager.
		Assert.All(rules.player1Players.SelectMany(p => p.GetComponent<CharacterCustomizationManager>().kitSprites), s => Assert.Equal(rules.teamManager.Player1KitColor, s.color));
		Assert.All(rules.player2Players.SelectMany(p => p.GetComponent<CharacterCustomizationManager>().kitSprites), s => Assert.Equal(rules.teamManager.Player2KitColor, s.color));
	}

	[Fact]
	public void BloodAndFireworksRemoveThemselvesOnceTheirParticlesEnd(){
		// Built outside any loaded level: blood with particles, a mark without particles, and a
		// firework whose particle system lasts 2 seconds.
		var blood = new GameObject("Blood");
		blood.AddComponent<ParticleSystem>();
		blood.AddComponent<BloodScript>();
		var mark = new GameObject("Mark");
		mark.AddComponent<BloodScript>();
		var firework = new GameObject("Firework");
		firework.AddComponent<ParticleSystem>().duration = 2;
		firework.AddComponent<Renderer>();
		firework.AddComponent<FireworkScript>().possibleColours = new[] { new Color(0, 1, 0) };

		Play(1, 1);
		Assert.Equal(new Color(0, 1, 0), firework.GetComponent<ParticleSystem>().startColor);
		Assert.Equal("Background", firework.GetComponent<Renderer>().sortingLayerName);
		Assert.Equal(-750, firework.GetComponent<Renderer>().sortingOrder);
		Assert.True(firework);
		Play(1, 1.5f);
		// Time in this test reaches 2.5, past the firework's 2, so it is gone. Blood uses the
		// stub's default of 5 and survives until the 5.5 mark. Mark has no ParticleSystem and
		// stays.
		Assert.False(firework);
		Assert.True(blood);
		Play(1, 3);
		Assert.False(blood);
		Assert.True(mark);
	}
}
