/*
 * Destroys its GameObject 2 seconds after Start or at its first collision, whichever comes first.
 */
using UnityEngine;

public class enemyCheck : MonoBehaviour {
	
	private float shootTime;
	
	void Start()
	{
		shootTime = Time.time + 2.0f;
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
		Destroy(gameObject);
	}
}
