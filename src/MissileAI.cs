/*
 * Steers a fired missile and resolves its hits. The launcher sets isFollow, isBomb, AttectPower
 * and Owner after spawning it. While isFollow is set, the first Enemy-tagged collider seen by its
 * trigger becomes the target, and each frame the missile's yaw turns toward it and its velocity is
 * reset from the player's stickControl. On a collision with anything but its owner it destroys
 * itself and may spawn a bomb and smoke on what it hit.
 */
using UnityEngine;

public class MissileAI : MonoBehaviour {

	private GameObject Target = null;
	

	private GameObject TankMy;
	private stickControl sc;

	//飛彈設定
	public bool isFollow = false;
	public bool isBomb = false;
	public GameObject BombType;
	public GameObject Smoke;
	private float RotateSpeed = 100.0F;	// 旋轉速度
	public GameObject Owner;

	
	public int AttectPower;
	private Rigidbody rigid;
	public bool isShow = false;

	void Awake()
	{
		rigid = gameObject.GetComponent<Rigidbody>() as Rigidbody;
		TankMy = GameObject.Find("tankMy");
		// Needs an object named tankMy in the scene; its stickControl supplies the missile speed
		// and bomb range.
		sc = TankMy.GetComponent<stickControl> ();
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	
	void Update () {
		
		if( ! isFollow) return;
		
		if(Target == null) return;
		
		adjectAngle();

	}
	private void adjectAngle()
	{
		Vector3 targetDir = Target.transform.position;
		targetDir.y = transform.position.y;
		
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		
		Vector3 targetDirection = targetDir -transform.position;
		
		// Turns at most RotateSpeed degrees per second; at 60 fps that is 100 × 0.0167 ≈ 1.7
		// degrees per frame.
		Vector3 newDir = Vector3.RotateTowards(forward, targetDirection, Time.deltaTime * RotateSpeed * Mathf.Deg2Rad, 1f);

		// Only the yaw difference is applied, so pitch and roll stay as they were.
		float angle = Mathf.DeltaAngle(
			HorizontalAngle(forward),
			HorizontalAngle(newDir)
			);
		
		Quaternion rot = Quaternion.Euler (transform.rotation.eulerAngles.x,
		  					  			   transform.rotation.eulerAngles.y + angle,
		  					               transform.rotation.eulerAngles.z);
		transform.rotation = rot;
		
		float speed = sc.MissileSpeed ();
		Debug.Log (speed);
		rigid.velocity = Vector3.zero ;
		rigid.velocity = transform.TransformDirection(Vector3.forward * speed);
	}

	void OnTriggerStay(Collider other) {
		
		if (!isFollow) return;
		if(Target == null && other.gameObject.tag=="Enemy")
		{
			Target = other.gameObject;
		}
		
	}

	void OnCollisionEnter(Collision collisionInfo) {

		GameObject hitOBJ=collisionInfo.gameObject;
		if (hitOBJ == Owner) return;
		// Destroy takes effect at the end of the frame, so the spawns below still run.
		Destroy(this.gameObject);
		if (collisionInfo.gameObject.tag == "Enemy"&&Owner.tag!="Enemy")
		{
			if(isBomb)
			{
				GameObject tmp = Instantiate(BombType,hitOBJ.transform.position, hitOBJ.transform.rotation) as GameObject;	
				BombFire bomb=tmp.GetComponent<BombFire>();
				bomb.Owner=Owner;
				bomb.attackPower=AttectPower;
				float range=sc.MissileBombRange();
				bomb.SetBombState(range);
			}
			GameObject tmp2 = Instantiate(Smoke, hitOBJ.transform.position, hitOBJ.transform.rotation) as GameObject;	
			// Parenting makes the smoke follow the hit object.
			tmp2.transform.parent = hitOBJ.transform;



		}
		if (collisionInfo.gameObject.tag == "player-1" || collisionInfo.gameObject.tag == "player-2")
		{
			if(hitOBJ.GetComponent<stickControl>().isProtect)return;
			GameObject tmp = Instantiate( Smoke, hitOBJ.transform.position, hitOBJ.transform.rotation) as GameObject;	
			tmp.transform.parent = hitOBJ.transform;
		} 
	}
	
	static float HorizontalAngle (Vector3 direction)
	{
		// Atan2(x, z) gives the heading in degrees, with 0 along +z and 90 along +x.
		return Mathf.Atan2 (direction.x, direction.z) * Mathf.Rad2Deg;
	}

}
