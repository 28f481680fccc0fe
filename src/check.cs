using UnityEngine;

/// <summary>
/// Removes its object 2.5 s after Start.
/// </summary>
public class check : MonoBehaviour {

		
    private float shootTime= 0.0f;


	// Use this for initialization
	void Start () {
	
		shootTime=Time.time;

	}
	
	// Update is called once per frame
	void Update () {
		

				if (Time.time - shootTime>2.5f) {

						Destroy (this.gameObject);
				}

	
	}





	void OnCollisionEnter(Collision collisionInfo) {
				

	}



	

}
