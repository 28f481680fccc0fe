/*
 * Drives whole rounds through Game and Host to check combat: shell damage and kills, bomb and
 * homing shells, item drops and pickups, and the level-up skill choice. Each test starts a fresh
 * run, reaches play with a click, then steps frames and asserts on component fields, static
 * counters, clone counts by name and what the GUI drew.
 */
using UnityEngine;
using Xunit;

public class CombatTests
{
	/// <summary>
	/// Sets maxHP together with HP, so a test can give a tank more hit points than its own maximum,
	/// as 20 is above the 5 EnemyTests reads, and each hit's damage can be read off exactly.
	/// </summary>
	static GameObject Enemy(Vector3 at, int hp)
	{
		GameObject enemy = Game.FirstEnemy();
		Host.Run(0.7f);
		enemy.transform.position = at;
		BattleValue stats = enemy.GetComponent<BattleValue>();
		stats.maxHP = hp;
		stats.HP = hp;
		return enemy;
	}

	[Fact]
	public void J8_ShellsDamageKillScoreAndVanish()
	{
		Game.Start();
		Game.Click("S01_B01");
		GameObject player = GameObject.Find("tankMy");
		stickControl sc = player.GetComponent<stickControl>();
		GameObject enemy = Enemy(new Vector3(30, 0.1f, 21), 12);
		BattleValue stats = enemy.GetComponent<BattleValue>();
		Game.FireAt(enemy.transform.position, 0.1f);
		// Stops at the first change or after 90 frames, so a miss fails the assert instead of
		// hanging; 12 down to 7 means one shell did 5.
		for (int i = 0; i < 90 && stats.HP == 12; i++)
		{
			Host.Frame();
		}
		Assert.Equal(7, stats.HP);
		Assert.Equal("smoke(Clone)", enemy.transform.GetChild(enemy.transform.childCount - 1).name);
		Host.Run(1.6f);
		Assert.Equal(0, Game.Count("smoke(Clone)"));

		Game.FireAt(enemy.transform.position, 1.3f);
		for (int i = 0; i < 150 && enemy != null; i++)
		{
			Host.Frame();
		}
		// Relies on a destroyed GameObject comparing equal to null under Unity's equality
		// operator.
		Assert.True(enemy == null);
		Assert.Equal(1, Game.Count("BANG(Clone)"));
		// One kill gives score 20 and EXP 5; the blast clone is gone 0.6 s later and every shell
		// clone 2.5 s after that.
		Assert.Equal(20, stickControl.score);
		Assert.Equal(5, sc.EXP);
		Assert.Equal(2, enemyBorn.enemyNum);
		AudioSource sounds = Game.Get<AudioSource>("Main Camera");
		Assert.Contains("fire", sounds.played);
		Assert.Contains("bang", sounds.played);
		Host.Run(0.6f);
		Assert.Equal(0, Game.Count("BANG(Clone)"));
		Host.Run(2.5f);
		Assert.Equal(0, Game.Count("Missile(Clone)"));

		// Two shells meeting one enemy in the same frame kill it once.
		GameObject next = Enemy(new Vector3(30, 0.1f, 21), 5);
		int left = enemyBorn.enemyNum;
		for (int i = 0; i < 2; i++)
		{
			// Both shells are created on the enemy, so both touch it in the next frame; exactly
			// one death must follow: the count down by one, the score up to 40 and one blast.
			Rigidbody shell = (Rigidbody)Object.Instantiate(sc.bullet, next.transform.position, Quaternion.identity);
			shell.GetComponent<MissileAI>().Owner = player;
			shell.GetComponent<MissileAI>().AttectPower = 5;
		}
		Host.Frame();
		Assert.True(next == null);
		Assert.Equal(left - 1, enemyBorn.enemyNum);
		Assert.Equal(40, stickControl.score);
		Assert.Equal(1, Game.Count("BANG(Clone)"));

		BattleValue hull = player.GetComponent<BattleValue>();
		hull.HP = 2;
		// Waits up to 600 frames for enemy fire to take 2 HP to 0 or below, which must also set
		// the static isDead.
		for (int i = 0; i < 600 && hull.HP == 2; i++)
		{
			Host.Frame();
		}
		Assert.True(hull.HP <= 0);
		Assert.True(stickControl.isDead);
	}

