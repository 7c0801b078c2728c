/*
 * Builds each named level in code and serves as the level loader. Engine first clears the objects
 * not kept across loads, then calls Build, which matches the name exactly and builds nothing for
 * any other name. Make and Add create named, tagged objects, which Engine registers in its scene
 * as they are constructed. Effect and the title's music manager become prefabs through
 * Engine.Prefab, so they run only as copies made by Instantiate. The static fields hold the
 * objects the host reads and drives after a load; the next build of the same level overwrites
 * them, and otherwise they keep referring to the objects of the last build.
 */
using UnityEngine;

/// <summary>
/// The engine's part for the four levels that the scripts load by name: each is built with only
/// the objects, tags and scene-set fields that its scripts use, with blank sprites for the art.
/// </summary>
public static class Levels {
	/// <summary>
	/// Build compares with ==, so a level name must match one of these exactly, case included.
	/// </summary>
	public const string Title = "Tiny Fighters Title";
	public const string Fight = "Tiny Fighters Main";
	public const string Soccer = "Pocket Soccer Main";
	public const string Boxing = "Pocket Boxing Main";

	public static TitleInterfaceController title;
	public static GameOptionsManager options;
	public static FightingRuleManager fight;
	public static FootballRuleManager soccer;
	public static BallScript ball;
	public static GameObject head, rightGoal;
	public static BoxingCharacterController[] boxers;
	public static BoxingGameController boxing;

	public static void Build(string level){
		if(level == Title){
			BuildTitle();
		}else if(level == Fight){
			BuildFight();
		}else if(level == Soccer){
			BuildSoccer();
		}else if(level == Boxing){
			BuildBoxing();
		}
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine's scene, so it is live at once, and a
	/// null parent leaves it at the root. Engine's Start and Update calls skip an object made
	/// inactive, and any child under it; FindGameObjectsWithTag skips them too.
	/// </summary>
	public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true){
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, string tag = "Untagged", GameObject parent = null) where T : Component, new() => Make(name, tag, parent).AddComponent<T>();

	static UILabel Label(string name, bool active = true) => Make(name, active: active).AddComponent<UILabel>();

	/// <summary>
	/// Four AudioSources on one object let each sound play, stop and take a volume separately;
	/// MusicManager.PlayHitSFX, for one, sets hitSFX's volume before playing.
	/// </summary>
	static GameObject MusicManagerObject(){
		var music = Add<MusicManager>("Music Manager", "Music Manager");
		music.mainMusic = music.gameObject.AddComponent<AudioSource>();
		music.winMusic = music.gameObject.AddComponent<AudioSource>();
		music.deathSFX = music.gameObject.AddComponent<AudioSource>();
		music.hitSFX = music.gameObject.AddComponent<AudioSource>();
		return music.gameObject;
	}

	/// <summary>
	/// The SmoothFollow2DC added here is the script on the camera's object that receives the
	/// ChangeTarget message RuleManager.PlayerScored sends to Camera.main.
	/// </summary>
	static Camera MainCamera(){
		var camera = Add<Camera>("Main Camera", "MainCamera");
		camera.gameObject.AddComponent<SmoothFollow2DC>();
		return camera;
	}

	static void BuildTitle(){
		options = Add<GameOptionsManager>("Game Options", "Game Options Manager");
		options.currentGameType = GameOptionsManager.GameType.Fighting;
		// Made a prefab, so it is out of the scene: Engine neither starts nor updates it, and tag
		// searches miss it until Instantiate makes a copy.
		options.musicManagerPrefab = Engine.Prefab(MusicManagerObject());
		options.musicToggle = Add<UIToggle>("Music Toggle");
		options.proModeToggle = Add<UIToggle>("Pro Mode Toggle");
		// Setting a toggle's value to a different one calls the options manager's method with the
		// new value; setting the same value calls nothing.
		options.musicToggle.onChange = options.ToggleMusic;
		options.proModeToggle.onChange = options.ToggleProMode;
		options.loadingScreen = Make("Loading Screen", active: false);
		options.lblBallType = Label("Ball Type");
		options.lblGravity = Label("Gravity");
		options.lblGameSpeed = Label("Game Speed");
		options.lblWeather = Label("Weather");
		options.lblSpawnType = Label("Spawn Type");
		options.lblTeamSize = Label("Team Size");
		options.lblScreenWrap = Label("Screen Wrap");
		options.lblBallSpawn = Label("Ball Spawn");
		options.lblChargeJumping = Label("Charge Jumping");
		options.lblTimeLimit = Label("Time Limit");
		options.lblScoreboard = Label("Scoreboard");

		title = Add<TitleInterfaceController>("Title Interface");
		title.titlePanel = Make("Title Panel");
		title.settingsPanel = Make("Settings Panel", active: false);
		title.customizePanel = Make("Customize Panel", active: false);
		title.customizeCamera = Make("Customize Camera", active: false);
		title.mainCamera = MainCamera().gameObject;
		title.nguiCamera = Make("NGUI Camera");
		title.btnCustomize = Make("Customize Button");
		title.btnCustomize.AddComponent<BoxCollider>().enabled = false;
		title.btnUpgrade = Make("Upgrade Button");
		title.lblUpgradeDetails = Make("Upgrade Details");
	}

