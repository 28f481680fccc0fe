/*
 * Plain data types shared by the game scripts: a fixed-layout 128-byte save record, skill level
 * and skill configuration records, and enums for language, tank skills, connection states and menu
 * states.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public enum StrLanguage : int
{
	L_English = 0,
	L_Chinese
}

[Serializable]
[StructLayout(LayoutKind.Sequential, Size = 128, Pack = 1)]
public struct GameSaveData                              //Size  128B
{
	public int highScore;
	public int timeScore;
	/// <summary>
	/// The two ints take 8 bytes and this array 120, filling the declared Size of 128 with Pack 1,
	/// so SizeConst and Size must change together.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 120)]
	public byte[] ube;
}


public struct skilldata
{	
	public byte Max_SkillLv;												//Skill MAX Level [0..251]
};

public struct SkillType								{	public byte SkillLv;	}				//Skill Level [Level between 0..skilldata[SkillType].Max_SkillLv]

public struct rSkilldata
{	public byte SkillID;												//Skill ID [0..251]
	public string SkillName_CN;											//Skill Name
	public string SkillInfo_CN;											//Skill Info
	public string SkillEff_CN;											//Skill Effect	
	public string SkillName_EN;											//Skill Name
	public string SkillInfo_EN;											//Skill Info
	public string SkillEff_EN;											//Skill Effect
	public ushort ValueX;												//Skill 加成百分比   [0..100] 100＝100%
}

/// <summary>
/// Values 0 to 6 are cast to byte and used as indices into the skill arrays read by stickControl.
/// </summary>
public enum rTankSkills{
	skill_None = -1,
	Skill_Speed = 0,
	Skill_MaxHP,
	Skill_Fire,
	Skill_MissileRegain,
	Skill_MissileSpeed,
	Skill_MissileFollow,
	Skill_MissileBomb
}

public enum tBlueToothState
{
    BT_None = 0,
    BT_Open,
    BT_Ready,   
    BT_ServerConnect,
    BT_ClinetConnect,
    BT_ServerConnected,
    BT_ClinetConnected
}

public enum GameMenuState : int
{
	M000 = 0,
	M001,
	M002,
	M003,
	M004,
	M005,
	M006,
	M007,
	M008,
	M009,
	M099=99
}
