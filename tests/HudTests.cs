/*
 * Checks the race HUD by feeding step strings to Program.Run and then reading Program.hud,
 * Constant_Init and the engine's statics. Test parallelization is turned off at assembly level
 * because all these runs share those statics. A start builds a new HUD, so a test reads Hud after
 * its steps. It keeps an old one only to check that it was not replaced.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays steps through the example's race scene, as a new run of the program: the race state and
// the engine's are static, so the constructor puts back what a run starts with.
public class HudTests
{
	/// <summary>
	/// Only the screen, time scale and ad flag are put back here; Constant_Init's race fields are
	/// left for start to reset, which the first test checks.
	/// </summary>
	public HudTests()
	{
		Screen.width = 480;
		Screen.height = 320;
		// A test that ends paused leaves timeScale at 0, which would hold every WaitForSeconds in
		// later tests.
		Time.timeScale = 1f;
		InstantiateAd.AdFlag = false;
	}

	private static buttoninput Hud
	{
		get { return Program.hud; }
	}

	/// <summary>
	/// The AudioSource belongs to one HUD object, so the count starts again at zero after each
	/// start.
	/// </summary>
	private static int Clicks()
	{
		return ((AudioSource)Hud.gameObject.GetComponent(typeof(AudioSource))).timesPlayed;
	}

	/// <summary>
	/// Checks a fresh race on the given level: time running, the countdown at its first number and
	/// no end screen.
	/// </summary>
	private static void AssertNewRace(int level)
	{
		Assert.Equal((level, 1f, -1, 1, false), (Application.loadedLevel, Time.timeScale, Constant_Init.gameState, Constant_Init.lapCount, Constant_Init.gamePaused));
		Assert.Equal("oneNumber", Hud.onetwothreego.texture.name);
		Assert.True(Hud.laplabel.enabled && !Hud.TransparentScreen.enabled && !Hud.WINNER_TEXT.enabled);
	}

	[Fact]
	public void RaceStartResetsTheRaceAndCountsDown()
	{
		Constant_Init.lapCount = 3;
		Constant_Init.gameState = 2;
		Constant_Init.gamePaused = true;
		Program.Run("start");
		Assert.Equal(1, Constant_Init.lapCount);
		Assert.False(Constant_Init.gamePaused);
		Assert.True(Hud.laplabel.enabled && Hud.NitroButton.enabled && Hud.PauseButton.enabled && Hud.PositionTrackBar.enabled);
		Assert.False(Hud.Restart.enabled || Hud.Resume.enabled || Hud.WINNER_TEXT.enabled || Hud.LevelStartButton.enabled || Hud.TOUCHTOSTART_TEXT.enabled);
		Assert.Equal("oneNumber", Hud.onetwothreego.texture.name);
		// Each row: the wait, then the countdown's texture, gameState and whether the countdown shows.
		(string, string, int, bool)[] countdown = { ("1.9", "oneNumber", -1, true), ("0.1", "twoNumber", -1, true), ("2", "threeNumber", -1, true), ("0.9", "threeNumber", -1, true), ("0.1", "go", 0, true), ("0.9", "go", 0, true), ("0.1", "go", 0, false) };
		// The waits add up: twoNumber at 2 s, threeNumber at 4 s, go and racing at 5 s, countdown
		// hidden at 6 s. Each row stops just short of a switch or exactly on it.
		foreach ((string wait, string texture, int gameState, bool shown) in countdown)
		{
			Program.Run("wait " + wait);
			Assert.Equal((texture, gameState, shown), (Hud.onetwothreego.texture.name, Constant_Init.gameState, Hud.onetwothreego.enabled));
		}
	}

	[Fact]
	public void NitroBoostsForTenSecondsAndWaitsForTheRefill()
	{
		// wait 6 gets past the countdown. The boosted 60 and 45 are 1.5 times the stock 40 and 30.
		Program.Run("start", "wait 6", "tap NitroButton");
		Assert.Equal((60f, 45f, true, "nitroFill0"), (Hud.PlayerCarController.maxSpeed, Hud.PlayerCarController.maxTorque, Hud.nitroAnim1.enableEmission, Hud.NitroButton.texture.name));
		// A second tap 3 s later, before any refill, adds no click.
		Program.Run("wait 3", "tap NitroButton");
		Assert.Equal(1, Clicks());
		// Frames since the first tap: 30 + 1 + 68 = 99, which is 9.9 s and still boosted. The
		// 100th frame, at 10 s, puts the stock limits back and stops the flames.
		Program.Run("wait 6.8");
		Assert.Equal(60f, Hud.PlayerCarController.maxSpeed);
		Program.Run("wait 0.1");
		Assert.Equal((40f, 30f, false), (Hud.PlayerCarController.maxSpeed, Hud.PlayerCarController.maxTorque, Hud.nitroAnim1.enableEmission));
		// Four refill frames of 6 s from the first tap.
		Program.Run("wait 13.9");
		Assert.Equal("nitroFill3", Hud.NitroButton.texture.name);
		// 10 + 13.9 = 23.9 s shows the last refill frame. The 0.1 s wait reaches 24 s, four times
		// 6, after which the tap boosts again with a second click.
		Program.Run("wait 0.1", "tap NitroButton");
		Assert.Equal((60f, 2, "nitroFill0"), (Hud.PlayerCarController.maxSpeed, Clicks(), Hud.NitroButton.texture.name));
	}

	[Fact]
	public void TouchToStartWaitsForTheTapAndCountsDownOnce()
	{
		Program.Run("start touch", "wait 3");
		// flag is false after "start touch", so 3 s on the HUD still waits on the start button and
		// no countdown shows.
		Assert.True(Hud.LevelStartButton.enabled && Hud.TOUCHTOSTART_TEXT.enabled);
		Assert.False(Hud.laplabel.enabled || Hud.NitroButton.enabled || Hud.onetwothreego.enabled);
		// The first tap starts the countdown and clicks. Two seconds later it shows twoNumber, and
		// the second tap on the now hidden start button neither restarts it nor clicks.
		Program.Run("tap LevelStartButton", "wait 2", "tap LevelStartButton");
		Assert.True(Hud.laplabel.enabled && Hud.NitroButton.enabled && Hud.onetwothreego.enabled);
		Assert.False(Hud.LevelStartButton.enabled || Hud.TOUCHTOSTART_TEXT.enabled);
		Assert.Equal(("twoNumber", 1), (Hud.onetwothreego.texture.name, Clicks()));
	}

	[Fact]
	public void HiddenButtonsIgnoreTaps()
	{
		Program.Run("start", "wait 6");
		buttoninput race = Hud;
		// Taps land at the centres of hidden buttons. The same HUD object stays, with no click, no
		// end state and time still running.
		Program.Run("tap Resume", "tap Restart", "tap LevelStartButton");
		Assert.Same(race, Hud);
		Assert.Equal((0, 0, 1f), (Clicks(), Constant_Init.gameState, Time.timeScale));
	}

	[Fact]
	public void MenuColourAndCharacterDressTheCar()
	{
		Program.Run("car 2 1", "start");
		foreach (Renderer part in new Renderer[] { Hud.PlayerCarRenderer, Hud.PlayerCarRenderer2, Hud.PlayerCarRenderer_tyre1, Hud.PlayerCarRenderer_tyre2, Hud.PlayerCarRenderer_tyre3 })
		{
			Assert.Same(Hud.PlayerCarColor[2], part.materials[0].GetTexture("_MainTex"));
		}
		Assert.Same(Hud.CharacterColor[1], Hud.CharacterRenderer1.materials[0].GetTexture("_MainTex"));
		Assert.Same(Hud.CharacterColor[1], Hud.CharacterRenderer2.materials[0].GetTexture("_MainTex"));
	}

	[Fact]
	public void SavedLanguageWinsOverTheSystemLanguage()
	{
		// With no saved SelectedLang, the culture decides, and French falls back to English.
		CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
		Program.Run("start");
		Assert.Equal((0, "Resume"), (Constant_Init.selectedLang, Hud.RESUME_TEXT.text));
		CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
		Program.Run("start");
		Assert.Equal((1, "Continuar"), (Constant_Init.selectedLang, Hud.RESUME_TEXT.text));
		// Once lang 0 is saved, it wins over the Spanish culture still in place.
		Program.Run("lang 0", "start");
		Assert.Equal((0, "Resume"), (Constant_Init.selectedLang, Hud.RESUME_TEXT.text));
	}

	[Fact]
	public void LayoutScalesToTheScreenAndTakesTheIpadFontsFromTwiceTheWidth()
	{
		Program.Run("start");
		// At 480x320, Resume keeps its Layout inset. 192 is the tracker length at this size.
		Assert.Equal((new Rect(170, 210, 140, 40), 192), (Hud.Resume.pixelInset, Constant_Init.positiontrackerlength));
		Assert.Same(Hud.button_font, Hud.RESUME_TEXT.font);
		// A width ratio of 2 and a height ratio of 1.5: square buttons take the width ratio for their height.
		Program.Run("screen 960 480", "start");
		// From 170 210 140 40: x 170×2, y 210×1.5, width 140×2, and height 40×2 rather than
		// 40×1.5.
		Assert.Equal(new Rect(340, 315, 280, 80), Hud.Resume.pixelInset);
		// The full-screen backdrop takes both ratios: 480×2 by 320×1.5.
		Assert.Equal(new Rect(0, 0, 960, 480), Hud.TransparentScreen.pixelInset);
		// From 240 230: 240×2 and 230×1.5.
		Assert.Equal(new Vector2(480, 345), Hud.RESUME_TEXT.pixelOffset);
		// 960 is twice the 480 layout width, so the iPad fonts apply.
		Assert.Same(Hud.button_font_ipad, Hud.RESUME_TEXT.font);
		Assert.Same(Hud.title_font_ipad, Hud.laplabel.font);
		// 288 is 192×1.5, the height ratio.
		Assert.Equal(288, Constant_Init.positiontrackerlength);
	}

	[Fact]
	public void HudLineShowsLapSpeedAndPosition()
	{
		// Lap 2, position 3 and speed 57 are read against noOfLaps 3 and noOfCars 5.
		Program.Run("start", "wait 6", "race 2 3 57");
		Assert.Equal($"{Constant_Strings.LAP}: 2 / 3          {Constant_Strings.SPEED}: 57{Constant_Strings.KM_HR}\n{Constant_Strings.POSITION}: 3 / 5", Hud.laplabel.text);
	}

	[Fact]
	public void PauseShowsTheMenuAndFreezesTheCountdown()
	{
		// The pause comes 1 s into the countdown. With timeScale 0 the next 5 s take nothing off
		// the waits, so oneNumber stays; the click is the pause tap's.
		Program.Run("start", "wait 1", "tap PauseButton", "wait 5");
		Assert.True(Hud.Resume.enabled && Hud.Restart.enabled && Hud.ExitToMainMenu.enabled && Hud.TransparentScreen.enabled && Hud.PAUSEDTITLE_TEXT.enabled);
		Assert.False(Hud.laplabel.enabled || Hud.NitroButton.enabled || Hud.PauseButton.enabled || Hud.onetwothreego.enabled);
		Assert.Equal((0f, true, true, 1), (Time.timeScale, Constant_Init.gamePaused, InstantiateAd.AdFlag, Clicks()));
		Assert.Equal(("oneNumber", -1), (Hud.onetwothreego.texture.name, Constant_Init.gameState));
	}

	[Fact]
	public void ResumeBringsTheHudBackAndRunsTheTimers()
	{
		Program.Run("start", "wait 1", "tap PauseButton", "wait 5", "tap Resume");
		Assert.True(Hud.laplabel.enabled && Hud.NitroButton.enabled && Hud.PauseButton.enabled);
		Assert.False(Hud.Resume.enabled || Hud.Restart.enabled || Hud.TransparentScreen.enabled || Hud.PAUSEDTITLE_TEXT.enabled);
		Assert.Equal((1f, false), (Time.timeScale, Constant_Init.gamePaused));
		// 1.1 s ran before the pause.
		Program.Run("wait 0.9");
		// 1.1 + 0.9 reaches the 2 s switch. The Resume tap's own frame ran its coroutines while
		// time was still frozen, so it added nothing.
		Assert.Equal("twoNumber", Hud.onetwothreego.texture.name);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	public void WinScreenShowsThePlace(int position)
	{
		// Last lap at the given place, then a win. Position 4 is past the three places and gets
		// TRY_NEXT_TIME.
		Program.Run("start", "wait 6", "race 3 " + position + " 0", "win");
		string[] places = { Constant_Strings.FIRST_PLACE, Constant_Strings.SECOND_PLACE, Constant_Strings.THIRD_PLACE, Constant_Strings.TRY_NEXT_TIME };
		Assert.Equal((Constant_Strings.WINNER, places[position - 1]), (Hud.WINNER_TEXT.text, Hud.PLACE_TEXT.text));
		Assert.True(Hud.WINNER_TEXT.enabled && Hud.PLACE_TEXT.enabled && Hud.Restart.enabled && Hud.NextLevel.enabled && Hud.ExitToMainMenu.enabled && InstantiateAd.AdFlag);
		Assert.False(Hud.Retry.enabled || Hud.laplabel.enabled || Hud.PauseButton.enabled);
	}

	[Fact]
	public void LoseScreenOffersRetryAndMainMenu()
	{
		Program.Run("start", "wait 6", "lose");
		Assert.Equal((Constant_Strings.LOOSER, Constant_Strings.TRY_NEXT_TIME), (Hud.WINNER_TEXT.text, Hud.PLACE_TEXT.text));
		Assert.True(Hud.WINNER_TEXT.enabled && Hud.PLACE_TEXT.enabled && Hud.Retry.enabled && Hud.RETRY_TEXT.enabled && Hud.ExitToMainMenu.enabled && InstantiateAd.AdFlag);
		Assert.False(Hud.Restart.enabled || Hud.NextLevel.enabled || Hud.laplabel.enabled || Hud.PauseButton.enabled);
	}

	[Fact]
	public void RestartAndRetryReloadTheLevelForACleanRace()
	{
		// Restart comes from the pause menu mid-race, and Retry later comes from the lose screen.
		// Both reload level 1 and reset time and race state.
		Program.Run("start", "wait 6", "race 2 2 50", "tap PauseButton", "tap Restart");
		AssertNewRace(1);
		Program.Run("wait 6", "race 3 4 50", "lose", "tap Retry");
		AssertNewRace(1);
	}

	[Fact]
	public void NextLevelLoadsTheLevelAfterThisOne()
	{
		// Each NextLevel goes one above the loaded level: 1 to 2, then 2 to 3.
		Program.Run("start", "wait 6", "win", "tap NextLevel");
		AssertNewRace(2);
		Program.Run("wait 6", "win", "tap NextLevel");
		AssertNewRace(3);
	}

	[Fact]
	public void MainMenuLoadsLevelZero()
	{
		// Pause works here during the countdown. Leaving from it puts timeScale back at 1, and
		// level 0 builds no scene.
		Program.Run("start", "tap PauseButton", "tap ExitToMainMenu");
		Assert.Equal((0, 1f), (Application.loadedLevel, Time.timeScale));
		Assert.Null(Hud);
	}

	[Fact]
	public void ScreenFollowsTheDeviceOnlyBetweenTheLandscapes()
	{
		Program.Run("start", "tilt LandscapeRight");
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		// Portrait is ignored and the previous landscape is kept.
		Program.Run("tilt Portrait");
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		Program.Run("tilt LandscapeLeft");
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}
}