	public static UserInterfaceController Interface(){
		var ui = Add<UserInterfaceController>("Interface");
		ui.simpleHUD = Make("Simple HUD");
		ui.proHUD = Make("Pro HUD");
		ui.simpleHUD1Player = Make("Simple HUD 1 Player", active: false);
		ui.proHUD1Player = Make("Pro HUD 1 Player", active: false);
		ui.introHUD = Make("Intro HUD");
		ui.lblConditions = Label("Conditions");
		ui.lblStartTitle = Label("Start Title");
		ui.goalPanel = Make("Goal Panel", active: false);
		// The banner is a child of the inactive panel, so it is active in hierarchy only while the
		// panel is, though its own activeSelf stays true.
		ui.goalBanner = Add<UISprite>("Goal Banner", parent: ui.goalPanel).gameObject;
		ui.lblGoal = Label("Goal");
		ui.gameOverPanel = Make("Game Over Panel", active: false);
		ui.gameOverBanner = Add<UISprite>("Game Over Banner", parent: ui.gameOverPanel).gameObject;
		ui.lblGameOver = Label("Game Over");
		ui.pauseMenu = Make("Pause Menu", active: false);
		ui.loadingPanel = Make("Loading Panel", active: false);
		return ui;
	}

	/// <summary>
	/// Each call returns a new prefab: a particle system with a duration of 1 and a renderer, kept
	/// out of the scene, so nothing of it runs until Instantiate copies it.
	/// </summary>
	static GameObject Effect(string name, string tag = "Untagged"){
		var effect = Make(name, tag);
		effect.AddComponent<ParticleSystem>().duration = 1;
		effect.AddComponent<Renderer>();
		return Engine.Prefab(effect);
	}

	/// <summary>
	/// Kick relies on child order: it takes child 0 as the body and child 1 as the regular leg, so
	/// Body and the regular leg must stay the first two children made. For tag "Player 1" and
	/// number 3, the root is named "Player 1 Fighter 3" and tagged "Player 1".
	/// </summary>
	public static GameObject Fighter(string tag, int number, GameObject blood){
		var root = Make(tag + " Fighter " + number, tag);
		var character = root.AddComponent<MainCharacter3D>();
		var health = root.AddComponent<TFHealthController>();
		var body = Make("Body", parent: root);
		character.Skeleton = body.AddComponent<Rigidbody>();
		body.AddComponent<BoxCollider>();
		body.AddComponent<TFHitDetector>().bloodParticleEffect = blood;
		var leg = Make("Leg 02 - Leg", parent: root);
		leg.AddComponent<BoxCollider>();
		leg.AddComponent<TFKick>().bloodParticleEffect = blood;
		var longLeg = Make("Leg 02 - Leg Long Nude", parent: root);
		longLeg.AddComponent<BoxCollider>();
		character.regularLegs = new[] { leg };
		character.longLegs = new[] { longLeg };
		// SetKitColor tints only these two renderers, since the long leg has none.
		root.AddComponent<CharacterCustomizationManager>().kitSprites = new[] { body.AddComponent<SpriteRenderer>(), leg.AddComponent<SpriteRenderer>() };
		health.healthBar = Add<EnergyBar>("Health Bar", parent: root);
		health.healthBar.valueCurrent = 100;
		health.eyes = Make("Eyes", parent: root);
		health.eyesDead = Make("Eyes Dead", parent: root, active: false);
		health.deathParticleEffect = Effect("Death Effect");
		health.shieldPrefab = Effect("Shield");
		return root;
	}

