using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh through the host interface and the player's level builders, and reads
/// what the last frame drew.
/// </summary>
public static class Game
{
	public static string DataPath;

	/// <summary>A new run on a new save folder, up to the main menu.</summary>
	public static void Start()
	{
		DataPath = Path.Combine(Path.GetTempPath(), "tankgame-test-" + Guid.NewGuid().ToString("N"));
		Restart();
	}

	/// <summary>A new run that keeps the save folder of the last one.</summary>
	public static void Restart()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
		Host.Reset();
		GG.GK = new GameKit();
		GG.GMState = GameMenuState.M001;
		GG.isPaused = false;
		GG.isPAY = false;
		GG.isTimeMode = true;
		GG.isMute = false;
		GG.highScore = 0;
		GG.timeScore = 0;
		stickControl.isDead = false;
		Menu_UI.isOtherLvup = false;
		Levels.Register();
		Host.Seed(7);
		Host.StartLevel("begin");
		Host.Frame();
		Host.Frame();
	}

	/// <summary>From the main menu into a timed round, until play (M004) shows.</summary>
	public static void Play()
	{
		Click("S01_B01");
		Host.Run(3f);
		Assert.Equal(GameMenuState.M004, GG.GMState);
	}

	public static GUIRecord Find(string name)
	{
		foreach (GUIRecord r in Host.Screen)
		{
			if (r.name == name)
			{
				return r;
			}
		}
		return null;
	}

	public static int Drawings(string name)
	{
		int n = 0;
		foreach (GUIRecord r in Host.Screen)
		{
			if (r.name == name)
			{
				n++;
			}
		}
		return n;
	}

	public static bool Drawn(string name)
	{
		return Find(name) != null;
	}

	/// <summary>Clicks the middle of the named button of the last frame; runs that frame and the next.</summary>
	public static void Click(string name)
	{
		Click(name, 0.5f);
	}

	/// <summary>Clicks the named button at that fraction of its width, where no earlier button lies.</summary>
	public static void Click(string name, float across)
	{
		GUIRecord r = Find(name);
		Assert.True(r != null, name + " is not on screen");
		Host.Click(r.rect.x + r.rect.width * across, r.rect.y + r.rect.height / 2);
		Host.Frame();
		Host.Frame();
	}

	/// <summary>The number that showNumber drew with its last digit at (x, y).</summary>
	public static int Number(float x, float y)
	{
		int value = 0;
		int scale = 1;
		bool found = true;
		for (int i = 0; found; i++)
		{
			found = false;
			foreach (GUIRecord r in Host.Screen)
			{
				if (r.name.StartsWith("num") && r.rect.y == y && r.rect.x == x - i * 23)
				{
					value += (r.name[3] - '0') * scale;
					scale *= 10;
					found = true;
					break;
				}
			}
		}
		return value;
	}

	/// <summary>Holds the fire stick towards a world point, as seen from tankMy.</summary>
	public static void FireAt(Vector3 target, float seconds)
	{
		Vector3 d = target - GameObject.Find("tankMy").transform.position;
		d.y = 0;
		d = d.normalized;
		// The fire stick's (x, y) aims along world (y, 0, -x).
		Host.Touch(840 - d.z * 70, 120 + d.x * 70, seconds);
	}

	public static int Count(string objectName)
	{
		int n = 0;
		foreach (GameObject go in Host.Objects())
		{
			if (go.name == objectName)
			{
				n++;
			}
		}
		return n;
	}

	/// <summary>Runs frames until the first enemy is there, and returns it.</summary>
	public static GameObject FirstEnemy()
	{
		for (int i = 0; i < 300 && GameObject.FindWithTag("Enemy") == null; i++)
		{
			Host.Frame();
		}
		Host.Frame();
		return GameObject.FindWithTag("Enemy");
	}

	public static T Get<T>(string objectName) where T : Component
	{
		return GameObject.Find(objectName).GetComponent<T>();
	}
}
