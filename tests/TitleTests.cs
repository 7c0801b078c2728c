using UnityEngine;
using Xunit;

public class TitleTests : SceneTest {
	TitleInterfaceController title;
	GameOptionsManager options;

	public TitleTests(){
		Load(Levels.Title);
		title = Levels.title;
		options = Levels.options;
	}

	[Fact]
	public void MenuPanelsSwitchBetweenTitleSettingsAndCustomise(){
		// Each panel switch hides the panel before it; customising also swaps the main camera for
		// the customise camera, and going back to the title restores both cameras.
		title.LoadSettings();
		Assert.False(title.titlePanel.activeSelf);
		Assert.True(title.settingsPanel.activeSelf);

		title.LoadCustomizeOptions();
		Assert.False(title.settingsPanel.activeSelf);
		Assert.False(title.mainCamera.activeSelf);
		Assert.True(title.customizePanel.activeSelf);
		Assert.True(title.customizeCamera.activeSelf);

		title.LoadTitle();
		Assert.True(title.titlePanel.activeSelf);
		Assert.True(title.mainCamera.activeSelf);
		Assert.True(title.nguiCamera.activeSelf);
		Assert.False(title.customizePanel.activeSelf);
		Assert.False(title.customizeCamera.activeSelf);
	}

	[Fact]
	public void UpgradeStaysLockedUntilUpgradeCompleteIsCalled(){
		Assert.False(title.hasUpgraded);
		// Before the upgrade, customising is blocked by turning off the button's collider, not by
		// hiding the button.
		Assert.False(title.btnCustomize.GetComponent<BoxCollider>().enabled);
		Assert.True(title.btnUpgrade.activeSelf);

		title.UpgradeComplete();
		Assert.True(title.btnCustomize.GetComponent<BoxCollider>().enabled);
		Assert.False(title.btnUpgrade.activeSelf);
		Assert.False(title.lblUpgradeDetails.activeSelf);

		// The next launch reads the saved flag.
		Load(Levels.Title);
		// The reload replaces Levels.title, so the new instance must be read instead of the cached
		// field.
		Assert.True(Levels.title.hasUpgraded);
		Assert.False(Levels.title.btnUpgrade.activeSelf);
	}

	[Fact]
	public void ShareButtonsOpenEveryplayAndTheTwoPages(){
		// The three share calls only print lines, so their output is captured and searched.
		string output = Capture(() => {
			title.LoadEveryplay();
			title.LoadFacebook();
			title.LoadTwitter();
		});
		Assert.Contains("Everyplay: shown", output);
		Assert.Contains("OpenURL https://www.facebook.com/pages/Example-Games/100000000000000", output);
		Assert.Contains("OpenURL https://twitter.com/EXAMPLE_GAMES", output);
	}

	[Fact]
	public void FirstLoadSavesTheDefaultsAndShowsThem(){
		// After the first load this key holds 4, and each label shows its default.
		Assert.Equal(4, PlayerPrefs.GetInt("First Load"));
		Assert.Equal(new[] { "Random", "Low", "Fast", "Random", "Single Spawn", "5" }, new[] { options.lblBallType.text, options.lblGravity.text, options.lblGameSpeed.text, options.lblWeather.text, options.lblSpawnType.text, options.lblTeamSize.text });
		Assert.Equal(new[] { "OFF", "OFF", "OFF", "OFF", "ON" }, new[] { options.lblScreenWrap.text, options.lblChargeJumping.text, options.lblBallSpawn.text, options.lblTimeLimit.text, options.lblScoreboard.text });
		// "Music Off" and "Pro Mode On" are stored inverted, so missing keys mean music and pro mode.
		Assert.True(options.musicToggle.value);
		Assert.True(options.proModeToggle.value);
		Assert.True(options.musicManager.GetComponent<MusicManager>().mainMusic.isPlaying);
	}

	[Fact]
	public void LaterLoadsShowTheSavedOptions(){
		// The presets are written before reloading, so the new level's options manager reads them
		// as it starts.
		PlayerPrefs.SetInt("Gravity", (int)RuleManager.Gravity.High);
		PlayerPrefs.SetInt("Team Size", 3);
		PlayerPrefs.SetInt("ScreenWrap", 1);
		PlayerPrefs.SetInt("ScoreboardOn", 0);
		PlayerPrefs.SetInt("Music Off", 1);
		PlayerPrefs.SetInt("Pro Mode On", 1);
		Load(Levels.Title);
		// The reload replaces the options manager; the field set in the constructor would still
		// show the defaults.
		options = Levels.options;

		Assert.Equal("High", options.lblGravity.text);
		Assert.Equal("3", options.lblTeamSize.text);
		Assert.Equal("ON", options.lblScreenWrap.text);
		Assert.Equal("OFF", options.lblScoreboard.text);
		Assert.False(options.musicToggle.value);
		Assert.False(options.proModeToggle.value);
		Assert.False(options.musicManager.GetComponent<MusicManager>().mainMusic.isPlaying);
	}

