/*
 * Camera follower: Start picks the tank to track by scene name, and LateUpdate, which runs after
 * that tank has moved, places the camera over the tank's x and z, distance back along world Z,
 * with its height eased toward the tank's height plus height.
 */
using UnityEngine;

public class smoothFollow : MonoBehaviour
{
	private Transform target;
	public float zz = 0.0f;
	public float distance = 5.0f;
	public float height = 7.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	void Start()
	{
		if(GG.GK.isConnected())
		{
			if(GG.GK.isClient)
				target = GameObject.Find("tankOther").transform;
			else
				target = GameObject.Find("tankMy").transform;
		}
		else
			target = GameObject.Find("tankMy").transform;
	}
	void LateUpdate () {
		if (!target)
			return;
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Each frame closes heightDamping*deltaTime of the gap, e.g. 2*0.016 = 0.032 of it at 60
		// fps.
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		transform.position = new Vector3(target.position.x, currentHeight, target.position.z);
		transform.position -= Vector3.forward * distance;
	}
	
}
