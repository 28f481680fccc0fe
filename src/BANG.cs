/*
 * Destroys its own game object half a second after it starts.
 */
using UnityEngine;

public class BANG : MonoBehaviour
{
	private float bangTime;
	
	void Start ()
	{
		bangTime = Time.time + 0.5F;
	}
	
	void Update ()
	{
		if (Time.time > bangTime)
		{
			Destroy(gameObject);
		}
	}
}