	[Fact]
	public void BombShellsHurtTheAreaNotTheTarget()
	{
		Game.Start();
		Game.Click("S01_B01");
		TankStateControl skills = Game.Get<TankStateControl>("tankMy");
		skills.SkillLvUp((int)rTankSkills.Skill_MissileBomb);
		Game.FirstEnemy();
		// The extra 2 s lets tank1 spawn; it is then set 1.2 units from the aimed tank on z.
		Host.Run(2f);
		GameObject first = Enemy(new Vector3(30, 0.1f, 19), 20);
		GameObject second = GameObject.Find("tank1");
		second.transform.position = new Vector3(30, 0.1f, 20.2f);
		second.GetComponent<BattleValue>().maxHP = 20;
		second.GetComponent<BattleValue>().HP = 20;
		Game.FireAt(first.transform.position, 0.1f);
		for (int i = 0; i < 90 && Game.Count("BombFire(Clone)") == 0; i++)
		{
			Host.Frame();
		}
		// One frame after the 0.5-radius blast appears, both tanks are down from 20 to 15.
		Assert.Equal(0.5f, GameObject.Find("BombFire(Clone)").GetComponent<SphereCollider>().radius);
		Host.Frame();
		Assert.Equal(15, first.GetComponent<BattleValue>().HP);
		Assert.Equal(15, second.GetComponent<BattleValue>().HP);
		Host.Run(0.6f);
		Assert.Equal(0, Game.Count("BombFire(Clone)"));
	}

	[Fact]
	public void HomingShellsCostTwoAndTurnToTheFirstEnemy()
	{
		Game.Start();
		Game.Click("S01_B01");
		GameObject player = GameObject.Find("tankMy");
		player.GetComponent<TankStateControl>().SkillLvUp((int)rTankSkills.Skill_MissileFollow);
		stickControl sc = player.GetComponent<stickControl>();
		GameObject enemy = Enemy(new Vector3(35, 0.1f, 17), 20);
		// Aims one unit along +x, not at the enemy at (35, 17), so only a turning shell can land
		// the hit below; ammo must be 28 of 30.
		Game.FireAt(player.transform.position + new Vector3(1, 0, 0), 0.1f);
		Host.Frame();
		Host.Frame();
		Assert.Equal(28, sc.nums);
		for (int i = 0; i < 90 && enemy.GetComponent<BattleValue>().HP == 20; i++)
		{
			Host.Frame();
		}
		Assert.Equal(15, enemy.GetComponent<BattleValue>().HP);
	}

