/*
 * Destroys its GameObject 9.5 seconds after Start, or on colliding with any object not named
 * Ammo(Clone) or Missile(Clone).
 */
using UnityEngine;

public class itemCheck : MonoBehaviour {
	
	private float shootTime;
	
	void Start()
	{
		shootTime = Time.time + 9.5f;
	}
	
	void Update()
	{
		if(Time.time > shootTime)
		{
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter(Collision collisionInfo)
	{
		if(collisionInfo.gameObject.name != "Ammo(Clone)" && collisionInfo.gameObject.name != "Missile(Clone)")
		{
			Destroy(gameObject);
		}
	}
}
