/*
 * Runs one tank from two on-screen joysticks: driving, turret aiming, firing missiles from a
 * regenerating ammo pool, item pickups, experience and levels, and the HUD. When
 * GG.GK.isConnected() is true both tanks carry this script, but Update, OnGUI, OnCollisionEnter
 * and TankGetExp act only on the local one: tankMy when not isClient, tankOther when isClient.
 * Each local action is passed to GG.GK.sendData with the name of a net* method of this class and a
 * comma-separated payload that this method parses and applies. Speeds, reload time and missile
 * flags come from TankStateControl skill levels scaled by DataReader percentages.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;


	public class stickControl : MonoBehaviour 
{
		
		public Joystick moveJoystick;
		public Joystick fireJoystick;
	
		public GUITexture MoveJoy;
		public GUITexture FireJoy;

	/// <summary>
	/// True while a shield pickup is active; Ammo collisions are ignored until protectTime passes.
	/// </summary>
	public bool isProtect;
	/// <summary>
	/// Static, so one value is shared by every tank; Start resets it and WaitAndPrint checks it.
	/// </summary>
	public static bool isDead;

	public float reLoadspeed;

		
		public GameObject tankPipe;

		
	public GameObject probj;
	/// <summary>
	/// Current ammo, refilled by one per reload interval up to maxNum; a follow missile costs 2, a
	/// normal one 1.
	/// </summary>
	public byte nums;
	public byte maxNum;
	public int  EXP;
	public int maxEXP;


	
		public Transform firepoint;
	
		public  Rigidbody bullet;
	
		public GUIStyle myStyle;

	public byte TankLevel;


	
	

	
	public TankStateControl TSC;

	/// <summary>
	/// Static and reset to 0 by each instance's Start, so both tanks add to and display the same
	/// total.
	/// </summary>
	public static int score;
	private float lastFireTime;

	private float lastReloadTime;
	private float lastUpdataTime;
	private float protectTime;
		
	private Texture2D Exp_u;
	private Texture2D Exp_d;
	private Texture2D Blood_Left_u;
	private Texture2D Blood_Left_d;
	private Texture2D Blood_Mid_u;
	private Texture2D Blood_Mid_d;
	private Texture2D Blood_Right_u;
	private Texture2D Blood_Right_d;
private Texture2D Ammo;
	
	
	

	
	private Texture2D LevelUp;
	private Texture2D Level;
	
	
	private Texture2D sce;

	private GameObject pro;
	private BattleValue BattleV;
	
	private sound SoundPlayer;
	public Transform propt;
public showNumber ShowN;

	
	//read datas
	private DataReader DReader;
	
	private bool isLvup;
	private float lvTime;

	//Setup Gui Screen
	public Vector2 guiScale;
	/// <summary>
	/// Ratios of the real screen to a 960x640 layout, e.g. 1920x1280 gives 2 and 2.
	/// </summary>
	public float wScale;
	public float hScale;
	
		private int fireC;
		private int reother;
	private int recive;
	

		void Start () 
	
		{
		

			// Without a connection the second tank is removed before any setup runs.
			if(!GG.GK.isConnected() && gameObject.name == "tankOther")
			{
				Destroy(gameObject);
				return;
			}
		wScale = Screen.width/960f;
		hScale = Screen.height/640f;
		guiScale = new Vector2(wScale, hScale);
		if(ShowN == null)
		{
			GameObject gg = GameObject.Find("ShowNumbers");
			ShowN = gg.GetComponent<showNumber>();
		}
		score = 0;
		TSC = gameObject.GetComponent<TankStateControl>();
	
		BattleV = gameObject.GetComponent<BattleValue>();
		
		SoundPlayer = Camera.mainCamera.GetComponent<sound>();
		
		
		GameObject DG = GameObject.Find("DataControler");
		// DataControler must exist in the scene; its DataReader supplies the skill percentages
		// used by MoveSpeed and the other stat methods.
		DReader = DG.GetComponent<DataReader>();
		
		//Temp BattleValue
		initBattleValue();
		isLvup  = false;
	
			nums = 30;
		maxNum = 30;
		EXP = 0;
		maxEXP = 40;
		
			TankLevel = 0;
	

				lastFireTime = Time.time;
		lastReloadTime = Time.time;
		lastUpdataTime = Time.time;
		isProtect = false;
isDead = false;
	
		// Both axes use wScale, so the joystick pads grow uniformly with screen width and keep
		// their shape.
		MoveJoy.pixelInset = new Rect(MoveJoy.pixelInset.x*wScale,MoveJoy.pixelInset.y*wScale,MoveJoy.pixelInset.width*wScale,MoveJoy.pixelInset.height*wScale);
		FireJoy.pixelInset = new Rect(FireJoy.pixelInset.x*wScale,FireJoy.pixelInset.y*wScale,FireJoy.pixelInset.width*wScale,FireJoy.pixelInset.height*wScale);
			
			Ammo = Resources.Load("GUI/1/AmmoNum") as Texture2D;
			
				Exp_u = Resources.Load("GUI/1/EXP_u") as Texture2D;
			Exp_d = Resources.Load("GUI/1/EXP_d") as Texture2D;
			Blood_Left_u = Resources.Load("GUI/1/HP_Left_u") as Texture2D;
			Blood_Left_d = Resources.Load("GUI/1/HP_Left_d") as Texture2D;
			Blood_Mid_u = Resources.Load("GUI/1/HP_Mid_u") as Texture2D;
			Blood_Mid_d = Resources.Load("GUI/1/HP_Mid_d") as Texture2D;
			Blood_Right_u = Resources.Load("GUI/1/HP_Right_u") as Texture2D;
			Blood_Right_d = Resources.Load("GUI/1/HP_Right_d") as Texture2D;
			LevelUp = Resources.Load("GUI/Lvup") as Texture2D;
			sce = Resources.Load("GUI/points") as Texture2D;
			Level = Resources.Load("GUI/lv") as Texture2D;
			
	
		}
		
		void initBattleValue()
	
		{
			// Must run after BattleV is fetched in Start; maxHP and HP also serve as pixel widths
			// of the HUD health bar, so 100 draws a 100-pixel bar in the 960x640 layout.
			BattleV.maxHP = 100;
			BattleV.HP = BattleV.maxHP;
			BattleV.Attect = 5;
			
		}
	
		void OnEndGame()
		{
			moveJoystick.Disable();
			fireJoystick.Disable();
			enabled = false;
		}

	
	void netProend(string param)
	{
		isProtect = false;
		Destroy(pro);
	}
	void Update() 
		
		{
		
				if(GG.isPaused)
					return;	
				// Only the locally owned copy reads the joysticks; in this class the other copy
				// changes only through the net* methods.
				if(GG.GK.isConnected())
				{
					if(!GG.GK.isClient)
					{
						if(this.gameObject.name == "tankOther")
						{
							return;
						}
					}
					else
					{
						if(this.gameObject.name == "tankMy")
						{
							return;
						}
					}
				}
	
	// The shield lasts 7 s from the latest pickup; on expiry the effect object is destroyed and,
	// when connected, netProend is sent.
	if(isProtect && Time.time > protectTime)
	{
		isProtect = false;
		
		Destroy(pro);
		if(GG.GK.isConnected())
		GG.GK.sendData(gameObject.name,"netProend","",false);
	}
	
	// Keeps the OnGUI level-up banner visible for 1.5 s after TankGetExp set it.
	if(Time.time - lvTime>1.5 && isLvup==true)
	{
		isLvup=false;
	}
	
	// Recomputed each frame so a new skill level applies at once; e.g. SkillLv 2 with ValueX 20
	// gives 1 - 2*0.2 = 0.6 s per round.
	reLoadspeed = MissileRegain();
	
	// Adds at most one round per frame; if the interval drops to zero or below, a round is added
	// every frame until maxNum.
	if (Time.time > lastReloadTime + reLoadspeed && nums<maxNum)
	{
	nums = (byte)(nums +1);
	lastReloadTime = Time.time;
	}
		
		 //Tank Control
		if(Mathf.Abs(moveJoystick.position.x)>0.25||Mathf.Abs(moveJoystick.position.y)>0.25)
		{
		// Dead zone of 0.25 on either axis; the stick's x and y become world x and z, and the tank
		// turns to face that direction at once.
		Vector3 MoveDir = new Vector3(moveJoystick.position.x,0,moveJoystick.position.y);
		MoveDir.y = 0;
		transform.forward = MoveDir.normalized;
	
		animation.Play("Move");   //Play animation	
			float movespeed = MoveSpeed();
		transform.Translate(Vector3.forward*Time.deltaTime*movespeed);
			
			if(GG.GK.isConnected())
			{
				// Payload is facing x, facing z, then position x, y, z, formatted with the
				// invariant culture so netMove, parsing with the same culture, reads '.' decimals
				// on any locale.
				string nm = transform.forward.x.ToString(CultureInfo.InvariantCulture)+","+transform.forward.z.ToString(CultureInfo.InvariantCulture)+","+transform.position.x.ToString(CultureInfo.InvariantCulture)+","+transform.position.y.ToString(CultureInfo.InvariantCulture)+","+transform.position.z.ToString(CultureInfo.InvariantCulture);
				GG.GK.sendData(gameObject.name,"netMove",nm,false);
				fireC ++;
				
			}
		}
		else
		{
		// With the stick idle the animation stops and, when connected, netStop is sent every frame
		// with the same five fields.
		animation.Stop();
				if(GG.GK.isConnected())
				{
					string nm = transform.forward.x.ToString(CultureInfo.InvariantCulture)+","+transform.forward.z.ToString(CultureInfo.InvariantCulture)+","+transform.position.x.ToString(CultureInfo.InvariantCulture)+","+transform.position.y.ToString(CultureInfo.InvariantCulture)+","+transform.position.z.ToString(CultureInfo.InvariantCulture);
					GG.GK.sendData(gameObject.name,"netStop",nm,false);
					
				}
		}
		
		
			
			// Any push past 0.1 fires; the turret re-aims only past 0.3, so a light push fires
			// along the previous aim.
			if(Mathf.Abs(fireJoystick.position.x)>0.1||Mathf.Abs(fireJoystick.position.y)>0.1)
				
			{
				if(Mathf.Abs(fireJoystick.position.x)>0.3||Mathf.Abs(fireJoystick.position.y)>0.3)
				{				
				// The fire stick is turned a quarter turn from the move stick: pushing right (x 1,
				// y 0) aims along world -Z.
				Vector3 FireDir = new Vector3(fireJoystick.position.y,0,-fireJoystick.position.x);
				FireDir.y = 0;
				tankPipe.transform.forward = FireDir.normalized;
				
				if(GG.GK.isConnected())
				{
					string st = tankPipe.transform.forward.x.ToString(CultureInfo.InvariantCulture)+","+tankPipe.transform.forward.z.ToString(CultureInfo.InvariantCulture);
					GG.GK.sendData(gameObject.name,"netRote",st,false);
					
				}
				}
			//Control Bullet
			if(Time.time > lastFireTime + 0.6f)
			{
				
				//if followmissile has pick; play follow missile
				if(isMissileFollow())
				{
					
					// A follow missile needs 2 rounds; returning here, like the empty check below,
					// skips the rest of Update, including the fall check, for this frame.
					if(nums <2)
						return;
					
					SoundPlayer.playFire();
					nums = (byte)(nums -2);
					
					float mspeed = MissileSpeed();
				Rigidbody clone;
				clone = Instantiate(bullet,firepoint.position,firepoint.rotation) as Rigidbody;
				// Velocity follows the firepoint's facing; at skill level 0 MissileSpeed gives 3
				// units per second.
				clone.velocity = firepoint.transform.TransformDirection(Vector3.forward*mspeed);
			
				MissileAI MA = clone.gameObject.GetComponent<MissileAI>();
					MA.isFollow = true;
					// The local shot sets isShow false, while the copy made by netFire sets it
					// true.
					MA.isShow = false;
					MA.isBomb = isMissileBomb();
				MA.Owner = this.gameObject;
				MA.AttectPower = BattleV.Attect;
				
				//Give the information to others
				lastFireTime = Time.time;
					
				
					if(GG.GK.isConnected())
					{
						GG.GK.sendData(gameObject.name,"netFire","true",false);
						
					}
				}//end if(isMissileFollow())
				else
				{
					if(nums ==0)
						return;
						
				SoundPlayer.playFire();
				nums = (byte)(nums -1);
				
					float mspeed = MissileSpeed();
				Rigidbody clone;
							clone = Instantiate(bullet,firepoint.position,firepoint.rotation) as Rigidbody;
				clone.velocity = firepoint.transform.TransformDirection(Vector3.forward*mspeed);
				
				MissileAI MA = clone.gameObject.GetComponent<MissileAI>();
					MA.isFollow = false;
					MA.isShow = false;
					MA.isBomb = isMissileBomb();
				MA.Owner = this.gameObject;
				MA.AttectPower = BattleV.Attect;
				lastFireTime = Time.time;
				
					if(GG.GK.isConnected())
					{
				GG.GK.sendData(gameObject.name,"netFire","false",false);
						
					}
				}
			}
		}

		if(transform.position.y <-20)
		{
			transform.position = new Vector3(30,0.1f,14);
		}
		
		}
	void netMove(string param)
		{
		// A field count other than 5 only bumps reother; a non-numeric field makes float.Parse
		// throw.
		string[] DD = param.Split(',');
		if(DD.Length == 5)
		{
			
		float x = float.Parse(DD[0], CultureInfo.InvariantCulture);
		float z =float.Parse(DD[1], CultureInfo.InvariantCulture);
		Vector3 v = new Vector3(x,0,z);
		
		transform.forward = v;
		animation.Play("Move");  
		// Position is snapped to the sent value, then advanced one frame at this copy's own
		// MoveSpeed.
		transform.position = new Vector3(float.Parse(DD[2], CultureInfo.InvariantCulture),float.Parse(DD[3], CultureInfo.InvariantCulture),float.Parse(DD[4], CultureInfo.InvariantCulture));
		
		float movespeed = MoveSpeed();
		transform.Translate(Vector3.forward*Time.deltaTime*movespeed);
			recive ++;
		}
		else
		{
			reother ++;
		}

		}
	
	void netRote(string param)
	{
		string[] DD = param.Split(',');
		if(DD.Length == 2)
		{
	float x = float.Parse(DD[0], CultureInfo.InvariantCulture);
		float z =float.Parse(DD[1], CultureInfo.InvariantCulture);
		Vector3 v = new Vector3(x,0,z);
			
			tankPipe.transform.forward = v;
		}
	}
	void netFire(string param)
	{
		// Mirrors a shot without checking or spending ammo or cooldown; speed, bomb flag and power
		// come from this copy's own skills and stats.
		float mspeed = MissileSpeed();
		Rigidbody clone;
		clone = Instantiate(bullet,firepoint.position,firepoint.rotation) as Rigidbody;
		clone.velocity = firepoint.transform.TransformDirection(Vector3.forward*mspeed);
		
		MissileAI MA = clone.gameObject.GetComponent<MissileAI>();
		if(param =="true")
			MA.isFollow = true;
		else
			MA.isFollow = false;
		
		MA.isShow = true;
		MA.isBomb = isMissileBomb();
		MA.Owner = this.gameObject;
		MA.AttectPower = BattleV.Attect;
	}
		
	void netStop(string param)
	{
		string[] DD = param.Split(',');
		if(DD.Length == 5)
		{
	float x = float.Parse(DD[0], CultureInfo.InvariantCulture);
		float z =float.Parse(DD[1], CultureInfo.InvariantCulture);
		Vector3 v = new Vector3(x,0,z);
		transform.forward = v;
		transform.position = new Vector3(float.Parse(DD[2], CultureInfo.InvariantCulture),float.Parse(DD[3], CultureInfo.InvariantCulture),float.Parse(DD[4], CultureInfo.InvariantCulture));
		recive ++;
		}
		else
		{
			reother ++;
		}
		// Runs even for a malformed payload, so the animation always stops.
		animation.Stop();
		
	}
void frozenEnemy()
{
	// tanke cannot move

		GameObject[] ek = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject Tank in ek)
		{
Tank.SendMessage("hadFrozen");			
}
				GameObject[] FGO = GameObject.FindGameObjectsWithTag("frozen");
		
		foreach(GameObject FOj in FGO)
		{
		// Each frozen-tagged renderer needs at least two materials, since indices 0 and 1 are both
		// tinted.
		FOj.renderer.materials[0].color = new Color(0,0.75f,1);
		FOj.renderer.materials[1].color = new Color(0,0.75f,1);
		}
}
	
	

	
		/// <summary>
		/// Scaling around the top-left corner first makes every rectangle below a coordinate in the
		/// 960x640 layout.
		/// </summary>
		void OnGUI()
		{			GUIUtility.ScaleAroundPivot(guiScale, Vector2.zero);
				if(GG.isPaused)
					return;
			if(GG.GK.isConnected())
				{
					if(!GG.GK.isClient)
					{
						if(this.gameObject.name == "tankOther")
						{
							return;
						}
					}
					else
					{
						if(this.gameObject.name == "tankMy")
						{
							return;
						}
					}
				}
	
	GUI.DrawTexture(new Rect(740,10,93,26), sce);
	ShowN.DrawNumbers(score,930,5);
	
	
	// One icon per 6 rounds by integer division, laid out leftward from x 340: 30 rounds show 5
	// icons, 11 show 1.
	for(int i = 0; i< nums/6; i++)
	{
		GUI.DrawTexture(new Rect(340-30*i,50,48,48),Ammo);
	}
			
			Blood_Left_d = Resources.Load("GUI/1/HP_Left_d") as Texture2D;
			Blood_Mid_d = Resources.Load("GUI/1/HP_Mid_d") as Texture2D;
			Blood_Right_d = Resources.Load("GUI/1/HP_Right_d") as Texture2D;
        
			GUI.DrawTexture(new Rect(220,10,67,36), Blood_Left_d);
			// The middle is maxHP pixels wide and the right cap overlaps its last pixel; the fill
			// below tracks HP the same way.
			GUI.DrawTexture(new Rect(220+Blood_Left_d.width,10,BattleV.maxHP,36), Blood_Mid_d);
			GUI.DrawTexture(new Rect(220+Blood_Left_d.width + BattleV.maxHP -1,10,18,36),Blood_Right_d);
        
			Blood_Left_u = Resources.Load("GUI/1/HP_Left_u") as Texture2D;
			Blood_Mid_u = Resources.Load("GUI/1/HP_Mid_u") as Texture2D;
			Blood_Right_u = Resources.Load("GUI/1/HP_Right_u") as Texture2D;
        
			GUI.DrawTexture(new Rect(280,16,Blood_Left_u.width,20), Blood_Left_u);
			GUI.DrawTexture(new Rect(280+Blood_Left_u.width,16,BattleV.HP,20), Blood_Mid_u);
			GUI.DrawTexture(new Rect(280+Blood_Left_u.width + BattleV.HP-1,16,Blood_Right_u.width,20),Blood_Right_u);
        
	
			
				// The experience bar and level are hidden in time mode, where TankGetExp never
				// levels up.
				if(GG.isTimeMode == false)
				{
					GUI.DrawTexture(new Rect(380,50,304,36),Exp_d);
					// Integer math, right-aligned: EXP 20 of 40 gives width 219*20/40 = 109 at x
					// 387+110 = 497, so the fill grows leftward from the right end at 606.
					GUI.DrawTexture(new Rect(380+7 + (219-219*EXP/maxEXP),56,219*EXP/maxEXP,20),Exp_u);
					GUI.DrawTexture(new Rect(700,50,100,36), Level);
					ShowN.DrawNumbers(TankLevel,762,50);
				}
	
			if(isLvup == true)
				{GUI.DrawTexture(new Rect(380+34,300,132,25),LevelUp);}
	
}
		
void OnCollisionEnter(Collision collisionInfo)
	
		{
		if(GG.GK.isConnected())
				{
					if(!GG.GK.isClient)
					{
						if(this.gameObject.name == "tankOther")
						{
							return;
						}
					}
					else
					{
						if(this.gameObject.name == "tankMy")
						{
							return;
						}
					}
				}
		// Pickups are matched by the "(Clone)" suffix Unity gives instantiated objects; each plays
		// the item sound and adds 5 to score.
		if(collisionInfo.gameObject.name =="reHP(Clone)")
		{
			
			SoundPlayer.playItem();
			Destroy(collisionInfo.gameObject);
			BattleV.HP += 20;
			
			score += 5;
		}
		else if(collisionInfo.gameObject.name =="shield(Clone)")
		{
		SoundPlayer.playItem();
			Destroy(collisionInfo.gameObject);
			isProtect = true;
		protectTime = Time.time + 7.0f;
		
			// A repeat shield pickup only extends protectTime and reuses the existing effect
			// object.
			if(pro == null)
			{
			pro = Instantiate(probj,propt.position,propt.rotation) as GameObject;
			
			pro.transform.parent = this.gameObject.transform;
			}
		score += 5;
		
		if(GG.GK.isConnected())
		{
			string ss = "shield";
			GG.GK.sendData(gameObject.name ,"netItem",ss,false);
		}
			}
			else if(collisionInfo.gameObject.name =="snow(Clone)")
			{
				
				SoundPlayer.playItem();
				Destroy(collisionInfo.gameObject);
				
				frozenEnemy();
				
				score += 5;
				if(GG.GK.isConnected())
				{
					string ss = "snow";
					GG.GK.sendData(gameObject.name ,"netItem",ss,false);
				}
			}
		else if(collisionInfo.gameObject.name == "Ammo(Clone)")
		{
			// The shield blocks damage entirely; otherwise BattleValue handles the hit.
			if(isProtect)
				return;
			BattleV.BeDamage(collisionInfo.gameObject);
			
		}
		
			
		}
	
	void netItem(string param)
	{
			
			// Applies the shield or freeze effect of a sent pickup without score, sound or
			// destroying any object.
			if(param == "shield")
			{
				isProtect = true;
		protectTime = Time.time + 7.0f;
		
			if(pro == null)
			{
			pro = Instantiate(probj,propt.position,propt.rotation) as GameObject;
			
			pro.transform.parent = this.gameObject.transform;
			}
			}
			else if(param == "snow")
			{
				frozenEnemy();
			}
	}
		//get exp
	public void TankGetExp(GameObject GO)
	{
					if(GG.GK.isConnected())
					{
						if(!GG.GK.isClient)
						{
							if(this.gameObject.name == "tankOther")
							{
								return;
							}
						}
						else
						{
							if(this.gameObject.name == "tankMy")
							{
								return;
							}
						}
					}
		// Each call adds 5 EXP and 20 score; in time mode EXP keeps growing but no level-up
		// happens.
		EXP += 5;
	
		score += 20;
	
		if(EXP >= maxEXP && !GG.isTimeMode)
		{
			isLvup = true;
		lvTime = Time.time;
			TankLevelUp();
			
		}
	}
	
	public void TankLevelUp()
	{
		// Overflow carries over and each level raises the threshold by the new level, 40, 41, 43,
		// 46; e.g. EXP 40 at 40 becomes 0 with maxEXP 41.
		EXP = EXP-maxEXP;
		TankLevel = (byte)(TankLevel + 1);	
		maxEXP = maxEXP + TankLevel;
		
		StartCoroutine("WaitAndPrint",2.0f);
	}
	
	IEnumerator WaitAndPrint(float waitTime) 
	{
       	yield return new WaitForSeconds(waitTime);
       	// Skipped while isDead is set, and since it is static that covers either tank.
       	if(!isDead)
		{
		// PickSkill goes by SendMessage to the components of this object, 2 s after the level-up,
		// then netLvup is sent when connected.
		SendMessage("PickSkill");
		if(GG.GK.isConnected())
		{
			GG.GK.sendData(gameObject.name,"netLvup","",false);
		}
		StopCoroutine("WaitAndPrint");
		}
    } 
	
	
	void netLvup(string param)
	{
		Menu_UI.isOtherLvup = true;
		GG.ChangeMenu(GameMenuState.M009);
	
	}
		
	//tank basic attr process
	//1 move
	public float MoveSpeed()
	{
		// Dividing by 100f turns the percentage into a fraction; e.g. SkillLv 3 with ValueX 10
		// gives 2*(1+0.3) = 2.6 units per second.
		float  ValueX = DReader.skill[(byte)rTankSkills.Skill_Speed].ValueX/100f;
		
		float speed = 2.0f*(1+TSC.Skills[(byte)rTankSkills.Skill_Speed].SkillLv* ValueX);
		return speed;
	}
	//2 missile speed	
	public float MissileSpeed()
	{
		float  ValueX = DReader.skill[(byte)rTankSkills.Skill_MissileSpeed].ValueX/100f;
		
		// Same shape with base 3: SkillLv 2 with ValueX 25 gives 3*(1+0.5) = 4.5.
		float speed = 3.0f*(1+TSC.Skills[(byte)rTankSkills.Skill_MissileSpeed].SkillLv* ValueX);
		return speed;
	}
	//3 missile regain time
	public float MissileRegain()
	{
		float  ValueX = DReader.skill[(byte)rTankSkills.Skill_MissileRegain].ValueX/100f;
		
		// Reload seconds shrink linearly from 1 and can reach zero or below at high levels;
		// Update's reload check then adds a round every frame.
		return 1.0f - TSC.Skills[(byte)rTankSkills.Skill_MissileRegain].SkillLv*ValueX;
		
	}
	//4 check missile follow
	public bool isMissileFollow()
	{
		if(TSC.Skills[(byte)rTankSkills.Skill_MissileFollow].SkillLv > 0)
			return true;
		else
			return false;
	}
	//5 check missile bomb
	public bool isMissileBomb()
	{
		if(TSC.Skills[(byte)rTankSkills.Skill_MissileBomb].SkillLv > 0)
			return true;
		else
			return false;
		
	}
	//6 get the bombrange
	public float MissileBombRange()
	{
		float ValueX =  DReader.skill[(byte)rTankSkills.Skill_MissileBomb].ValueX/100f;

		// Zero at level 0; e.g. SkillLv 2 with ValueX 50 gives 1.0.
		return TSC.Skills[(byte)rTankSkills.Skill_MissileBomb].SkillLv * ValueX;
	}
	
	
	
	
	
}