	[Fact]
	public void J9_ItemsDropRarelyAndWorkWhenPickedUp()
	{
		Game.Start();
		Game.Play();
		dropManager drops = Game.Get<dropManager>("Drop");
		// 300 drops three units apart; 12 to 40 items means 4 to about 13 percent, and all of them
		// vanish within 9.6 s.
		for (int i = 0; i < 300; i++)
		{
			drops.DropItme(new Vector3(i * 3, 0, -50));
		}
		int reHP = Game.Count("reHP(Clone)");
		int shield = Game.Count("shield(Clone)");
		int snow = Game.Count("snow(Clone)");
		Assert.InRange(reHP + shield + snow, 12, 40);
		Assert.True(reHP > 0 && shield > 0 && snow > 0);
		Host.Run(9.6f);
		Assert.Equal(0, Game.Count("reHP(Clone)") + Game.Count("shield(Clone)") + Game.Count("snow(Clone)"));

		GameObject player = GameObject.Find("tankMy");
		BattleValue hull = player.GetComponent<BattleValue>();
		hull.HP = 50;
		int score = stickControl.score;
		Object.Instantiate(drops.drop01, player.transform.position, Quaternion.identity);
		// Two frames let the pickup register: 50 HP becomes 70 and the score rises by 5.
		Host.Frame();
		Host.Frame();
		Assert.Equal(70, hull.HP);
		Assert.Equal(score + 5, stickControl.score);
		Assert.Equal(0, Game.Count("reHP(Clone)"));

		Object.Instantiate(drops.drop02, player.transform.position, Quaternion.identity);
		Host.Frame();
		Assert.True(player.GetComponent<stickControl>().isProtect);
		Assert.Equal(1, Game.Count("protect(Clone)"));
		Rigidbody ammo = GameObject.FindWithTag("Enemy").GetComponent<enemyAI>().bullet;
		// A power-4 enemy shell leaves the protected player at 70; 7 s later the protection is
		// gone.
		Rigidbody shot = (Rigidbody)Object.Instantiate(ammo, player.transform.position, Quaternion.identity);
		shot.GetComponent<MissileAI>().Owner = GameObject.FindWithTag("Enemy");
		shot.GetComponent<MissileAI>().AttectPower = 4;
		Host.Frame();
		Assert.Equal(70, hull.HP);
		Host.Run(7f);
		Assert.False(player.GetComponent<stickControl>().isProtect);
		Assert.Equal(0, Game.Count("protect(Clone)"));

		Object.Instantiate(drops.drop03, player.transform.position, Quaternion.identity);
		Host.Frame();
		foreach (GameObject part in GameObject.FindGameObjectsWithTag("frozen"))
		{
			Assert.Equal(new Color(0, 0.75f, 1), part.renderer.materials[1].color);
		}
		Assert.Equal(score + 15, stickControl.score);
	}

	[Fact]
	public void J13_LevelUpOffersThreeSkillsAndAppliesThePick()
	{
		Game.Start();
		GG.isTimeMode = false;
		Game.Play();
		GameObject player = GameObject.Find("tankMy");
		stickControl sc = player.GetComponent<stickControl>();
		TankStateControl skills = player.GetComponent<TankStateControl>();
		// Eight calls with no argument reach level 1, with maxEXP then 41 and EXP 0.
		for (int i = 0; i < 8; i++)
		{
			sc.TankGetExp(null);
		}
		Assert.Equal(1, sc.TankLevel);
		Assert.Equal(41, sc.maxEXP);
		Assert.Equal(0, sc.EXP);
		Host.Frame();
		Assert.True(Game.Drawn("GUI/Lvup"));
		Host.Run(2.1f);
		Assert.Equal(GameMenuState.M009, GG.GMState);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Game.Drawn("GUI/4/01"));
		Assert.NotEqual(skills.PickSkills[0], skills.PickSkills[1]);
		Assert.NotEqual(skills.PickSkills[1], skills.PickSkills[2]);
		Assert.NotEqual(skills.PickSkills[0], skills.PickSkills[2]);
		Assert.DoesNotContain(rTankSkills.skill_None, skills.PickSkills);

		int picked = (int)skills.PickSkills[0];
		int level = skills.Skills[picked].SkillLv;
		int maxHP = player.GetComponent<BattleValue>().maxHP;
		// The test expects this button to raise the first offered skill one level, restore play
		// and time scale 1, and give +20 maxHP or an attack of 10 for those skills.
		Game.Click("GUI/4/02");
		Assert.Equal(level + 1, skills.Skills[picked].SkillLv);
		Assert.Equal(GameMenuState.M004, GG.GMState);
		Assert.Equal(1f, Time.timeScale);
		if (picked == (int)rTankSkills.Skill_MaxHP)
		{
			Assert.Equal(maxHP + 20, player.GetComponent<BattleValue>().maxHP);
		}
		if (picked == (int)rTankSkills.Skill_Fire)
		{
			Assert.Equal(10, player.GetComponent<BattleValue>().Attect);
		}
	}
}
