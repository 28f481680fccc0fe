/*
 * Fires the player tank's missile when Space is pressed and the game isn't paused. Ammo comes from
 * stickControl.nums: a homing shot costs two and a plain shot costs one. Each spawned missile gets
 * its speed, its bomb flag, its attack power from BattleValue and this tank as Owner.
 */
using UnityEngine;

public class ammo_action : MonoBehaviour {

	public Transform firepoint;
	public Rigidbody bullet ;


	private stickControl sc ;


	private BattleValue BattleV;


	// Use this for initialization
	void Start () {

		sc = gameObject.GetComponent<stickControl> ();
		BattleV = gameObject.GetComponent<BattleValue>();
	
	}



	

	void Update () {

		if(GG.isPaused)return;

		if (Input.GetKeyDown (KeyCode.Space)) {

						if (sc.isMissileFollow()) {

								// With fewer than two rounds a homing shot is refused rather than
								// downgraded.
								if(sc.nums<2)return;
								sc.nums-=2;
								float missileSpeed=sc.MissileSpeed();
								Rigidbody clone; 
				                clone = Instantiate(bullet, firepoint.position, firepoint.rotation) as Rigidbody; 
				                clone.velocity = firepoint.transform.TransformDirection(Vector3.forward * missileSpeed); 
				                MissileAI mai=clone.gameObject.GetComponent<MissileAI>();
				                mai.isFollow=true;
								mai.isBomb=sc.isMissileBomb();
				                mai.AttectPower=BattleV.Attect;
								// Owner lets MissileAI ignore collisions with the tank that fired
								// it.
								mai.Owner=this.gameObject;

						
						} else {

								if(sc.nums==0)return;
								sc.nums--;
								float missileSpeed=sc.MissileSpeed();
								Rigidbody clone; 
				                clone = Instantiate(bullet, firepoint.position, firepoint.rotation) as Rigidbody; 
				                clone.velocity = firepoint.transform.TransformDirection(Vector3.forward * missileSpeed); 
								MissileAI mai=clone.gameObject.GetComponent<MissileAI>();
								mai.isFollow=false;
								mai.isBomb=sc.isMissileBomb();
								mai.AttectPower=BattleV.Attect;
								mai.Owner=this.gameObject;
						
						}
				

		}
	
	}




}