	/// <summary>
	/// Calls change once per step and checks the label and the saved integer after each call. The
	/// steps must therefore list the values in cycle order, starting after the current default.
	/// </summary>
	static void AssertCycle(System.Action<UILabel> change, UILabel label, string key, params (string text, int saved)[] steps){
		foreach(var step in steps){
			change(label);
			Assert.Equal(step.text, label.text);
			Assert.Equal(step.saved, PlayerPrefs.GetInt(key));
		}
	}

	[Fact]
	public void EachChangeCyclesThroughItsValuesAndSavesThem(){
		// Starting from the defaults Random, Low, Fast, Random and Single Spawn, each cycle wraps
		// back to where it began; team size goes from 5 round to 1 and up again.
		AssertCycle(options.ChangeBallType, options.lblBallType, "Ball Type", ("Soccer", 1), ("USA Football", 2), ("Beachball", 3), ("Tennis Ball", 4), ("Random", 0));
		AssertCycle(options.ChangeGravity, options.lblGravity, "Gravity", ("Normal", 2), ("High", 3), ("Random", 0), ("Low", 1));
		AssertCycle(options.ChangeGameSpeed, options.lblGameSpeed, "Game Speed", ("Turbo", 4), ("Random", 0), ("Slow", 1), ("Normal", 2), ("Fast", 3));
		AssertCycle(options.ChangeWeather, options.lblWeather, "Weather", ("Dry", 1), ("Raining", 2), ("Snowing", 3), ("Random", 0));
		AssertCycle(options.ChangeSpawn, options.lblSpawnType, "Spawn Type", ("Double Spawn", 2), ("Multi Spawn", 3), ("Trickle Spawn", 4), ("Random", 0), ("Single Spawn", 1));
		AssertCycle(options.ChangeTeamSize, options.lblTeamSize, "Team Size", ("1", 1), ("2", 2), ("3", 3), ("4", 4), ("5", 5));
		AssertCycle(options.ChangeScreenWrap, options.lblScreenWrap, "ScreenWrap", ("ON", 1), ("OFF", 0));
		// These change methods take no label, so the lambda ignores it.
		AssertCycle(l => options.ChangeChargeJump(), options.lblChargeJumping, "ChargeJumping", ("ON", 1), ("OFF", 0));
		AssertCycle(l => options.ChangeBallSpawn(), options.lblBallSpawn, "BallSpawn", ("ON", 1), ("OFF", 0));
		AssertCycle(l => options.ChangeTimer(), options.lblTimeLimit, "TimeLimitOn", ("ON", 1), ("OFF", 0));
		// The scoreboard starts ON, so its first change turns it off.
		AssertCycle(l => options.ChangeScoreboard(), options.lblScoreboard, "ScoreboardOn", ("OFF", 0), ("ON", 1));
	}

	[Fact]
	public void MusicAndProModeTogglesSaveTheirInvertedPrefs(){
		AudioSource music = options.musicManager.GetComponent<MusicManager>().mainMusic;
		// Setting a toggle's value saves the inverted key at once, 1 for off, and starts or stops
		// the music in the same step.
		options.musicToggle.value = false;
		Assert.Equal(1, PlayerPrefs.GetInt("Music Off"));
		Assert.False(music.isPlaying);
		options.musicToggle.value = true;
		Assert.Equal(0, PlayerPrefs.GetInt("Music Off"));
		Assert.True(music.isPlaying);

		options.proModeToggle.value = false;
		Assert.False(options.isProMode);
		Assert.Equal(1, PlayerPrefs.GetInt("Pro Mode On"));
		options.proModeToggle.value = true;
		Assert.True(options.isProMode);
		Assert.Equal(0, PlayerPrefs.GetInt("Pro Mode On"));
	}

	[Fact]
	public void TheMusicManagerIsMadeOnceAndKept(){
		// A second title load must reuse the kept music manager, leaving only one object with that
		// tag.
		Load(Levels.Title);
		GameObject[] managers = GameObject.FindGameObjectsWithTag("Music Manager");
		Assert.Single(managers);
		Assert.Same(managers[0], Levels.options.musicManager);
	}

	[Fact]
	public void StartingAGameShowsTheLoadingScreenAndLoadsItsLevel(){
		options.Start1Player();
		Assert.True(options.loadingScreen.activeSelf);
		Assert.Equal(1, options.numberOfPlayers);
		// The level change happens only after a frame is played.
		Play();
		Assert.Equal(Levels.Fight, Application.loadedLevelName);

		options.currentGameType = GameOptionsManager.GameType.Soccer;
		// With the ball spawn side reset to 0, a two-player soccer start picks side 1 or 2.
		options.ballSpawnSide = 0;
		options.Start2Player();
		Assert.Equal(2, options.numberOfPlayers);
		Assert.InRange(options.ballSpawnSide, 1, 2);
		Play();
		Assert.Equal(Levels.Soccer, Application.loadedLevelName);
	}
}
