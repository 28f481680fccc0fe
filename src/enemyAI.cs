/*
 * Drives an enemy tank: scales its stats from enemyBorn.enemyDiff, fires a straight missile every
 * 3.5 seconds and chases the nearest player. It also handles freezing and being hit, and recovers
 * when it falls off the field. When both players are present in a connected game, only the host
 * decides. It sends netFire, and every 0.4 s netMove, to the same-named tank on the client, which
 * just replays those messages. Otherwise it chases player-1 alone.
 */
using UnityEngine;
using System.Globalization;



public class enemyAI : MonoBehaviour {

	public GameObject dBang;
	public Rigidbody drop01;
	public Rigidbody drop02;
	public Rigidbody drop03;
	
	public Rigidbody bullet ;
	public Transform firepoint;
	public Transform icepoint;
	public int tankID;

	private float lastFireTime;
	private float lastUpdataTime;
	private float FrozenTime;

	
	private  GameObject tankMy;
	private  GameObject tankOther;
	private GameObject frozenObj =null;

	private GameObject pro=null;
	private bool isFrozen =false;

	public GameObject ice;
	private BattleValue BattleV;
	private GameObject mc;

	private bool isMoving=false;

	

	private void Awake()
	{
		mc = GameObject.FindWithTag("MainCamera");
		tankMy = GameObject.FindWithTag("player-1");
		if (GG.GK.isConnected())
		{
			// player-2 is looked up only when connected; otherwise tankOther stays null, which
			// sends Update to the player-1-only branch.
			tankOther= GameObject.FindWithTag("player-2");		
		}
		BattleV = gameObject.GetComponent<BattleValue>();
	}
	// Use this for initialization
	void Start () {

		lastFireTime = Time.time ;
		isFrozen = false;

		initBattleValue ();
		// The rename must follow initBattleValue, which matches the prefab's "(Clone)" name. The
		// tankID-based name is what sendData targets on the peer.
		this.gameObject.name = "tank" + tankID;



	}


	void initBattleValue()
	{
		if(this.gameObject.name== "Tank03(Clone)")
		{
			// Stats scale with enemyDiff as a percentage: with enemyDiff 200, Tank03 gets maxHP 10
			// and Attect 8.
			BattleV.maxHP = 5*enemyBorn.enemyDiff / 100;
			BattleV.HP = BattleV.maxHP;
			BattleV.Attect=4*enemyBorn.enemyDiff/100;	 
		}
		if(this.gameObject.name== "Tank04(Clone)")
		{
			BattleV.maxHP = 8*enemyBorn.enemyDiff / 100;
			BattleV.HP = BattleV.maxHP;
			BattleV.Attect=5*enemyBorn.enemyDiff /100;
		}
		if(this.gameObject.name== "Tank05(Clone)")
		{
			BattleV.maxHP = 10*enemyBorn.enemyDiff / 100;
			BattleV.HP = BattleV.maxHP;
			BattleV.Attect=6*enemyBorn.enemyDiff /100;
		}
		if(this.gameObject.name== "Tank06(Clone)")
		{
		    BattleV.maxHP =12*enemyBorn.enemyDiff /100;
		    BattleV.HP =BattleV.maxHP;
		    BattleV.Attect=8* enemyBorn.enemyDiff/100;
		}
		if(this.gameObject.name== "Tank07(Clone)")
		{
			BattleV.maxHP = 14*enemyBorn.enemyDiff /100;
			BattleV.HP = BattleV.maxHP;
			BattleV.Attect=10*enemyBorn.enemyDiff /100;
		}
	}
	