	// The host's collision: the attacker's leg lands on the target's body, and both are told.
	public static void Kick(GameObject attacker, GameObject target){
		// Each side gets a Collision that names the other's BoxCollider and holds one default
		// contact point; the body is sent its collision first, then the leg. On these objects the
		// receivers are TFHitDetector and TFKick.
		GameObject leg = attacker.transform.GetChild(1).gameObject, body = target.transform.GetChild(0).gameObject;
		body.SendMessage("OnCollisionEnter", new Collision { collider = leg.GetComponent<BoxCollider>(), contacts = new[] { new ContactPoint() } });
		leg.SendMessage("OnCollisionEnter", new Collision { collider = body.GetComponent<BoxCollider>(), contacts = new[] { new ContactPoint() } });
	}

	static void BuildFight(){
		MainCamera().backgroundColor = new Color(.5f, .8f, 1);
		GameObject blood = Effect("Blood");
		// Added after Effect has made the blood a prefab; Prefab only takes objects out of the
		// scene, so Instantiate still copies this script with the rest.
		blood.AddComponent<BloodScript>();

		fight = Add<FightingRuleManager>("Rules", "Rules Manager");
		fight.matchTime = 90;
		fight.interfaceController = Interface();
		var scoreManager = Make("Score Manager", "Score Manager");
		scoreManager.AddComponent<ScoreManager>();
		// A prefab rather than a live object, whereas the soccer level points its rules at a
		// ScoreManager in the scene. ScoreManager.Start calls DontDestroyOnLoad on whichever copy
		// starts, which keeps that copy across loads.
		fight.scoreManagerPrefab = Engine.Prefab(scoreManager);
		fight.fireworkPrefab = Effect("Firework", "Firework");
		fight.fireworkPrefab.AddComponent<FireworkScript>().possibleColours = new[] { Color.white, new Color(1, 0, 0) };
		// Four fighters a side, each active and in the scene from the start, and all sharing the
		// same blood prefab.
		fight.player1Players = new GameObject[4];
		fight.player2Players = new GameObject[4];
		for(int i = 0; i < 4; i++){
			fight.player1Players[i] = Fighter("Player 1", i + 1, blood);
			fight.player2Players[i] = Fighter("Player 2", i + 1, blood);
		}
		Make("Player 1 Jump", "Player 1 Buttons");
		Make("Player 2 Jump", "Player 2 Buttons");

		fight.scoreBoard = Add<Scoreboard>("Scoreboard");
		fight.scoreBoard.lblWeather = Label("Weather");
		fight.scoreBoard.lblGravity = Label("Gravity");
		fight.scoreBoard.lblSpeed = Label("Speed");
		fight.scoreBoard.lblLegs = Label("Legs");
		fight.scoreBoard.lblTimeLeft = Label("Time Left");
		fight.scoreBoard.lblPlayer1 = Label("Player 1");
		fight.scoreBoard.lblPlayer2 = Label("Player 2");
		fight.scoreBoard.lblPlayer1Score = Label("Player 1 Score");
		fight.scoreBoard.lblPlayer2Score = Label("Player 2 Score");

		var weather = fight.weatherManager = Add<WeatherManager>("Weather");
		weather.rainSkyColor = new Color(.4f, .4f, .5f);
		weather.snowSkyColor = new Color(.9f, .9f, 1);
		weather.rainCloudColor = new Color(.5f, .5f, .5f);
		weather.rainGroundColor = new Color(.6f, .6f, .7f);
		weather.snowGroundColor = new Color(.95f, .95f, 1);
		weather.snowCloudColor = Color.white;
		weather.rainMaterial = new PhysicsMaterial2D { friction = .1f };
		weather.snowMaterial = new PhysicsMaterial2D { friction = 0 };
		weather.playerMaterial = new PhysicsMaterial2D { friction = .4f };
		weather.dryGroundSprite = new Sprite();
		weather.snowGroundSprite = new Sprite();
		weather.groundPlane = Make("Ground", "Ground");
		weather.groundPlane.AddComponent<SpriteRenderer>().sprite = weather.dryGroundSprite;
		weather.groundPlane.AddComponent<Collider2D>();
		weather.snowParticles = Make("Snow", active: false);
		weather.rainParticles = Make("Rain", active: false);
		Make("Cloud", "Cloud").AddComponent<SpriteRenderer>();

		fight.teamManager = Add<TeamManagerScript>("Team Manager");
		fight.teamManager.Player1KitColor = new Color(1, 0, 0);
		fight.teamManager.Player2KitColor = new Color(0, 0, 1);
	}

