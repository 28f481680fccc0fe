/*
 * Pins the menu objects found by the names Shell, Radar and chilun to fixed fractions of this
 * camera's screen, 1.25 units past the near clip plane, re-placing them every frame so they follow
 * size changes. Start also sets their move animation to half speed. While the static isChanged is
 * set all three go to the world origin, and Shell is left where it is while Menu_UI.isTwo is true.
 */
using UnityEngine;

public class menuPos : MonoBehaviour {

	private GameObject missile;
	private GameObject rd;
	private GameObject cl;
	
	public static bool isChanged = false;
	
	void Start () {
		
		isChanged = false;
		
		missile = GameObject.Find("Shell");
		// E.g. on a 1280x720 screen Shell sits at pixel (640, 216).
		missile.transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth / 2f, camera.pixelHeight * 3f / 10f, camera.nearClipPlane + 1.25f));
		
		rd = GameObject.Find("Radar");
		rd.transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth / 6f, camera.pixelHeight / 8f, camera.nearClipPlane + 1.25f));
		
		cl = GameObject.Find("chilun");
		cl.transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth * 7f / 8f, camera.pixelHeight / 8f, camera.nearClipPlane + 1.25f));
		
		missile.animation["move"].speed = 0.5f;
		rd.animation["move"].speed = 0.5f;
		cl.animation["move"].speed = 0.5f;
	}
	
	void Update()
	{
		if(isChanged)
		{
			missile.transform.position = Vector3.zero;
			rd.transform.position = Vector3.zero;
			cl.transform.position = Vector3.zero;
			
			return;
		}
	
		if(!Menu_UI.isTwo)
		{
			missile.transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth / 2f, camera.pixelHeight * 3f / 10f, camera.nearClipPlane + 1.25f));
		}
		rd.transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth / 6f, camera.pixelHeight / 8f, camera.nearClipPlane + 1.25f));
		
		cl.transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth * 7f / 8f, camera.pixelHeight / 8f, camera.nearClipPlane + 1.25f));
	}
}
