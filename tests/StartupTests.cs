/*
 * Checks StringTranslate's placeholders, and the start-up path from level begin, through loading
 * and reading the skill table, to the main menu in menuCreate.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartupTests
{
	[Fact]
	public void J17_TranslateFillsLevelValueAndNewLine()
	{
		// With 3 and 5, $0& yields 3, @ becomes a line break, and $0* yields 15.
		Assert.Equal("Lv 3\nAttack 15", StringTranslate.Translate("Lv $0&$0@Attack $0*", 3, 5));
	}

	[Fact]
	public void J1_StartReadsSkillsMakesSaveAndOpensMainMenu()
	{
		// A fresh GUID directory means no earlier save exists, so start-up must create one.
		Game.DataPath = Path.Combine(Path.GetTempPath(), "tankgame-test-j1-" + System.Guid.NewGuid().ToString("N"));
		System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Game.DataPath);
		Host.Reset();
		Levels.Register();
		GG.GMState = GameMenuState.M001;
		Host.StartLevel("begin");
		Host.Frame();
		Assert.True(Game.Drawn("GUI/BG04"));
		Assert.True(Application.isLoadingLevel);
		DataReader reader = Game.Get<DataReader>("DataControler");
		// Skill names are padded with '\0', which is trimmed before comparing.
		Assert.Equal("Speed", reader.skill[0].SkillName_EN.TrimEnd('\0'));
		Assert.Equal("速度", reader.skill[0].SkillName_CN.TrimEnd('\0'));
		Assert.Equal(50, reader.skill[6].ValueX);
		Assert.NotNull(DataContraler.save.ube);

		// By the second frame begin is gone, while DataControler survives into menuCreate.
		Host.Frame();
		Assert.Equal("menuCreate", Application.loadedLevelName);
		Assert.Null(GameObject.Find("begin"));
		Assert.NotNull(GameObject.Find("DataControler"));
		Assert.True(Game.Drawn("GUI/logo"));
		Assert.True(Game.Drawn("S01_B01"));
	}
}
