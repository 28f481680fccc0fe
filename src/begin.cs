/*
 * Starts loading the menuCreate scene in the background and plays the logo movie. Meanwhile it
 * draws a loading screen with a stepping indicator, scaled from a 960x640 layout.
 */
using UnityEngine;

public class begin : MonoBehaviour {
	
	private Texture2D mu099_tx_sk_000;
	private Texture2D mu099_tx_sk_001;
	private byte toLV;
	private float aniTime;
	
	public float horizRatio;
	// Ratios of the current screen to the design resolution (960x640)
	public float vertRatio;
	
	// Actual GUI scale Vector
	public  Vector2 guiScale;	
	
	void Start () {
		
		// On a 1920x1280 screen both ratios are 2.
		horizRatio = Screen.width / 960.0f;
		vertRatio = Screen.height / 640.0f;
		guiScale = new Vector2(horizRatio, vertRatio);
		
		toLV = 0;
		aniTime = 0.0f;
		mu099_tx_sk_000 = Resources.Load("GUI/BG04") as Texture2D;
		mu099_tx_sk_001 = Resources.Load("GUI/00") as Texture2D;
		
		Application.LoadLevelAsync("menuCreate");
		iPhoneUtils.PlayMovie("logo1.mp4", Color.white, iPhoneMovieControlMode.Hidden, 
		                      iPhoneMovieScalingMode.AspectFit);
	}
	
	void Update () {
		if(Time.time - aniTime > 0.2f)
		{
			aniTime = Time.time;
			toLV++;
			// toLV cycles from 0 to 4, one step every 0.2 seconds.
			if(toLV > 4)toLV = 0;
		}
	}
	
	void OnGUI(){
		
		GUIUtility.ScaleAroundPivot(guiScale, Vector2.zero);
		
		if(Application.isLoadingLevel && Time.time < 4.0f)
		{
			GUI.DrawTexture(new Rect(0,0,960,640),mu099_tx_sk_000);
			// The indicator steps 30 units per level, from x 570 to 690.
			GUI.DrawTexture(new Rect(570 + toLV*30,400,18,15), mu099_tx_sk_001);
		}
	}
}
