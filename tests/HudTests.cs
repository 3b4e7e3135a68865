using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays steps through the example's race scene, as a new run of the program: the race state and
// the engine's are static, so the constructor puts back what a run starts with.
public class HudTests
{
	public HudTests()
	{
		Screen.width = 480;
		Screen.height = 320;
		Time.timeScale = 1f;
		InstantiateAd.AdFlag = false;
	}

	private static buttoninput Hud
	{
		get { return Program.hud; }
	}

	private static int Clicks()
	{
		return ((AudioSource)Hud.gameObject.GetComponent(typeof(AudioSource))).timesPlayed;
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
		foreach ((string wait, string texture, int gameState, bool shown) in countdown)
		{
			Program.Run("wait " + wait);
			Assert.Equal((texture, gameState, shown), (Hud.onetwothreego.texture.name, Constant_Init.gameState, Hud.onetwothreego.enabled));
		}
	}

	[Fact]
	public void NitroBoostsForTenSecondsAndWaitsForTheRefill()
	{
		Program.Run("start", "wait 6", "tap NitroButton");
		Assert.Equal((60f, 45f, true, "nitroFill0"), (Hud.PlayerCarController.maxSpeed, Hud.PlayerCarController.maxTorque, Hud.nitroAnim1.enableEmission, Hud.NitroButton.texture.name));
		Program.Run("wait 3", "tap NitroButton");
		Assert.Equal(1, Clicks());
		Program.Run("wait 6.8");
		Assert.Equal(60f, Hud.PlayerCarController.maxSpeed);
		Program.Run("wait 0.1");
		Assert.Equal((40f, 30f, false), (Hud.PlayerCarController.maxSpeed, Hud.PlayerCarController.maxTorque, Hud.nitroAnim1.enableEmission));
		// Four refill frames of 6 s from the first tap.
		Program.Run("wait 13.9");
		Assert.Equal("nitroFill3", Hud.NitroButton.texture.name);
		Program.Run("wait 0.1", "tap NitroButton");
		Assert.Equal((60f, 2, "nitroFill0"), (Hud.PlayerCarController.maxSpeed, Clicks(), Hud.NitroButton.texture.name));
	}
}
