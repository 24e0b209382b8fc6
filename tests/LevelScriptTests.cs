using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static state (as in Unity), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelScriptTests
{
	/// <summary>
	/// Only the last frame's drawing is reported, since Host clears the drawn list at the start of
	/// every frame.
	/// </summary>
	static string Step(int frames = 1)
	{
		for(; frames > 0; frames--)
			Host.Frame(0.1f);
		return LevelScene.Describe();
	}

	static string Click(float x, float y)
	{
		Host.click = new Vector3(x, y, 0);
		return Step();
	}

	static string Start(string levelName)
	{
		LevelScene.Load(levelName);
		return Step();
	}

	[Fact]
	public void EnemyAttacksInRangeAndKeepsAttacking()
	{
		Start("Level1");
		// The enemy stands at x=30, so the player is 11, then 5, then 70 units away: out of range,
		// in range, and out again with the AI staying on.
		LevelScene.activation.player.position = new Vector3(19, 0, 0);
		Assert.Contains("patrol=on ai=off", Step());
		LevelScene.activation.player.position = new Vector3(25, 0, 0);
		Assert.Contains("patrol=off ai=on", Step());
		LevelScene.activation.player.position = new Vector3(100, 0, 0);
		Assert.Contains("patrol=off ai=on", Step());
	}

	[Fact]
	public void AlarmWidensTheRangeUntilTheSceneStartsAgain()
	{
		Start("Level1");
		LevelScene.activation.player.position = new Vector3(200, 0, 0);
		// At 170 units the player is far out, yet the Activated pref turns the AI on; loading the
		// scene again sets Activated and Music back to 0.
		PlayerPrefs.SetInt("Activated", 1);
		Assert.Contains("patrol=off ai=on", Step());
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Contains("patrol=on ai=off", Start("Level1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Activated"));
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
	}

	[Fact]
	public void HudShowsHealthSegmentsAndAmmo()
	{
		Start("Level1");
		GameController.playerHealth = 500;
		GunJS.bulletCount = 7;
		GunJS.bulletCapacity = 30;
		string screen = Step();
		Assert.Contains("ammo, clockBG, clockFG2 x37, clockFG x19,", screen);
		Assert.EndsWith("\"Ammo 7\", \"/\", \"30\"", screen);
		GameController.playerHealth = 150;
		Assert.Contains("clockFG2 x37, clockFG1 x6,", Step());
	}

	[Fact]
	public void ShotButtonFlipsShotOncePerClick()
	{
		Start("Level1");
		// (100,40) lies in the rectangle spanning x 64 to 371 and y 14 to 86; the second click on
		// the same spot sets Shot back to 0.
		Assert.Contains("button 19 (64,14 307x72), button 20 (64,14 307x72)", Click(100, 40));
		Assert.Equal(1, PlayerPrefs.GetInt("Shot"));
		Assert.Contains("button 20 (64,14 307x72), button 11", Click(100, 40));
		Assert.Equal(0, PlayerPrefs.GetInt("Shot"));
	}

	[Fact]
	public void PauseFreezesTheLevelAndResumeUndoesIt()
	{
		GameController.Pause_Ad = true;
		Start("Level1");
		Host.key = KeyCode.Escape;
		Assert.Contains("[Level1 timeScale=0 audio=off controls=off", Step());
		Assert.Contains("pause, button 13 (410,202 512x101)", LevelScene.Describe());
		Assert.Equal(0, PlayerPrefs.GetInt("Pause"));
		Host.key = KeyCode.Escape;
		Assert.Contains("timeScale=1 audio=on controls=on", Step());
		Host.key = KeyCode.Escape;
		Step();
		// (500,250) lies in button 13's rectangle, x 410 to 922 and y 202 to 303, so this click
		// resumes.
		Assert.Contains("timeScale=1 audio=on controls=on", Click(500, 250));
		Assert.Contains("timeScale=0 audio=off controls=off", Click(1200, 30));
		Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
		// A reload builds a new GameController, so a different instance after the click shows the
		// level was loaded again.
		GameController old = LevelScene.controller;
		Click(500, 360);
		Assert.NotSame(old, LevelScene.controller);
		Assert.Equal("Level1", Application.loadedLevelName);
		Step();
		Click(1200, 30);
		Assert.Equal(0, PlayerPrefs.GetInt("Pause"));
		Click(500, 500);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void EscapeDoesNothingOnceDead()
	{
		Start("Level1");
		GameController.playerHealth = 0;
		Host.key = KeyCode.Escape;
		Assert.Contains("timeScale=1 audio=on", Step());
		Assert.False(GameController.isPause);
	}

	[Fact]
	public void HealthPrefRefillsHealthOnce()
	{
		Start("Level1");
		GameController.playerHealth = 300;
		PlayerPrefs.SetInt("Health", 1);
		Assert.Contains("clockFG x37", Step());
		Assert.Equal(1000, GameController.playerHealth);
		Assert.Equal(0, PlayerPrefs.GetInt("Health"));
	}

	[Fact]
	public void HigherScoreIsSavedAsBestScore()
	{
		Start("Level1");
		GameController.Score = 40;
		Step();
		Assert.Equal(40, LevelScene.controller.BestScore);
		Assert.Contains("BestScore\t:=40", File.ReadAllLines("PlayerPrefs.txt"));
	}

	[Fact]
	public void BloodShowsForThreeTenthsOfASecond()
	{
		Start("Level1");
		StaticEnemyAI.isDrawBloodTexture = true;
		// The flag set before the first frame keeps the overlay for frames 1 to 3, 0.3 s, and the
		// fourth frame draws none and finds the flag cleared.
		Assert.Contains("ammo, Blood, clockBG", Step());
		Assert.Contains("Blood", Step(2));
		Assert.DoesNotContain("Blood", Step());
		Assert.False(StaticEnemyAI.isDrawBloodTexture);
	}

	[Fact]
	public void ClearingLevel1LeadsToLevel2()
	{
		Start("Level1");
		PlayerPrefs.SetInt("MissionCompleted", 2);
		string screen = Step();
		Assert.StartsWith("[Level1 timeScale=0 audio=off controls=off patrol=on ai=off] levelCleared, button 26 (410,252 512x101)", screen);
		Assert.DoesNotContain("Ammo", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelClear"));
		// (500,280) hits button 26 at x 410 to 922 and y 252 to 353, which loads build index 3,
		// Level2.
		Click(500, 280);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Contains("[Level2 timeScale=1 audio=on controls=on", Step());
		Assert.Equal(0, PlayerPrefs.GetInt("MissionCompleted"));
	}

	[Fact]
	public void ClearedLevel2RestartsOrGoesToTheMenuWithTheIndicator()
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Start("Level2");
			PlayerPrefs.SetInt("MissionCompleted", 3);
			Assert.Contains("levelCleared, button 12 (410,252 512x101), button 14 (410,382 512x101)", Step());
			GameController old = LevelScene.controller;
			Click(500, 300);
			Assert.NotSame(old, LevelScene.controller);
			Assert.Equal("Level2", Application.loadedLevelName);
			Assert.Contains("Activity indicator started (Large)", output.ToString());
			Step();
			PlayerPrefs.SetInt("MissionCompleted", 2);
			Step();
			// (500,420) lies in button 14, y 382 to 483, and leads to the menu at index 0.
			Click(500, 420);
			Assert.Equal(0, Application.loadedLevel);
			// Splitting on the text gives one more piece than there are matches, so this counts
			// two indicator lines, one per click.
			Assert.Equal(2, output.ToString().Split("Activity indicator started").Length - 1);
		}
		finally
		{
			Console.SetOut(console);
		}
	}

	[Fact]
	public void DeathShowsGameOverTwoSecondsLaterAndRestartRevives()
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			GameController.Deatth_Ad = true;
			Start("Level1");
			GameController.playerHealth = 0;
			Assert.DoesNotContain("clockBG", Step());
			Assert.Equal(1, PlayerPrefs.GetInt("death"));
			Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
			// The frame that saw health 0 and 19 more make 2 seconds without the game-over screen;
			// the 21st frame shows it.
			Assert.DoesNotContain("gameOver", Step(19));
			Assert.Contains("[Level1 timeScale=0 audio=off controls=off", Step());
			Assert.Contains("gameOver, button 12 (410,252 512x101)", LevelScene.Describe());
			Assert.True(GameController.isPlayerDestroyed);
			// (500,300) lies in button 12, y 252 to 353, and revives the player with full health
			// of 1000.
			Click(500, 300);
			Assert.Contains("clockFG x37", Step());
			Assert.Equal(1000, GameController.playerHealth);
			GameController.playerHealth = 0;
			Step();
			Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
			Step(20);
			Click(500, 400);
			Assert.Equal(0, Application.loadedLevel);
			// Two deaths in this test give only one interstitial request.
			Assert.Equal(1, output.ToString().Split("Interstitial ad requested").Length - 1);
		}
		finally
		{
			Console.SetOut(console);
		}
	}
}