	// Update is called once per frame
	void Update () {


		if (isFrozen && Time.time > FrozenTime) {
			isFrozen=false;
			Destroy(pro);
			// Unfreezing resets the first two material colors of every object tagged frozen in the
			// scene, not only this tank's.
			GameObject[] frozenlist = GameObject.FindGameObjectsWithTag("frozen");

			foreach(GameObject frozenObj in frozenlist){

				frozenObj.renderer.materials[0].color = Color.white;
				frozenObj.renderer.materials[1].color = Color.white;

			}
		}

		// Nothing below runs while frozen, so a frozen tank neither fires nor moves.
		if(GG.isPaused || isFrozen)return;

		// lastFireTime starts at the Start time, so the first shot comes on the first later frame
		// that is neither paused nor frozen.
		if (Time.time > lastFireTime){
			
			// Clients skip firing and wait for the host's netFire.
			if (GG.GK.isConnected() && GG.GK.isClient){

			}
			else{
			Rigidbody clone; 
			clone = Instantiate(bullet, firepoint.position, firepoint.rotation) as Rigidbody; 
			clone.velocity = firepoint.transform.TransformDirection(Vector3.forward * 4.0f); 
			MissileAI mai=clone.gameObject.GetComponent<MissileAI>();
			mai.isFollow=false;
			mai.isBomb=false;
			mai.Owner=this.gameObject;
			mai.AttectPower=BattleV.Attect;
			lastFireTime=Time.time+3.5f;
			
			if (GG.GK.isConnected()) {
				GG.GK.sendData(this.gameObject.name, "netFire", "", true); 
			}
			}
		} 

		if (GG.GK.isConnected() && tankMy!=null && tankOther!=null){
			
			// The client only moves by the isMoving flag from the last netMove; each message
			// overwrites position and heading.
			if(GG.GK.isClient){
				
				
				if(isMoving){
					
					transform.Translate(Vector3.forward * Time.deltaTime * 1);						
					animation.Play("Move");
					
				}
				else animation.Stop();
				
				
			}
			else{


			float distance1 = Vector3.Distance(tankMy.transform.position, transform.position);
			float distance2 = Vector3.Distance(tankOther.transform.position, transform.position); 		

			// The host targets whichever player is nearer; a tie picks tankMy.
			if(distance1>distance2)//以tankOther為目標
			{
				Vector3 targetDir = new Vector3(tankOther.transform.position.x - transform.position.x, 0.0f, tankOther.transform.position.z - transform.position.z); 
				targetDir.y=0;
				// Flattening the direction keeps the tank upright while it faces the target.
				transform.forward = targetDir.normalized;


				// Movement has hysteresis: it starts above 5 units and stops at 3 or less. At 4
				// units a moving tank keeps moving and a stopped one stays put. Speed is 1 unit
				// per second.
				if(isMoving)
				{
					if(distance2>3)
					{
						transform.Translate(Vector3.forward * Time.deltaTime * 1);						
						animation.Play("Move");
					}
					else 
					{
						animation.Stop();
						isMoving=false;
					}
				}
				else
				{
					if(distance2>5)
					{
						transform.Translate(Vector3.forward * Time.deltaTime * 1);						
						animation.Play("Move");
						isMoving=true;		
					}
					else
					{
						animation.Stop();
					}
				}



			}
			else //以tankMy為目標
			{
					Vector3 targetDir = new Vector3(tankMy.transform.position.x - transform.position.x, 0.0f, tankMy.transform.position.z - transform.position.z); 
					targetDir.y=0;
					transform.forward = targetDir.normalized;




					if(isMoving)
					{
						if(distance1>3)
						{
							transform.Translate(Vector3.forward * Time.deltaTime * 1);						
							animation.Play("Move");
						}
						else 
						{
							animation.Stop();
							isMoving=false;
						}
					}
					else
					{
						if(distance1>5)
						{
							transform.Translate(Vector3.forward * Time.deltaTime * 1);						
							animation.Play("Move");
							isMoving=true;		
						}
						else
						{
							animation.Stop();
						}
					}


			}


				if(Time.time > lastUpdataTime)
				{
						
					// Six fields: forward x and z, position x, y and z, and isMoving, which
					// netMove reads in that order.
					string pos = transform.forward.x.ToString(CultureInfo.InvariantCulture) +","+ transform.forward.z.ToString(CultureInfo.InvariantCulture) 
						+","+ transform.position.x.ToString(CultureInfo.InvariantCulture) +","+ transform.position.y.ToString(CultureInfo.InvariantCulture) +","+ transform.position.z.ToString(CultureInfo.InvariantCulture)
							+","+ isMoving;
					GG.GK.sendData(this.gameObject.name, "netMove", pos, false); 
					
					lastUpdataTime=Time.time + 0.4f;
				}

			}
			
		} 
		else if (tankMy!=null ){
			

			float distance1 = Vector3.Distance(tankMy.transform.position, transform.position);

			Vector3 targetDir = new Vector3(tankMy.transform.position.x - transform.position.x, 0.0f, tankMy.transform.position.z - transform.position.z); 
			targetDir.y=0;
			transform.forward = targetDir.normalized;
			
			if(isMoving)
			{
				if(distance1>3)
				{
					transform.Translate(Vector3.forward * Time.deltaTime * 1);						
					animation.Play("Move");
				}
				else 
				{
					animation.Stop();
					isMoving=false;
				}
			}
			else
			{
				if(distance1>5)
				{
					transform.Translate(Vector3.forward * Time.deltaTime * 1);						
					animation.Play("Move");
					isMoving=true;		
				}
				else
				{
					animation.Stop();
				}
			}
			
		} 


		
		// A tank below y -20 is moved to a random spawn point, eb01 to eb04, since Range(1,5)
		// yields 1–4. If that object isn't found, the tank stays where it is.
		if (transform.position.y<-20)//回到戰場
		{
			string tmpName = "eb0";
			int i=UnityEngine.Random.Range(1,5);
			tmpName = tmpName + i.ToString();

			GameObject ebp;
			ebp = GameObject.Find(tmpName);

			if(ebp!=null)
			transform.position = ebp.transform.position;
			
		}
		
	}
	


