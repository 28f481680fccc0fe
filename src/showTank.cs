/*
 * Each frame moves forward along its own facing at 2 units per second and turns 40 degrees per
 * second, so it drives in a circle.
 */
using UnityEngine;

public class showTank : MonoBehaviour {

	
	void Start () {
	}
	
	void Update () {
		
		transform.Translate(Vector3.forward * Time.deltaTime * 2);
		transform.Rotate(Vector3.up * Time.deltaTime * 40);
	}
}
