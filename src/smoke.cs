/*
 * Destroys its GameObject once 1.5 seconds of frame time have passed since Start.
 */
using UnityEngine;

public class smoke : MonoBehaviour {

	private float LifeTime;
	
	private const float Max_LifeTime = 1.5f;
	
	void Start ()
	{
		LifeTime = Max_LifeTime;
	}
	
	void Update ()
	{
		LifeTime = LifeTime - Time.deltaTime;
		
		if(LifeTime <= 0)
		{
			Destroy(gameObject);
		}
	}
}