	void OnCollisionEnter(Collision collisionInfo) {
		
		if(collisionInfo.gameObject.name== "Missile(Clone)")
		{
			MissileAI mai=collisionInfo.gameObject.GetComponent<MissileAI>();
			// Missiles flagged isShow or isBomb deal no direct damage here.
			if(mai.isShow || mai.isBomb)return;

			BattleV.BeDamage(collisionInfo.gameObject);
			
			

		}
		
		
	}
	
	
	

	
	void netMove(string param)
	{
	
		string[] parts = param.Split(',');

		if(parts.Length==6)
		{


			// bool.ToString writes True or False, which Convert.ToBoolean reads back.
			isMoving= System.Convert.ToBoolean(parts[5]);		

			float forWard_x=float.Parse(parts[0], CultureInfo.InvariantCulture);
			float forWard_z=float.Parse(parts[1], CultureInfo.InvariantCulture);
			Vector3 forWard=new Vector3(forWard_x,0,forWard_z);
			transform.forward=forWard;
			if(isMoving)
			{
				
				animation.Play("Move");
			}
			else animation.Stop();
			transform.position=new Vector3(float.Parse(parts[2], CultureInfo.InvariantCulture),float.Parse(parts[3], CultureInfo.InvariantCulture),float.Parse(parts[4], CultureInfo.InvariantCulture));
		}
		
		
		
	}
	
	void netFire(string param)
	{

		Rigidbody clone; 
		clone = Instantiate(bullet, firepoint.position, firepoint.rotation) as Rigidbody; 
		// Same missile setup as the host's shot, but lastFireTime is left unchanged.
		clone.velocity = firepoint.transform.TransformDirection(Vector3.forward * 4.0f); 
		MissileAI mai=clone.gameObject.GetComponent<MissileAI>();
		mai.isFollow=false;
		mai.isBomb=false;
		mai.Owner=this.gameObject;
		mai.AttectPower=BattleV.Attect;


	}


	void OnGUI(){

	}


	/// <summary>
	/// Each call extends the freeze to 5 seconds from now. The ice effect is spawned only once,
	/// since pro stays set until the freeze ends.
	/// </summary>
	public void hadFrozen()
	{
		
		isFrozen = true;
		FrozenTime = Time.time + 5;
		if (pro == null) {
			pro = Instantiate(ice, icepoint.position, icepoint.rotation) as  GameObject;	
			pro.transform.parent = this.gameObject.transform;
		}
	
		
	}



}