	static void BuildSoccer(){
		MainCamera();
		soccer = Add<FootballRuleManager>("Rules", "Rules Manager");
		soccer.currentBalls = 1;
		soccer.interfaceController = Interface();
		// A live object here, so its Start runs in the first frame and marks it kept across level
		// loads.
		soccer.scoreManager = Add<ScoreManager>("Score Manager", "Score Manager");

		ball = Add<BallScript>("Ball");
		ball.ruleManager = soccer;
		ball.spawnPoint = Make("Ball Spawn");
		ball.gameObject.AddComponent<Rigidbody2D>();
		ball.gameObject.AddComponent<Collider2D>();
		ball.gameObject.AddComponent<AudioSource>();
		ball.gameObject.AddComponent<SpriteRenderer>();
		var tracker = Add<Tracker>("Ball Tracker");
		tracker.goToTrack = ball.gameObject;
		tracker.gameObject.AddComponent<SpriteRenderer>();

		// The host uses the head's Collider2D as a header and the right goal's Collider2D as a
		// trigger, so those two are kept in static fields; the left goal and bounds are not
		// stored.
		var player = Make("Player 1 Striker", "Player 1");
		head = Make("Head", parent: player);
		head.AddComponent<Collider2D>();
		Make("Left Goal", "Left Goal Trigger").AddComponent<Collider2D>();
		rightGoal = Make("Right Goal", "Right Goal Trigger");
		rightGoal.AddComponent<Collider2D>();
		Make("Bounds", "Bounds").AddComponent<Collider2D>();
	}

	/// <summary>
	/// Reads the static boxing field, so BuildBoxing must set that field first; a boxer made
	/// earlier gets null or the previous build's controller.
	/// </summary>
	static BoxingCharacterController Boxer(string name, BoxingCharacterController.Corner corner){
		var boxer = Add<BoxingCharacterController>(name);
		boxer.gameObject.AddComponent<Rigidbody2D>();
		boxer.boxerCorner = corner;
		boxer.gameController = boxing;
		boxer.isGrounded = true;
		boxer.stamina = boxer.staminaMax = 100;
		boxer.health = boxer.healthMax = 100;
		boxer.staminaCounterMax = 1;
		boxer.stablizeSpeed = 50;
		boxer.stability = .3f;
		boxer.arm1Str = boxer.arm2Str = 20;
		boxer.arm01 = Add<Rigidbody2D>("Arm 01", parent: boxer.gameObject);
		boxer.arm02 = Add<Rigidbody2D>("Arm 02", parent: boxer.gameObject);
		boxer.forearm01 = Add<Rigidbody2D>("Forearm 01", parent: boxer.gameObject);
		boxer.forearm02 = Add<Rigidbody2D>("Forearm 02", parent: boxer.gameObject);
		boxer.hand01 = Add<Rigidbody2D>("Hand 01", parent: boxer.gameObject);
		boxer.hand02 = Add<Rigidbody2D>("Hand 02", parent: boxer.gameObject);
		boxer.hand01.gameObject.AddComponent<Collider2D>();
		boxer.legHinge01 = Add<HingeJoint2D>("Leg 01", parent: boxer.gameObject);
		boxer.legHinge02 = Add<HingeJoint2D>("Leg 02", parent: boxer.gameObject);
		return boxer;
	}

	static void BuildBoxing(){
		MainCamera();
		MusicManagerObject();
		// Each slider is tagged with its own name, so FindGameObjectWithTag can find it.
		foreach(string bar in new[] { "Boxing-Health-Bar-P1", "Boxing-Stamina-Bar-P1", "Boxing-Health-Bar-P2", "Boxing-Stamina-Bar-P2" }){
			Add<UISlider>(bar, bar);
		}
		boxing = Add<BoxingGameController>("Boxing Game Controller");
		boxing.lblKO = Label("KO", false);
		// Index 0 is the player in the left corner and index 1 is the CPU in the right; isCPU is
		// set after construction.
		boxers = new[] { Boxer("Player 1 Boxer", BoxingCharacterController.Corner.Left), Boxer("CPU Boxer", BoxingCharacterController.Corner.Right) };
		boxers[1].isCPU = true;
	}
}
