/*
 * Tracks a player tank's skill levels against per-skill caps and applies level-ups to its
 * BattleValue. Start fills the caps and the starting levels. PickSkill offers up to three
 * upgradable skills and switches menu. SkillLvUp raises one level, applies its stat effect and
 * sends the index to the peer, whose netChange repeats the same step without sending again.
 */
using UnityEngine;
using System.Collections;

public class TankStateControl : MonoBehaviour {
	
	BattleValue BV;
	DataReader DReader;
	
	public skilldata[] skilldata = new skilldata[7];		//Max Lv
	public SkillType[] Skills    = new SkillType[7];		//現在Lv
	
	public rTankSkills[] PickSkills = new rTankSkills[3];  	//Pick的技能
	void Start()
	{
		BV = gameObject.GetComponent<BattleValue>();
		GameObject tmpObject = GameObject.Find("DataControler");
		DReader = tmpObject.GetComponent<DataReader>();
		
		//技能等級上限
		skilldata[0].Max_SkillLv = 5;			//airState
		skilldata[1].Max_SkillLv = 5;			//maxHP
		skilldata[2].Max_SkillLv = 7;			//Attect
		skilldata[3].Max_SkillLv = 10;			//speedMar
		skilldata[4].Max_SkillLv = 7;			//MaxMissile
		skilldata[5].Max_SkillLv = 1;			//MissileFollow
		skilldata[6].Max_SkillLv = 6;			//dropChance
		
		//現有技能初始化

		Skills[0].SkillLv = 0;
		Skills[1].SkillLv = 0;
		Skills[2].SkillLv = 1;
		Skills[3].SkillLv = 1;
		Skills[4].SkillLv = 1;
		Skills[5].SkillLv = 0;
		Skills[6].SkillLv = 0;

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//抽技能
	void PickSkill()
	{
		for(int i=0 ; i<3 ; i++)
			PickSkills[i] = rTankSkills.skill_None;
		
		ArrayList list = new ArrayList();
		int idx = 0;
		//特別技能
		if(Skills[5].SkillLv < skilldata[5].Max_SkillLv)//可升級尋標導引砲
		{
			// Range(0,100) yields 0–99, so this slot is offered with a 20% chance.
			int tmp = UnityEngine.Random.Range(0,100);
			if(tmp < 20)
			{
				PickSkills[idx] = rTankSkills.Skill_MissileFollow;
				idx++;
			}
		}
		for(int i=0;i<=6;i++)
		{
			// Index 5 is offered only by the dedicated rolls above and below.
			if(i==5)continue;
			if(Skills[i].SkillLv < skilldata[i].Max_SkillLv)
				list.Add(i);
		}
		
		if(list.Count <= 0)
		{
			if(Skills[5].SkillLv < skilldata[5].Max_SkillLv)//可升級尋標導引砲
			{
				PickSkills[idx] = rTankSkills.Skill_MissileFollow;
				idx++;
			}
			else return;
			
			GG.ChangeMenu(GameMenuState.M009);
			
			return;
		}
		for(int i=idx ; i<3 ; i++)
		{
			if(list.Count <= 0){
				GG.ChangeMenu(GameMenuState.M009);
				return;
			}
			int r = UnityEngine.Random.Range(0,list.Count);
			// The skill index is cast straight to rTankSkills, and drawn entries are removed so no
			// skill is offered twice. Slots left over when the list runs out stay skill_None.
			PickSkills[i] = (rTankSkills)(int)list[r];
			list.RemoveAt(r);
		}
		
		GG.ChangeMenu(GameMenuState.M009);
	}
	
	//技能升級
	public void SkillLvUp(int idx)
	{
		// At the cap the level is clamped, and the method returns before any stat change or
		// network send.
		if(Skills[idx].SkillLv < skilldata[idx].Max_SkillLv)
			Skills[idx].SkillLv++;
		else
		{
			Skills[idx].SkillLv = skilldata[idx].Max_SkillLv;
			return;
		}
		
		int val = DReader.skill[idx].ValueX;
		switch(idx)
		{
		case 1:
			BV.maxHP += val;
			BV.HP += val;
			break;
		case 2:
			// Attack is recomputed from the level rather than added to: level 3 with ValueX 2
			// gives 6.
			BV.Attect = Skills[2].SkillLv * val;
			break;
		}
		
		if (GG.GK.isConnected()){
			string msg = idx.ToString();
			GG.GK.sendData(this.gameObject.name, "netChange", msg, false); 
		}
	}
	void netChange(string param)
	{
		int idx;
		if(!int.TryParse(param, out idx))
			return;
		if(idx < 0 || idx >= Skills.Length || idx >= skilldata.Length)
			return;
		
		if(Skills[idx].SkillLv < skilldata[idx].Max_SkillLv)
			Skills[idx].SkillLv++;
		else
		{
			Skills[idx].SkillLv = skilldata[idx].Max_SkillLv;
			return;
		}
		
		int val = DReader.skill[idx].ValueX;
		switch(idx)
		{
		case 1:
			BV.maxHP += val;
			BV.HP += val;
			break;
		case 2:
			BV.Attect = Skills[2].SkillLv * val;
			break;
		}
	}
}
