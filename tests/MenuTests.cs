/*
 * Each test begins with Game.Start, then drives the menus and rounds by clicking named GUI records
 * and advancing simulated time with Host.Run or Host.Frame. It checks GG's menu state, drawn
 * textures, audio volume and on-screen numbers. J11 and J12 also read UserSave.bytes back through
 * Saved(), to show the best time-mode score surviving a finished round, a death and a restart.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void J2_SettingsAboutMuteAndHelpPages()
	{
		Game.Start();
		// On the opening menu Shell sits away from the origin and the tank moves over one second;
		// opening About later puts Shell back at zero.
		Vector3 shell = GameObject.Find("Shell").transform.position;
		Assert.NotEqual(Vector3.zero, shell);
		Vector3 showTank = GameObject.Find("tank").transform.position;
		Host.Run(1f);
		Assert.NotEqual(showTank, GameObject.Find("tank").transform.position);

		// S01_B03 toggles its submenu: the first click shows S01_B03_01, the second hides it, and
		// the third shows it again so its items can be clicked.
		Assert.False(Game.Drawn("S01_B03_01"));
		Game.Click("S01_B03");
		Assert.True(Game.Drawn("S01_B03_01"));
		Game.Click("S01_B03");
		Assert.False(Game.Drawn("S01_B03_01"));
		Game.Click("S01_B03");

		Game.Click("S01_B03_01");
		Assert.Equal(GameMenuState.M002, GG.GMState);
		Assert.True(Game.Drawn("GUI/about"));
		Assert.Equal(Vector3.zero, GameObject.Find("Shell").transform.position);
		Game.Click("S01_B05");
		Assert.Equal(GameMenuState.M001, GG.GMState);

		// Muting sets the Menu AudioSource volume to 0 and unmuting sets it back to 1.
		AudioSource audio = Game.Get<AudioSource>("Menu");
		Game.Click("S01_B03_02_0");
		Assert.True(GG.isMute);
		Assert.Equal(0f, audio.volume);
		Game.Click("S01_B03_02_1");
		Assert.False(GG.isMute);
		Assert.Equal(1f, audio.volume);

		Game.Click("S01_B03_03");
		Assert.True(Game.Drawn("GUI/2/rehp"));
		// Help pages wrap: two lefts from rehp reach snow, a third left returns to rehp, and right
		// from rehp goes straight to snow.
		Game.Click("left");
		Game.Click("left");
		Assert.True(Game.Drawn("GUI/2/snow"));
		Game.Click("left");
		Assert.True(Game.Drawn("GUI/2/rehp"));
		Game.Click("right");
		Assert.True(Game.Drawn("GUI/2/snow"));
		Game.Click("S01_B05");
		Assert.Equal(GameMenuState.M001, GG.GMState);
	}

	[Fact]
	public void J3_TimedRoundShowsLoadingThenHud()
	{
		Game.Start();
		Game.Click("S01_B01");
		Assert.Equal(GameMenuState.M099, GG.GMState);
		Assert.Equal("tan ke", Application.loadedLevelName);
		Assert.True(Game.Drawn("GUI/BG04"));
		// Three seconds of loading pass before state M004 and the in-round HUD appear.
		Host.Run(3f);
		Assert.Equal(GameMenuState.M004, GG.GMState);
		Assert.True(Game.Drawn("GUI/points"));
		Assert.Equal(0, Game.Number(930, 5));
		Assert.Equal(5, Game.Drawings("GUI/1/AmmoNum"));
		Assert.Equal(100f, Game.Find("GUI/1/HP_Mid_u").rect.width);
		// The value drawn at (840, 65) falls from 99 to 97 over the next two seconds.
		Assert.Equal(99, Game.Number(840, 65));
		Host.Run(2f);
		Assert.Equal(97, Game.Number(840, 65));
	}

	[Fact]
	public void J10_PauseResumeMuteHelpRestartAndQuit()
	{
		Game.Start();
		Game.Play();
		Game.Click("S02_B00");
		Assert.Equal(0f, Time.timeScale);
		// With timeScale 0, a full second of host time leaves Time.time unchanged.
		float paused = Time.time;
		Host.Run(1f);
		Assert.Equal(paused, Time.time);
		Assert.True(Game.Drawn("GUI/1/F_blank"));
		Game.Click("S02_B01");
		Assert.Equal(1f, Time.timeScale);
		// Time.time only advances once a frame runs after resuming.
		Host.Frame();
		Assert.True(Time.time > paused);

		Game.Click("S02_B00");
		Game.Click("S02_B03");
		Assert.True(GG.isMute);
		Game.Click("S02_B04");
		Assert.Equal(GameMenuState.M005, GG.GMState);
		Game.Click("left");
		Assert.True(Game.Drawn("GUI/2/pro"));
		// The same back button that returns to M001 from the main-menu help returns to M004 when
		// help was opened from the pause menu.
		Game.Click("S01_B05");
		Assert.Equal(GameMenuState.M004, GG.GMState);

		GameObject before = GameObject.Find("tankMy");
		Game.Click("S02_B02");
		// Unity's == reports a destroyed object as null while the C# reference stays set, so this
		// is how the test sees that restart destroyed the old tank.
		Assert.True(before == null);
		Assert.NotNull(GameObject.Find("tankMy"));
		Host.Run(3f);
		Assert.Equal(GameMenuState.M004, GG.GMState);
		Assert.Equal(1f, Time.timeScale);

		Game.Click("S02_B00");
		GUIRecord quit = Game.Find("S02_B05");
		// The 60-pixel offset lands the click inside the quit button's rect.
		Host.Click(quit.rect.x + 60, quit.rect.y + 60);
		Host.Frame();
		// Quitting takes two frames: the first enters M008 and writes the save, the second loads
		// menuCreate and returns to M001.
		Assert.Equal(GameMenuState.M008, GG.GMState);
		Assert.True(File.Exists(Path.Combine(Game.DataPath, "UserSave.bytes")));
		Host.Frame();
		Assert.Equal("menuCreate", Application.loadedLevelName);
		Assert.Equal(GameMenuState.M001, GG.GMState);
	}

	/// <summary>
	/// Deserializes the GameSaveData that the game wrote to UserSave.bytes in Game.DataPath.
	/// </summary>
	static GameSaveData Saved()
	{
		using (FileStream file = File.OpenRead(Path.Combine(Game.DataPath, "UserSave.bytes")))
		{
			return (GameSaveData)new BinaryFormatter().Deserialize(file);
		}
	}

	[Fact]
	public void J11_TimeUpRaisesBestScoreAndDeathKeepsIt()
	{
		Game.Start();
		Game.Play();
		BattleValue hull = Game.Get<BattleValue>("tankMy");
		// The raised HP keeps the player alive through the whole 100-second timed round.
		hull.maxHP = 100000;
		hull.HP = 100000;
		stickControl.score = 40;
		Host.Run(100f);
		Assert.True(Game.Drawn("timeEnd"));
		Assert.Equal(40, GG.timeScore);
		// Both slots hold 40 here; after the death below, (500, 270) still shows the best, 40,
		// while (500, 330) shows the round's 25.
		Assert.Equal(40, Game.Number(500, 270));
		Assert.Equal(40, Game.Number(500, 330));
		Game.Click("timeEnd");
		Assert.Equal("menuCreate", Application.loadedLevelName);
		Assert.Equal(40, Saved().timeScore);

		Host.Run(4f);
		Game.Play();
		stickControl.score = 25;
		Game.Get<BattleValue>("tankMy").HP = 1;
		// This waits at most 900 frames for death, and one more frame follows before the end
		// screen is checked.
		for (int i = 0; i < 900 && !stickControl.isDead; i++)
		{
			Host.Frame();
		}
		Host.Frame();
		Assert.True(Game.Drawn("endFree"));
		Assert.Equal(40, Game.Number(500, 270));
		Assert.Equal(25, Game.Number(500, 330));
		Assert.Equal(40, GG.timeScore);
	}

	[Fact]
	public void J12_ScoresSavedOnQuitAreShownAfterTheNextStart()
	{
		Game.Start();
		GG.timeScore = 70;
		// Quitting from the menu writes timeScore 70 to the save, and Game.Restart reads it back
		// into GG.
		Application.Quit();
		Assert.Equal(70, Saved().timeScore);

		Game.Restart();
		Assert.Equal(70, GG.timeScore);
		Game.Play();
		Game.Get<BattleValue>("tankMy").HP = 1;
		for (int i = 0; i < 900 && !stickControl.isDead; i++)
		{
			Host.Frame();
		}
		Host.Frame();
		Assert.Equal(70, Game.Number(500, 270));
	}
}
