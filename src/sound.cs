/*
 * Plays three assigned clips as one-shots on the attached audio source; stickControl fetches it
 * from the main camera.
 */
using UnityEngine;

public class sound : MonoBehaviour 
{
	public AudioClip bang;
	public AudioClip fire;
	public AudioClip item;
	void Start () 
	{
	
	}
	
	
	void Update ()
	{
		
	}

	public void playBang()
	{
		audio.PlayOneShot(bang);
	}
	public void playFire()
	{
		audio.PlayOneShot(fire);
	}
	public void playItem()
	{
		audio.PlayOneShot(item);
	}
}
