/*
 * Keyboard driving on the same object as stickControl: W, or else S, moves along the tank's facing
 * at stickControl.MoveSpeed, A or D turns the tank and Q or E turns the script object, all at 77
 * degrees per second.
 */
using UnityEngine;

public class tankcontrol : MonoBehaviour 
{
public GameObject script;
public stickControl sc;

	void Start () 
	{
		sc = gameObject.GetComponent<stickControl>();	
	}
	void Update () 
	{
		
		float speed = sc.MoveSpeed();
		if(Input.GetKey(KeyCode.W))
		{
		transform.Translate(Vector3.forward*Time.deltaTime*speed);
		}
		else if(Input.GetKey(KeyCode.S))
		{
			transform.Translate(Vector3.back*Time.deltaTime*speed);
		}
		else
		{
			
		}
		
		if(Input.GetKey(KeyCode.A))
		{
			transform.Rotate(Vector3.down*Time.deltaTime*77);
		}
		else if(Input.GetKey(KeyCode.D))
		{
			transform.Rotate(Vector3.up*Time.deltaTime*77);
		}
		
		
		if(Input.GetKey(KeyCode.Q))
		{
			script.transform.Rotate(Vector3.down*Time.deltaTime*77);
		}
		else if(Input.GetKey(KeyCode.E))
		{
			script.transform.Rotate(Vector3.up*Time.deltaTime*77);
		}
	}
}
