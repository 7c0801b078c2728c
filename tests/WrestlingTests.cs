/*
 * Tests wrestling, jetpack and shared components by building small scenes by hand instead of
 * loading a level. The constructor makes a colour manager tagged as the wrestling controller,
 * filled with 26 kit colours and three-entry skin, hair and sprite arrays. It also makes a
 * wrestler for team 1, player 2, with its sprite renderers; the wrestler finds the manager and
 * applies its look on the first played frame. Later tests add their own camera, rules, score and
 * interface objects through Levels and the Rules helper, then check knockouts, ring layout,
 * persistence and logging.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WrestlingTests : SceneTest {
	ColorManagerScript colors;
	WrestlerCustomisationScript wrestler;

	public WrestlingTests(){
		colors = Levels.Add<ColorManagerScript>("Controller", "Wrestling Game Controller");
		// A red ramp of 26 distinct colours, i / 25, so each kit index can be told apart.
		colors.cpuOutiftColours = Enumerable.Range(0, 26).Select(i => new Color(i / 25f, 0, 0)).ToArray();
		// The hair and skin colours are one shared array of three colours, and several sprite sets
		// also share a single array.
		colors.skinColours = colors.hairColours = new[] { new Color(0, 0, 1), new Color(0, 1, 0), new Color(0, 1, 1) };
		colors.hair = colors.facialHair = colors.boots1 = colors.shorts1 = new[] { new Sprite(), new Sprite(), new Sprite() };
		colors.boots2 = colors.shorts2 = new[] { new Sprite(), new Sprite(), new Sprite() };
		wrestler = Levels.Add<WrestlerCustomisationScript>("Wrestler");
		wrestler.teamNumber = 1;
		wrestler.playerNumber = 2;
		// A method-group delegate, so each call adds another renderer to the wrestler.
		Func<SpriteRenderer> part = wrestler.gameObject.AddComponent<SpriteRenderer>;
		wrestler.sprHair = part();
		wrestler.sprFacialHair = part();
		wrestler.sprBoots1 = part();
		wrestler.sprBoots2 = part();
		wrestler.sprShorts1 = part();
		wrestler.sprShorts2 = part();
		wrestler.skin = new[] { part() };
		wrestler.outfit = new[] { part(), part() };
	}

	[Fact]
	public void AWrestlerWearsTheSavedAppearance(){
		// Keys start with team and player, here 1-2. Styles are saved as strings and colours as
		// integers, and the kit colour is saved per team.
		PlayerPrefs.SetString("1-2HairStyle", "2");
		PlayerPrefs.SetString("1-2FacialHairStyle", "1");
		PlayerPrefs.SetInt("1-2HairColor", 2);
		PlayerPrefs.SetInt("1-2SkinColor", 1);
		PlayerPrefs.SetInt("Team 01 KitColor", 3);
		Play();
		Assert.Same(colors, wrestler.colorManager);
		Assert.False(wrestler.isRandomHair);
		// Saved hair style 2 and facial hair style 1 index straight into the sprite arrays, and
		// the facial hair takes the hair colour.
		Assert.Same(colors.hair[2], wrestler.sprHair.sprite);
		Assert.Same(colors.facialHair[1], wrestler.sprFacialHair.sprite);
		Assert.Equal(colors.hairColours[2], wrestler.sprFacialHair.color);
		Assert.Equal(colors.skinColours[1], wrestler.skin[0].color);
		Assert.All(wrestler.outfit, s => Assert.Equal(colors.cpuOutiftColours[3], s.color));
	}

	[Fact]
	public void WithNothingSavedTheLookIsRandomAndEachTeamHasItsKit(){
		wrestler.isRandomOutfit = true;
		Play();
		Assert.True(wrestler.isRandomHair && wrestler.isRandomFacialHair);
		Assert.Contains(wrestler.sprHair.sprite, colors.hair);
		Assert.Equal(wrestler.sprHair.color, wrestler.sprFacialHair.color);
		Assert.Contains(wrestler.skin[0].color, colors.skinColours);
		// Random boots and shorts use the same index for both halves of each pair.
		Assert.Equal(Array.IndexOf(colors.boots1, wrestler.sprBoots1.sprite), Array.IndexOf(colors.boots2, wrestler.sprBoots2.sprite));
		Assert.Equal(Array.IndexOf(colors.shorts1, wrestler.sprShorts1.sprite), Array.IndexOf(colors.shorts2, wrestler.sprShorts2.sprite));
		// With a random outfit, team 1 takes kit colour 24 and team 2 takes colour 25; team 0
		// leaves the outfit colour as it was.
		Assert.Equal(colors.cpuOutiftColours[24], wrestler.outfit[0].color);

		wrestler.teamNumber = 2;
		wrestler.RefreshKitColor();
		Assert.Equal(colors.cpuOutiftColours[25], wrestler.outfit[1].color);
		wrestler.teamNumber = 0;
		wrestler.outfit[0].color = Color.white;
		wrestler.RefreshKitColor();
		Assert.Equal(Color.white, wrestler.outfit[0].color);
	}

	[Fact]
	public void TheRingFitsTheScreenWidth(){
		Levels.Add<Camera>("Camera", "MainCamera");
		var layout = Levels.Add<WresltingSceneLayoutScript>("Ring");
		layout.ringPostLeft = Levels.Make("Left Post").transform;
		layout.ringPostLeft.position = new Vector3(0, -2, 1);
		layout.ringPostRight = Levels.Make("Right Post").transform;
		layout.ringPostRight.position = new Vector3(0, -2, 1);
		layout.ringCenter = Levels.Make("Centre");
		layout.ringBase = Levels.Make("Base");
		layout.boundsLeft = Levels.Make("Left Bounds").transform;
		layout.boundsRight = Levels.Make("Right Bounds").transform;
		Play();
		// Half the visible width of a size 5 orthographic view at 16:9, about 8.889.
		float half = 5 * 16f / 9;
		// The posts sit at ±0.72 of the half width, about ±6.4. The centre and base scales are the
		// post span, 1.44 * half, times 1.55 and 1.635, about 19.84 and 20.93. The right bounds
		// sit at 1.4 * half, about 12.44, at the posts' height of -2.
		Assert.Equal(-0.72f * half, layout.ringPostLeft.position.x, 3);
		Assert.Equal(0.72f * half, layout.ringPostRight.position.x, 3);
		Assert.Equal(1.44f * half * 1.55f, layout.ringCenter.transform.localScale.x, 2);
		Assert.Equal(1.44f * half * 1.635f, layout.ringBase.transform.localScale.x, 2);
		Assert.Equal(1.4f * half, layout.boundsRight.position.x, 3);
		Assert.Equal(-2, layout.boundsRight.position.y);
	}

	[Fact]
	public void VersusScoresStartAfreshAndLastAcrossLevels(){
		// A no-op loader, so the level change builds nothing and only the objects that survive it
		// remain.
		Engine.LevelLoader = level => { };
		var global = Levels.Add<GlobalScript>("Global");
		global.gameNumber = 3;
		global.vsP1Scr = 2;
		Play();
		// Starting resets the game number and sets demo mode, but keeps the versus score.
		Assert.Equal(0, global.gameNumber);
		Assert.Equal(WrestlingGameControllerScript.WrestlingGameType.Demo, global.currentGlobalGameType);
		Application.LoadLevel("Next Match");
		Play();
		// The global object survives the load while the wrestler is destroyed.
		Assert.True(global);
		Assert.False(wrestler);
		Assert.Equal(2, global.vsP1Scr);
	}

	[Fact]
	public void AnArmContactLogsWhatItTouched(){
		var arm = Levels.Add<WrestlingArmScript>("Arm");
		Assert.Contains("Ropes", Capture(() => arm.SendMessage("OnCollisionEnter2D", new Collision2D { collider = Levels.Add<Collider2D>("Rope", "Ropes") })));
	}

	/// <summary>
	/// Sets up a main camera with a follow script, a rules manager of type T tagged Rules Manager,
	/// and its score manager and interface, which a knockout needs to score and to move the camera.
	/// </summary>
	static RuleManager Rules<T>() where T : RuleManager, new() {
		Levels.Add<Camera>("Camera", "MainCamera").gameObject.AddComponent<SmoothFollow2DC>();
		T rules = Levels.Add<T>("Rules", "Rules Manager");
		rules.scoreManager = Levels.Add<ScoreManager>("Scores");
		rules.interfaceController = Levels.Interface();
		return rules;
	}

	[Fact]
	public void AWrestlingKnockoutScoresForTheOtherPlayer(){
		// The options manager marks this as a wrestling game, so a knockout counts as a score.
		Levels.Add<GameOptionsManager>("Options", "Game Options Manager").currentGameType = GameOptionsManager.GameType.Wrestling;
		RuleManager rules = Rules<RuleManager>();
		GameObject fighter = Levels.Fighter("Player 1", 1, null);
		// 100 damage kills Player 1, which scores for player 2 and points the camera at the
		// fighter's first child.
		fighter.GetComponent<TFHealthController>().Damage(100);
		Assert.True(fighter.GetComponent<MainCharacter3D>().isDead);
		Assert.Equal(1, rules.scoreManager.player2Score);
		Assert.Equal("Player 2 scores!", rules.interfaceController.lblGoal.text);
		Assert.Same(fighter.transform.GetChild(0), Camera.main.GetComponent<SmoothFollow2DC>().target);
	}

	[Fact]
	public void AJetpackKnockoutBreaksThePilotApartAndScores(){
		RuleManager rules = Rules<JetmaniaRuleManager>();
		GameObject pilot = Levels.Make("Pilot", "Player 2");
		pilot.AddComponent<JetpackMainCharacter2D>();
		var health = pilot.AddComponent<TFHealthController>();
		health.currentGameType = Ground3D.Gametype.Jetpack;
		health.healthBar = Levels.Add<EnergyBar>("Bar", parent: pilot);
		health.eyes = Levels.Make("Eyes", parent: pilot);
		health.eyesDead = Levels.Make("Eyes Dead", parent: pilot, active: false);
		health.deathSound = pilot.AddComponent<AudioSource>();
		health.deathParticleEffect = Engine.Prefab(Levels.Make("Smoke", "Smoke"));
		// The hinge joint is a child of the pilot, and the death must disable it.
		HingeJoint2D joint = Levels.Add<HingeJoint2D>("Arm", parent: pilot);

		health.Damage(100);
		Assert.True(pilot.GetComponent<JetpackMainCharacter2D>().isDead);
		Assert.False(joint.enabled);
		Assert.False(health.healthBar.gameObject.activeSelf);
		Assert.True(health.deathSound.isPlaying);
		// Exactly one Smoke-tagged object is found after the death.
		Assert.Single(GameObject.FindGameObjectsWithTag("Smoke"));
		Assert.Equal(1, rules.scoreManager.player1Score);
	}
}
