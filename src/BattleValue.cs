/*
 * Keeps a unit's hit points and attack value and applies hits from bomb blasts and missiles.
 * BeDamage subtracts the hitter's attack power. When HP reaches zero and the hit has an owner, it
 * calls Die and spawns the dBang effect. Die marks the unit dead. An enemy is destroyed, removed
 * from enemyBorn's count, reported to the peer when connected, drops an item, and gives its killer
 * experience. Any other unit sets stickControl's dead flag instead. netDie runs when a peer
 * message names this object and that method.
 */
using UnityEngine;

public class BattleValue : MonoBehaviour
{	
	public GameObject dBang;
	private int mMaxHP;	
	private int mAttect;//傷害	
	private int mHP;
	private bool mDead;
	private sound SoundPlayer;
	private dropManager mEnemyAI;
	
	public int maxHP//最大HP
	{
		get
		{
			return mMaxHP;
		}
		set
		{
			mMaxHP = value;
		}
	}
	
	
	public int Attect//傷害力
	{
		get
		{
			return mAttect;
		}
		set
		{
			if(value<0){value = 0;}
			mAttect = value;
		}
	}
	public int HP
	{
		get
		{
			return mHP;
		}
		set
		{
			// Every set caps HP at maxHP, so maxHP must be set before HP. Values below zero are
			// kept.
			mHP = value;
			if(mHP > mMaxHP){mHP = mMaxHP;}
		}	
	}
	
    void Start()
    {
		SoundPlayer = Camera.mainCamera.GetComponent<sound>();
		mEnemyAI = GameObject.Find("Drop").GetComponent<dropManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }
	
	public void  BeDamage(GameObject HitObj)
	{
		// A second hit in the frame of the death, before Destroy takes effect, changes nothing.
		if(mDead)
			return;
		GameObject OwnerObj;
		// Any hitter not tagged Bomb is read as a missile through its MissileAI component.
		if(HitObj.tag=="Bomb")
		{
			BombFire bmFire = HitObj.GetComponent<BombFire>();
			HP -= bmFire.attackPower;
			OwnerObj = bmFire.Owner;
		}
		else
		{
			MissileAI mMissileAI = HitObj.GetComponent<MissileAI>();
			HP -= mMissileAI.AttectPower;
			OwnerObj = mMissileAI.Owner;
		}
		
		if(HP <= 0)
		{
			if(OwnerObj == null)
				return;
			
			Die(OwnerObj);
			GameObject ibang = Instantiate(dBang, transform.position, transform.rotation) as GameObject;
		}
	}
	void Die(GameObject Killer)
	{
		mDead = true;
		if(gameObject.tag == "Enemy")
		{			
			Destroy(gameObject);
			enemyBorn.enemyNum--;
			if(GG.GK.isConnected())
			{
				GG.GK.sendData(name,"netDie","",true);
			}
			
			mEnemyAI.DropItme(gameObject.transform.position);
			stickControl killerStick = Killer.GetComponent<stickControl>(); 
			killerStick.TankGetExp(gameObject);
			SoundPlayer.playBang();
		}
		else
		{
			stickControl.isDead = true;
		}
	}
	void netDie(string param)
	{
		Destroy(gameObject);
		if(GG.GK.isClient==false)
		{
			enemyBorn.enemyNum--;
		}
		
		SoundPlayer.playBang();
		GameObject ibang = Instantiate(dBang, transform.position, transform.rotation) as GameObject;
	}
}
