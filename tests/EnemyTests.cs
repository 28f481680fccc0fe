/*
 * Checks enemy waves and behaviour, steering rounds through static counters, a private field set
 * by reflection and a fixed random seed. J6 fixes where spawns land and which wave comes next; J7
 * times shots, the approach, a freeze and the return after a fall.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	[Fact]
	public void J6_WavesSpawnApartAtFreePointsAndAdvance()
	{
		Game.Start();
		// A seed whose second spawn draws point 1 (two offsets, then the point, per spawn).
		int seed = 0;
		// Replays two spawns' draws, two offsets and one point each; seed++ runs once more after a
		// match, hence seed - 1 below.
		for (bool found = false; !found; seed++)
		{
			System.Random r = new System.Random(seed);
			r.Next(-1, 1); r.Next(-1, 1); r.Next(1, 6); r.Next(-1, 1); r.Next(-1, 1);
			found = r.Next(1, 6) == 1;
		}
		Host.Seed(seed - 1);
		Game.Click("S01_B01");
		Host.Frame();
		Assert.Equal(3, enemyBorn.enemyNum);
		Assert.Equal(100, enemyBorn.enemyDiff);
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		// With the player parked on eb01, the second tank, due between 1.6 and 1.9 s, must appear
		// within 1.5 of eb02.
		GameObject.Find("tankMy").transform.position = GameObject.Find("eb01").transform.position;
		Host.Run(1.6f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		Host.Run(0.3f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Vector3 second = GameObject.Find("tank1").transform.position;
		Assert.True(Vector3.Distance(second, GameObject.Find("eb02").transform.position) < 1.5f);

		// Clearing enemyNum ends the wave on the next frame: then 4 tanks at difficulty 110, and
		// with wave forced to 4, 7 tanks at 148.
		enemyBorn.enemyNum = 0;
		Host.Frame();
		Assert.Equal(4, enemyBorn.enemyNum);
		Assert.Equal(110, enemyBorn.enemyDiff);

		enemyBorn waves = Game.Get<enemyBorn>("eb02");
		typeof(enemyBorn).GetField("wave", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(waves, (byte)4);
		enemyBorn.enemyNum = 0;
		Host.Frame();
		Assert.Equal(7, enemyBorn.enemyNum);
		Assert.Equal(148, enemyBorn.enemyDiff);

		// The last slot, 99, is an empty slot copied (two type-5 tanks); both still come.
		typeof(enemyBorn).GetField("wave", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(waves, (byte)98);
		enemyBorn.enemyNum = 0;
		Host.Frame();
		Assert.Equal(2, enemyBorn.enemyNum);
		int enemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
		Host.Run(6f);
		Assert.Equal(enemies + 2, GameObject.FindGameObjectsWithTag("Enemy").Length);
	}

	[Fact]
	public void J7_EnemyStatsChaseFireFreezeAndFall()
	{
		Game.Start();
		Game.Click("S01_B01");
		GameObject enemy = Game.FirstEnemy();
		BattleValue stats = enemy.GetComponent<BattleValue>();
		Assert.Equal(5, stats.maxHP);
		Assert.Equal(4, stats.Attect);
		Game.Get<BattleValue>("tankMy").HP = 100;
		Transform player = GameObject.Find("tankMy").transform;
		float before = Vector3.Distance(player.position, enemy.transform.position);

		List<float> shots = new List<float>();
		HashSet<GameObject> seen = new HashSet<GameObject>();
		// Notes the time each new shell of this enemy first appears; the set stops a shell being
		// counted again on later frames.
		for (int i = 0; i < 30 * 8; i++)
		{
			Host.Frame();
			foreach (GameObject go in Host.Objects())
			{
				if (go.name == "Ammo(Clone)" && go.GetComponent<MissileAI>().Owner == enemy && seen.Add(go))
				{
					shots.Add(Time.time);
				}
			}
		}
		Assert.True(shots.Count >= 2);
		Assert.InRange(shots[1] - shots[0], 3.45f, 3.6f);
		Assert.True(Vector3.Distance(player.position, enemy.transform.position) < before - 5f);
		Host.Run(12f);
		// After 12 s more the enemy holds about 3 units from the player.
		Assert.InRange(Vector3.Distance(player.position, enemy.transform.position), 2.9f, 3.01f);

		// Moving the player away first means only the freeze can keep the chasing enemy still for
		// 4.5 s.
		player.position = player.position + new Vector3(0, 0, 6);
		Object.Instantiate(Game.Get<dropManager>("Drop").drop03, player.position, Quaternion.identity);
		Host.Frame();
		Renderer paint = enemy.transform.GetChild(2).GetComponent<Renderer>();
		Assert.Equal(new Color(0, 0.75f, 1), GameObject.FindWithTag("frozen").renderer.materials[0].color);
		Vector3 frozenAt = enemy.transform.position;
		Host.Run(4.5f);
		Assert.Equal(frozenAt, enemy.transform.position);
		Assert.Equal("ice(Clone)", enemy.transform.GetChild(3).name);
		// 5.5 s after the pickup the paint is white and the ice child is gone; 0.5 s later the
		// enemy moves.
		Host.Run(1f);
		Assert.Equal(Color.white, paint.materials[0].color);
		Assert.Equal(3, enemy.transform.childCount);
		Host.Run(0.5f);
		Assert.NotEqual(frozenAt, enemy.transform.position);

		// An enemy below the ground reappears within 0.5 of one of eb01 to eb04.
		enemy.transform.position = new Vector3(0, -25, 0);
		Host.Frame();
		float nearest = 100f;
		for (int i = 1; i <= 4; i++)
		{
			nearest = System.Math.Min(nearest, Vector3.Distance(enemy.transform.position, GameObject.Find("eb0" + i).transform.position));
		}
		Assert.True(nearest < 0.5f);
	}
}
