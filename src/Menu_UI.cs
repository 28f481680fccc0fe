/*
 * A single component draws every immediate-mode GUI screen of the game and moves play between
 * them. OnGUI applies the skin and scales a 960x640 design layout to the real screen. It then
 * calls one per-screen method chosen by the shared GG.GMState: the title, a main menu with
 * spinning buttons, an about page, help pages, the in-game HUD with its pause bar, two loading
 * screens and a three-choice skill-up panel. Screen changes go through GG.ChangeMenu, often with
 * an asynchronous scene load stamped in loadTime. While a connection exists, pause, resume,
 * restart, quit, end and level-up send the name of a matching net* method here, which applies the
 * same change without sending again.
 */
using UnityEngine;

public class Menu_UI : MonoBehaviour {
	public GUISkin mySkin;
	public GUIStyle myStyle;
	/// <summary>
	/// Degrees per second added to vGUIAngle, so a spinning button makes a full turn every 12
	/// seconds.
	/// </summary>
	const float cAngleSpeed = 30.0f;
	public AudioClip impact;
	public AudioClip setting;
	public AudioClip radar;
	public AudioClip btn;
	/// <summary>
	/// Loaded from Resources in Start; an `as` cast leaves a field null if the asset is missing or
	/// is not a texture.
	/// </summary>
	private Texture2D mu001_tx_BK_002;
	private Texture2D mu001_tx_BK_t;
	private Texture2D mu001_tx_BK_s;
	private Texture2D mu002_tx_BK_001;
	private Texture2D mu002_tx_BK_002;
	private Texture2D mu003_tx_BK_001;
	private Texture2D mu003_tx_BK_002;
	private Texture2D mu003_tx_BK_003;
	private Texture2D mu004_tx_BK_000;
	private Texture2D mu004_tx_BK_001;
	private Texture2D mu004_tx_BK_002;
	private Texture2D mu004_tx_BK_003;
	private Texture2D mu004_tx_BK_004;
	private Texture2D mu004_tx_BK_005;
	private Texture2D mu004_tx_BK_006;
	private Texture2D mu009_tx_BK_001;
	private Texture2D mu009_tx_BK_002;
	private Texture2D mu009_tx_Btn_001;
	private Texture2D mu009_tx_Btn_002;
	private Texture2D mu009_tx_sk_001;
	private Texture2D mu009_tx_sk_002;
	private Texture2D mu009_tx_sk_003;
	private Texture2D mu009_tx_sk_004;
	private Texture2D mu009_tx_sk_005;
	private Texture2D mu009_tx_sk_006;
	private Texture2D mu009_tx_sk_007;
	private Texture2D mu009_tx_skillInfo_001;
	private Texture2D mu009_tx_skillInfo_002;
	private Texture2D mu009_tx_skillInfo_003;
	private Texture2D mu009_tx_skillInfo_004;
	private Texture2D mu009_tx_skillInfo_005;
	private Texture2D mu009_tx_skillInfo_006;
	private Texture2D mu009_tx_skillInfo_007;
	private Texture2D mu099_tx_sk_000;
	private Texture2D mu099_tx_sk_001;


	/// <summary>
	/// Screen size divided by the 960x640 design size, e.g. 1920x1080 gives 2.0 and 1.6875; used
	/// for the GUI matrix and to scale rotation pivots.
	/// </summary>
	public  float horizRatio;
	public  float vertRatio;
	public Vector2 guiScale; // ratio, by which GUI will be enlarged (it is neccesary for various resolutions)
	/// <summary>
	/// Help page index kept in 1..3, shared by the help screen and the in-game help screen so both
	/// open on the last page viewed.
	/// </summary>
	private  int tmp = 1;
	private Vector2 scrollPosition = Vector2.zero; // position of scrollbar
	/// <summary>
	/// Button style for the skill-up panel; its backgrounds are reassigned on every draw of that
	/// screen.
	/// </summary>
	GUIStyle gs = new GUIStyle();
	private string varString;
	public showNumber ShowN;

	private GameObject MyTank;
	private TankStateControl TSC;
	private DataReader DReader;

	/// <summary>
	/// Time.time when a scene load started; the loading screens wait a minimum time measured from
	/// it.
	/// </summary>
	float loadTime;
	private float aniTime = 0;
	/// <summary>
	/// Frame of the loading dot, cycling 0..4, so the dot's x runs 570, 600, ... 690 in design
	/// units.
	/// </summary>
	byte toLV = 0;

	/// <summary>
	/// Whether the three settings sub-buttons under the gear button are shown on the main menu.
	/// </summary>
	bool isExup = false;
	float rotAngle = 0;
	Vector2 pivotPoint;
	/// <summary>
	/// Static so other code can read it; in paid mode it becomes true after the big button is
	/// pressed and swaps that button for two mode buttons. Start resets it.
	/// </summary>
	public static bool isTwo = false;
	float vGUIAngle = 0; // GUI 좌우 움직임

	/// <summary>
	/// Whether the HUD shows the pause bar instead of the pause button; the skill-up screen also
	/// sets it.
	/// </summary>
	bool isPause = false;

	string SkillName = null;
	string SkillInfo = null;
	string SkillEff = null;
	int vvaluex = 0;
	
	/// <summary>
	/// Static flag that makes the skill-up screen show only a waiting image; netLvupEnd clears it.
	/// </summary>
	public static bool isOtherLvup = false;
	/// <summary>
	/// Time.time when the gameplay screen began, set as the pre-game loading screen finishes;
	/// drives the 99-second clock and the elapsed-time score.
	/// </summary>
	float startTime;
	// Use this for initialization
	void Start () {
		// GG.GK.Start runs before anything else here. The ratios follow, e.g. 1280x720 gives 1.333
		// and 1.125.
		GG.GK.Start ();
		toLV = 0;
		horizRatio = Screen.width  / 960f;
		vertRatio = Screen.height / 640f;
		guiScale = new Vector2 (horizRatio, vertRatio);
		isExup = false;
		isTwo = false;

	// Applies the stored mute flag to this object's AudioSource so menus start at the saved
	// volume.
	if (GG.isMute) {
			audio.volume = 0.0f;
		} else {
			audio.volume = 1.0f;
		}
		mu001_tx_BK_002 = Resources.Load("GUI/logo") as Texture2D;
		mu001_tx_BK_t = Resources.Load("GUI/01") as Texture2D;
		mu001_tx_BK_s = Resources.Load("GUI/02") as Texture2D;

		mu002_tx_BK_001 = Resources.Load("GUI/about") as Texture2D;

		mu003_tx_BK_001 = Resources.Load("GUI/2/rehp") as Texture2D;
		mu003_tx_BK_002 = Resources.Load("GUI/2/pro") as Texture2D;
		mu003_tx_BK_003 = Resources.Load("GUI/2/snow") as Texture2D;
	
		mu099_tx_sk_000 = Resources.Load("GUI/BG04") as Texture2D;
		mu099_tx_sk_001 = Resources.Load("GUI/00") as Texture2D;

		mu004_tx_BK_000 = Resources.Load("GUI/1/F_blank") as Texture2D;
		mu004_tx_BK_001 = Resources.Load("GUI/1/T_resunme") as Texture2D;
		mu004_tx_BK_002 = Resources.Load("GUI/1/T_restart") as Texture2D;
		mu004_tx_BK_003 = Resources.Load("GUI/1/T_sound") as Texture2D;
		mu004_tx_BK_004 = Resources.Load("GUI/1/T_help") as Texture2D;
		mu004_tx_BK_005 = Resources.Load("GUI/1/T_menu") as Texture2D;
		mu004_tx_BK_006 = Resources.Load("GUI/clock") as Texture2D;

		mu009_tx_BK_001 = Resources.Load("GUI/4/01") as Texture2D;
		mu009_tx_BK_002 = Resources.Load("GUI/waitLvup") as Texture2D;

		mu009_tx_Btn_001 = Resources.Load("GUI/4/02") as Texture2D;
		mu009_tx_Btn_002 = Resources.Load("GUI/4/03") as Texture2D;

		mu009_tx_sk_001 = Resources.Load("GUI/4/TankSpeed") as Texture2D;
		mu009_tx_sk_002 = Resources.Load("GUI/4/HPUP") as Texture2D;
		mu009_tx_sk_003 = Resources.Load("GUI/4/Fire") as Texture2D;
		mu009_tx_sk_004 = Resources.Load("GUI/4/MissileRegain") as Texture2D;
		mu009_tx_sk_005 = Resources.Load("GUI/4/MissileSpeed") as Texture2D;
		mu009_tx_sk_006 = Resources.Load("GUI/4/Bomb") as Texture2D;
		mu009_tx_sk_007 = Resources.Load("GUI/4/MissileFollow") as Texture2D;

		mu009_tx_skillInfo_001 = Resources.Load("GUI/skill/Skill_1") as Texture2D;
		mu009_tx_skillInfo_002 = Resources.Load("GUI/skill/Skill_2") as Texture2D;
		mu009_tx_skillInfo_003 = Resources.Load("GUI/skill/Skill_3") as Texture2D;
		mu009_tx_skillInfo_004 = Resources.Load("GUI/skill/Skill_4") as Texture2D;
		mu009_tx_skillInfo_005 = Resources.Load("GUI/skill/Skill_5") as Texture2D;
		mu009_tx_skillInfo_006 = Resources.Load("GUI/skill/Skill_6") as Texture2D;
		mu009_tx_skillInfo_007 = Resources.Load("GUI/skill/Skill_7") as Texture2D;
	}

	/// <summary>
	/// Advances the loading-dot frame every 0.2 s, a full 0..4 cycle per second. Because Time.time
	/// stops while Time.timeScale is 0, the in-game paths that load a scene set the scale back to 1
	/// first.
	/// </summary>
	void Update()
	{

		if(Time.time-aniTime>0.2f)
		{
			aniTime = Time.time;
		toLV ++;
			if(toLV>4)
			{
				toLV = 0;
			}
		}

		// GG.GK raises isDeside elsewhere. The flag is acted on only while the main menu is
		// showing, which starts a normal-mode game and clears it. In any other state it stays set
		// until the main menu appears.
		if(GG.GK.isDeside)
		{
			if(GG.GMState == GameMenuState.M001)
			{
				GG.isTimeMode = false;
			Application.LoadLevelAsync("tan ke");
			GG.ChangeMenu(GameMenuState.M099);
			loadTime = Time.time;
			aniTime = Time.time;
			AdMobAndroid.hideBanner(true);
			GG.GK.isDeside = false;
			}
		}
	}

/// <summary>
/// Passes the received string unchanged to GG.GK.deSorC.
/// </summary>
public void getMyID(string param)
	{
		GG.GK.deSorC(param);
	}


	// 01Title 화면 OnGUI
   void OnGUI_Menu_000() {
       // Sets the state directly rather than through GG.ChangeMenu.
       if (GUI.Button(new Rect(10.0f, 70.0f, 274.0f, 40), "Click"))
			GG.GMState = GameMenuState.M001; // state 변수를 1로 변경
	}

	// 02Main 화면 OnGUI
	void OnGUI_Menu_001() {

		// Spin angle for the round buttons; subtracting 360 keeps it within one turn, e.g. 359.8
		// plus 0.5 becomes 0.3.
		vGUIAngle += (Time.deltaTime * cAngleSpeed);
		if(vGUIAngle > 360.0f) vGUIAngle -= 360.0f;

		// The banner is hidden in paid mode and shown otherwise, reapplied on every GUI call of
		// this screen.
		if(GG.isPAY)
		{
		AdMobAndroid.hideBanner(true);
		}
		else
		{
			AdMobAndroid.hideBanner(false);
		}
		// Drawn before any rotation, so the logo stays upright.
		GUI.DrawTexture(new Rect(125, 15, 707, 281), mu001_tx_BK_002);
			

		pivotPoint = new Vector2(842.0f, 522.0f);
		GUIUtility.RotateAroundPivot(-rotAngle, pivotPoint);

		if(GG.isPAY)
		{
			if(isTwo)
			{
				GUI.DrawTexture(new Rect (543,327,90,90), mu001_tx_BK_t);
				GUI.DrawTexture(new Rect (327,327,90,90), mu001_tx_BK_s);
				// Each button is rotated about its own center in design units, e.g. 516+144/2 =
				// 588 and 300+144/2 = 372. The center is scaled by the ratios to match the matrix
				// set in OnGUI. The opposite rotation after the button undoes it; without that,
				// rotations would pile up on every later control.
				GUIUtility.RotateAroundPivot(vGUIAngle, new Vector2((372+216)*horizRatio, (372)*vertRatio));
				// Mode buttons respond only while Bluetooth is idle. This one starts time mode,
				// and the one below starts normal mode.
				if (GUI.Button(new Rect(300+216, 300, 144, 144), "", "S01_B01_t")
				&& (GG.GK.BT.BlueToothState == tBlueToothState.BT_None))
				{
				AdMobAndroid.hideBanner(true);
				GG.isTimeMode = true;
					Application.LoadLevelAsync("tan ke");
					GG.ChangeMenu(GameMenuState.M099);
					loadTime = Time.time;
					aniTime = Time.time;
				}
				GUIUtility.RotateAroundPivot(-vGUIAngle, new Vector2((372+216)*horizRatio, (372)*vertRatio));

				GUIUtility.RotateAroundPivot(vGUIAngle, new Vector2((372)*horizRatio, (372)*vertRatio));
				if (GUI.Button(new Rect(300, 300, 144, 144), "", "S01_B01_s")
					&& (GG.GK.BT.BlueToothState == tBlueToothState.BT_None))
				{
				AdMobAndroid.hideBanner(true);
				GG.isTimeMode = false;
					Application.LoadLevelAsync("tan ke");
					GG.ChangeMenu(GameMenuState.M099);
					loadTime = Time.time;
					aniTime = Time.time;
				}
				GUIUtility.RotateAroundPivot(-vGUIAngle, new Vector2((372)*horizRatio, (372)*vertRatio));
			}
			else
			{
				GUIUtility.RotateAroundPivot(vGUIAngle, new Vector2(479.5f * horizRatio, 397.5f*vertRatio));
				// In paid mode the single big button does not start a game. It plays a sound,
				// reveals the two mode buttons and moves the object named "Shell" to the origin.
				if (GUI.Button(new Rect(382, 300, 195, 195), "", "S01_B01")
				&& (GG.GK.BT.BlueToothState == tBlueToothState.BT_None))
				{
					AdMobAndroid.hideBanner(true);
					audio.PlayOneShot(impact);
					isTwo = true;
					GameObject temS = GameObject.Find("Shell");
					temS.transform.position = Vector3.zero;
				}
				GUIUtility.RotateAroundPivot(-vGUIAngle, new Vector2(479.5f * horizRatio, 397.5f*vertRatio));
			}
		}
		else if(!GG.isPAY)
		{
			GUIUtility.RotateAroundPivot(vGUIAngle, new Vector2(479.5f * horizRatio, 397.5f*vertRatio));
			// The unpaid path starts a game at once and leaves GG.isTimeMode as it already was.
			if (GUI.Button(new Rect(382, 300, 195, 195), "", "S01_B01")
			&& (GG.GK.BT.BlueToothState == tBlueToothState.BT_None))
			{
				AdMobAndroid.hideBanner(true);
				audio.PlayOneShot(impact);
				Application.LoadLevelAsync("tan ke");
				GG.ChangeMenu(GameMenuState.M099);
				loadTime = Time.time;
				aniTime = Time.time;
			}
			GUIUtility.RotateAroundPivot(-vGUIAngle, new Vector2(479.5f * horizRatio, 397.5f*vertRatio));
		}
		GUIUtility.RotateAroundPivot(vGUIAngle, new Vector2(147.5f*horizRatio, 517.5f*vertRatio));
		// The radar sound always plays, but a connection is only started in paid mode.
		if (GUI.Button(new Rect(50, 420, 195, 195), "", "S01_B02")) {
			audio.PlayOneShot(radar);
			if(GG.isPAY)
			{
			GG.GK.StartConnect();
			}
		}
		GUIUtility.RotateAroundPivot(-vGUIAngle, new Vector2(147.5f*horizRatio, 517.5f*vertRatio));

		GUIUtility.RotateAroundPivot(vGUIAngle, new Vector2(842.0f*horizRatio, 522.0f*vertRatio));
		// The gear button toggles the settings sub-buttons.
		if (GUI.Button(new Rect(770, 450, 144, 144), "", "S01_B03")) {
			audio.PlayOneShot(setting);
			if(isExup)
			{
				isExup = false;
			}
			else
			{
				isExup = true;
			}
		}
		GUIUtility.RotateAroundPivot(-vGUIAngle, new Vector2(842.0f*horizRatio, 522.0f*vertRatio));

		if(isExup)
		{
			// The sub-buttons open the about page, toggle mute and open help. menuPos.isChanged is
			// set true on the way in and false by those pages' back buttons.
			if (GUI.Button(new Rect(360, 520, 80, 80), "", "S01_B03_01")) {
				audio.PlayOneShot(btn);
				menuPos.isChanged = true;
				GG.ChangeMenu(GameMenuState.M002);
			}
			if (!GG.isMute) {
				// Two styles show the current sound state, and pressing either one flips both the
				// volume and GG.isMute.
				if (GUI.Button(new Rect(480, 520, 80, 80), "", "S01_B03_02_0")) {
					audio.PlayOneShot(btn);
					audio.volume = 0.0f;
					GG.isMute = true;
				}
			} else {
				if (GUI.Button(new Rect(480, 520, 80, 80), "", "S01_B03_02_1")) {
					audio.PlayOneShot(btn);
					audio.volume = 1.0f;
					GG.isMute = false;
				}
			}
			
				if (GUI.Button(new Rect(600, 520, 80, 80), "", "S01_B03_03")) {
				audio.PlayOneShot(btn);
				menuPos.isChanged = true;
					GG.ChangeMenu(GameMenuState.M003);
				}
		}

		// Drawn last so the Bluetooth UI sits over the menu. While it is active, the start buttons
		// above ignore clicks.
		if((GG.GK.BT.BlueToothState != tBlueToothState.BT_None))
		{
			
			GG.GK.BT.OnGUIBlueTooth();
		}
	}

	/// <summary>
	/// The back button returns to the main menu through GG.ChangeMenu.
	/// </summary>
	void OnGUI_Menu_002() {
		
		
		GUI.DrawTexture(new Rect(170, 0, 622,541), mu002_tx_BK_001);

		if (GUI.Button(new Rect(800, 500, 100, 100), "", "S01_B05")) {
			menuPos.isChanged = false;
			audio.PlayOneShot(btn);
			GG.ChangeMenu(GameMenuState.M001);
		}
	}

	// SetUp 화면 OnGUI
	void OnGUI_Menu_003() {	

		// Page textures for tmp values 1, 2 and 3; any other value draws nothing.
		if (tmp == 1) {
			GUI.DrawTexture(new Rect(200, 180, 537, 241), mu003_tx_BK_001);
		} else if (tmp == 2) {
			GUI.DrawTexture(new Rect(200, 180, 537, 241), mu003_tx_BK_002);
		} else if (tmp == 3) {
			GUI.DrawTexture(new Rect(200, 180, 537, 241), mu003_tx_BK_003);
		}

		// The "left" button steps forward with wrap 3→1, and "right" steps back with wrap 1→3.
		if (GUI.Button(new Rect(80, 250, 100, 100), "", "left")) {
			tmp++;
			if (tmp > 3) {
				tmp = 1;
			}	
		}
		if (GUI.Button(new Rect(757, 250, 100, 100), "", "right")) {
			tmp--;
			if (tmp < 1) {
				tmp = 3;
			}				
		}
		
		
		if (GUI.Button(new Rect(800, 500, 100, 100), "", "S01_B05")) {

			menuPos.isChanged = false;
			audio.PlayOneShot(btn);
			// Sets the state directly rather than through GG.ChangeMenu.
			GG.GMState = GameMenuState.M001;
		}
	}

	// GamePlay 화면 OnGUI
	void OnGUI_Menu_004() {		
		// The number renderer is looked up by object name the first time the HUD draws and is
		// cached afterwards.
		if (ShowN == null) {
			GameObject temp = GameObject.Find("ShowNumbers");
			ShowN = temp.GetComponent<showNumber>();
		}
		// The round ends on death or, in time mode, once 99 whole seconds have passed, e.g. 98.9 s
		// floors to 98 and continues, while 99.0 s ends. Time stops with the scale at 0, so the
		// elapsed value holds and this stays true while the end panel shows.
		if (stickControl.isDead
		||(GG.isTimeMode && Mathf.FloorToInt(Time.time - startTime) >=99)) {

			// Best scores are kept separately: GG.timeScore for time mode and GG.highScore
			// otherwise.
			if(GG.isTimeMode)
			{
				if(GG.timeScore < stickControl.score)
				{
					GG.timeScore = stickControl.score;
				}
			}
			else if(GG.highScore < stickControl.score)
			{
				GG.highScore =stickControl.score;
			}
			GG.isPaused = true;
			Time.timeScale = 0;
			if(GG.isTimeMode)
			{
				if(stickControl.isDead)
				{
					// Time mode shows "endFree" after a death and "timeEnd" when the clock ran
					// out, and normal mode shows "endPay". Each one restores the time scale, loads
					// the menu scene behind the loading screen and saves the player.
					if(GUI.Button(new Rect(150.0f, 175.0f, 648, 265), "", "endFree"))
					{
						Time.timeScale = 1.0f;
						Application.LoadLevelAsync("menuCreate");
						GG.ChangeMenu(GameMenuState.M008);
						loadTime = Time.time;
						aniTime = Time.time;
						DataContraler.SavePlayer();
					}
				}
				else
				{
					if(GUI.Button(new Rect(150.0f, 175.0f, 648, 265), "", "timeEnd"))
					{
						Time.timeScale = 1.0f;
						Application.LoadLevelAsync("menuCreate");
						GG.ChangeMenu(GameMenuState.M008);
						loadTime = Time.time;
						aniTime = Time.time;
						DataContraler.SavePlayer();
					}
				}
				
			}
			else
			{
				if(GUI.Button(new Rect(150.0f, 150.0f, 648, 327), "", "endPay"))
				{
					Time.timeScale = 1.0f;
					Application.LoadLevelAsync("menuCreate");
					GG.ChangeMenu(GameMenuState.M008);
					loadTime = Time.time;
					aniTime = Time.time;
					DataContraler.SavePlayer();
				}
			}
			 // Numbers are drawn over the end panel: best and current score in time mode, and
			 // best, current and elapsed seconds otherwise.
			 if(GG.isTimeMode)
			{
				ShowN.DrawNumbers(GG.timeScore, 500, 270);
				ShowN.DrawNumbers(stickControl.score, 500, 330);
			}
			else
			{
				ShowN.DrawNumbers(GG.highScore, 500, 245);
				ShowN.DrawNumbers(stickControl.score, 500, 305);
				ShowN.DrawNumbers(Mathf.FloorToInt(Time.time-startTime), 500, 365);
			}

			// Sent on every GUI call that shows the end panel, for as long as a connection exists.
			if(GG.GK.isConnected())
			{
				GG.GK.sendData(gameObject.name, "netEnd", "", false);
			}
		}
		
		
	
		if(GG.isTimeMode)
		{
			GUI.DrawTexture(new Rect(740, 50, 56, 65), mu004_tx_BK_006);
			// Countdown shown as 99 minus whole elapsed seconds, e.g. 12.7 s elapsed shows 87.
			ShowN.DrawNumbers(99-Mathf.FloorToInt(Time.time - startTime), 840, 65);
		}
	



		// The pause bar draws its icons first, then larger transparent buttons over them.
		if (isPause) {
			GUI.DrawTexture(new Rect(0, 500, 960, 115), mu004_tx_BK_000);
			GUI.DrawTexture(new Rect(30, 507, 100, 100), mu004_tx_BK_001);
			GUI.DrawTexture(new Rect(230, 507, 100, 100), mu004_tx_BK_002);
			GUI.DrawTexture(new Rect(430, 507, 100, 100), mu004_tx_BK_003);
			GUI.DrawTexture(new Rect(630, 507, 100, 100), mu004_tx_BK_004);
			GUI.DrawTexture(new Rect(830, 507, 100, 100), mu004_tx_BK_005);

			if (GUI.Button(new Rect(15, 485, 129, 129), "", "S02_B01")) {
				// A connected client cannot resume, restart, quit or pause. The return leaves this
				// method for the current GUI event, so controls after it are not drawn in that
				// pass.
				if(GG.GK.isConnected() && GG.GK.isClient)
				return;
				audio.PlayOneShot(btn);
				isPause = false;
				GG.isPaused = false;
				Time.timeScale = 1.0f;
				if(GG.GK.isConnected())
				{
					GG.GK.sendData(gameObject.name, "netResume", "", false);
				}
			}

			if (GUI.Button(new Rect(215, 485, 129, 129), "", "S02_B02")) {
				if(GG.GK.isConnected() && GG.GK.isClient)
				return;

				Time.timeScale = 1.0f;
				audio.PlayOneShot(btn);
				Application.LoadLevelAsync("tan ke");
				GG.ChangeMenu(GameMenuState.M099);
				loadTime = Time.time;
				aniTime = Time.time;
				if(GG.GK.isConnected())
				{
					GG.GK.sendData(gameObject.name, "netRestart", "", false);
				}
			}

			// Sound can be toggled on either side, with no client check.
			if (GUI.Button(new Rect(415, 485, 129, 129), "", "S02_B03")) {
				
					if (!GG.isMute) {
						audio.volume = 0.0f;
						GG.isMute = true;
					} else {
						audio.volume = 1.0f;
						GG.isMute = false;
					}
				audio.PlayOneShot(btn);
			}

			// Help opens with time still frozen. Its back button sets the HUD state directly, so
			// the pause bar is still up on return.
			if (GUI.Button(new Rect(615, 485, 129, 129), "", "S02_B04")) {
				audio.PlayOneShot(btn);
				GG.ChangeMenu(GameMenuState.M005);
			}

			if (GUI.Button(new Rect(815, 485, 129, 129), "", "S02_B05")) {
				if(GG.GK.isConnected() && GG.GK.isClient)
				return;
				if(GG.GK.isConnected())
				{
					// The host notifies the peer before leaving, and the peer's netQuit also
					// disconnects.
					GG.GK.sendData(gameObject.name, "netQuit", "", false);
				}
				Time.timeScale = 1.0f;
				audio.PlayOneShot(btn);
				Application.LoadLevelAsync("menuCreate");
				GG.ChangeMenu(GameMenuState.M008);
				loadTime = Time.time;
				aniTime = Time.time;
				DataContraler.SavePlayer();


			}
		} else if (GUI.Button(new Rect(20, 20, 100, 100), "", "S02_B00")) {
				if(GG.GK.isConnected() && GG.GK.isClient)
				return;
				audio.PlayOneShot(btn);
				isPause = true;
			GG.isPaused = true;
				Time.timeScale = 0;
			if(GG.GK.isConnected())
			{
				GG.GK.sendData(gameObject.name, "netPause", "", false);
			}
		}
		
	}
	/// <summary>
	/// Marks the local player dead so the next HUD draw shows the end panel, then disconnects.
	/// </summary>
	void netEnd(string param)
	{
		stickControl.isDead = true;
		GG.GK.DisConnect();
	}
	/// <summary>
	/// Same steps as the local quit button, followed by a disconnect.
	/// </summary>
	void netQuit(string param)
	{
		Time.timeScale = 1.0f;
		Application.LoadLevelAsync("menuCreate");
		GG.ChangeMenu(GameMenuState.M008);
		loadTime = Time.time;
		aniTime = Time.time;
		DataContraler.SavePlayer();
		GG.GK.DisConnect();
	}
	/// <summary>
	/// Received pause: same state as the local pause button, without sending anything back.
	/// </summary>
	void netPause(string param)
	{
		isPause = true;
		GG.isPaused = true;
		Time.timeScale = 0;
	}

	void netResume(string param)
	{
		isPause = false;
		GG.isPaused = false;
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// Received restart: same as the local restart button, without sending anything back.
	/// </summary>
	void netRestart(string param)
	{
		Time.timeScale = 1.0f;
		Application.LoadLevelAsync("tan ke");
		GG.ChangeMenu(GameMenuState.M099);
		loadTime = Time.time;
		aniTime = Time.time;
	}

	// Skill/Health 화면 OnGUI
	void OnGUI_Menu_005() {
		// Same page logic as the help screen and shares tmp with it; the back button goes straight
		// to the HUD state, where the game is still paused.
		if (tmp == 1) {
			GUI.DrawTexture(new Rect(200, 180, 537, 241), mu003_tx_BK_001);
		} else if (tmp == 2) {
			GUI.DrawTexture(new Rect(200, 180, 537, 241), mu003_tx_BK_002);
		} else if (tmp == 3) {
			GUI.DrawTexture(new Rect(200, 180, 537, 241), mu003_tx_BK_003);
		}
		
		
		if (GUI.Button(new Rect(80, 250, 100, 100), "", "left")) {
			tmp++;
			if (tmp > 3) {
				tmp = 1;
			}	
		}
		if (GUI.Button(new Rect(757, 250, 100, 100), "", "right")) {
			tmp--;
			if (tmp < 1) {
				tmp = 3;
			}				
		}

		
		if (GUI.Button(new Rect(800, 500, 100, 100), "", "S01_B05")) // 홈버튼이 상태에 상관없이 출력
		{
			menuPos.isChanged = false;
			audio.PlayOneShot(btn);
			GG.GMState = GameMenuState.M004;
		}
	}

	// Stage 화면 OnGUI
	void OnGUI_Menu_006() {
	
	}


	// 로딩 화면 OnGUI
	void OnGUI_Menu_008() {

		// Loading background with the dot stepped by toLV.
		GUI.DrawTexture(new Rect(0, 0, 960, 640), mu099_tx_sk_000);
		GUI.DrawTexture(new Rect(570+toLV*30, 400, 18, 15), mu099_tx_sk_001);
			

		// Leaves for the main menu only when the scene has finished loading and at least 3.8 s
		// have passed since loadTime, and clears the pause flag.
		if (!Application.isLoadingLevel && Time.time - loadTime > 3.8f) {
			GG.isPaused = false;
			GG.ChangeMenu(GameMenuState.M001);
		}

		// Any open connection is closed on every GUI call of this screen, so no session carries
		// over to the menu.
		if(GG.GK.isConnected())
			{
				GG.GK.DisConnect();
			}
	}
	

	// 스킬업 화면 OnGUI
	void OnGUI_Menu_009() {
		// 스킬 LV 창 띄울 시 정지
		isPause = true;
		// Freezing is repeated on every GUI call of this screen. newOn centers the panel in the
		// 960-wide layout, e.g. a 700-wide texture gives 130, with integer division dropping any
		// half pixel.
		GG.isPaused = true;
		Time.timeScale = 0;
		int newOn = (960-mu009_tx_BK_001.width)/2;

		// While the other player is choosing, only a waiting image centered on both axes is drawn.
		// The return comes before any tank or data lookup.
		if(isOtherLvup)
		{
			int newx = (960-mu009_tx_BK_002.width)/2;
			int newy = (640-mu009_tx_BK_002.height)/2;
			
			GUI.DrawTexture(new Rect(newx, newy,
			                         mu009_tx_BK_002.width, mu009_tx_BK_002.height), mu009_tx_BK_002);
			return;
		}
		if (ShowN == null) {
			GameObject temp = GameObject.Find("ShowNumbers");
			ShowN = temp.GetComponent<showNumber>();
		}	
		
		// Layout in design units: icons step 238 across, and text columns start at 62+newOn, with
		// numbers offset from 75+newOn.
		int nextBtnX = 238;
		int ParentX = 121+newOn;
		int textX = 62+newOn;
		int toOffset = 13+textX;
		
		int ParentY = 65;
		int textY = ParentY+80;

		// The local tank is found by tag, "player-2" for a connected client and "player-1"
		// otherwise, and is cached with its state component.
		if(MyTank == null)
		{
			if(GG.GK.isConnected() && GG.GK.isClient)
			{
				MyTank = GameObject.FindWithTag("player-2");
				TSC = MyTank.GetComponent("TankStateControl") as TankStateControl;
			}
			else
			{
			MyTank = GameObject.FindWithTag("player-1");
			TSC = MyTank.GetComponent("TankStateControl") as TankStateControl;
			}
		}
		if(DReader == null)
		{
			// The skill data table is found by object name once and cached.
			GameObject temp = GameObject.Find("DataControler");
			DReader = temp.GetComponent<DataReader>();
		}

		
		// Normal background versus pressed or hovered background for the three choice buttons.
		gs.normal.background = mu009_tx_Btn_001;
		gs.hover.background = mu009_tx_Btn_002;
		gs.active.background = mu009_tx_Btn_002;

		Debug.Log("OnGUI_Menu_009");

		GUI.DrawTexture(new Rect(newOn, 0 ,
		                         mu009_tx_BK_001.width, mu009_tx_BK_001.height), mu009_tx_BK_001);
		// For each of the three offered skills, oZ is the per-level value from the data table and
		// tZ is the level the skill would reach. The shown effect is tZ*oZ, e.g. value 5 at
		// current level 2 gives tZ 3 and shows 15.
		for(int i = 0;i<3;i++)
		{
		int oZ = DReader.skill[(int)TSC.PickSkills[i]].ValueX;
		int tZ = TSC.Skills[(int)TSC.PickSkills[i]].SkillLv+1;
			switch(TSC.PickSkills[i])
			{
			// Speed, missile regain and missile speed also draw a percent sign after the value.
			// Max HP, fire and bomb show a plain number, and missile follow shows only the level.
			case rTankSkills.Skill_Speed:
				GUI.DrawTexture(new Rect(nextBtnX*i+ParentX, ParentY,
		                         mu009_tx_sk_001.width, mu009_tx_sk_001.height), mu009_tx_sk_001);
				GUI.DrawTexture(new Rect((mu009_tx_Btn_001.width-1)*i+toOffset, textY ,
		                         mu009_tx_skillInfo_001.width, mu009_tx_skillInfo_001.height), mu009_tx_skillInfo_001);
				ShowN.DrawNumbers(tZ, (mu009_tx_Btn_001.width-1)*i+toOffset+100, textY+103); 

				ShowN.DrawNumbers(tZ*oZ, (mu009_tx_Btn_001.width-1)*i+toOffset+157, textY+300);
				ShowN.DrawPercent((mu009_tx_Btn_001.width-1)*i+toOffset+180, textY+300);
				break;
			case rTankSkills.Skill_MaxHP:
				GUI.DrawTexture(new Rect(nextBtnX*i+ParentX, ParentY,
		                         mu009_tx_sk_001.width, mu009_tx_sk_001.height), mu009_tx_sk_002);
				GUI.DrawTexture(new Rect((mu009_tx_Btn_001.width-1)*i+toOffset, textY ,
		                         mu009_tx_skillInfo_002.width, mu009_tx_skillInfo_002.height), mu009_tx_skillInfo_002);
				ShowN.DrawNumbers(tZ, (mu009_tx_Btn_001.width-1)*i+toOffset+110, textY+68); 
				
				ShowN.DrawNumbers(tZ*oZ, (mu009_tx_Btn_001.width-1)*i+toOffset+85, textY+320);
				break;
			case rTankSkills.Skill_Fire:
				GUI.DrawTexture(new Rect(nextBtnX*i+ParentX, ParentY,
		                         mu009_tx_sk_001.width, mu009_tx_sk_001.height), mu009_tx_sk_003);
				GUI.DrawTexture(new Rect((mu009_tx_Btn_001.width-1)*i+toOffset, textY ,
		                         mu009_tx_skillInfo_003.width, mu009_tx_skillInfo_003.height), mu009_tx_skillInfo_003);
				ShowN.DrawNumbers(tZ, (mu009_tx_Btn_001.width-1)*i+toOffset+120, textY+68); 
				
				ShowN.DrawNumbers(tZ*oZ, (mu009_tx_Btn_001.width-1)*i+toOffset+60, textY+325);
				break;
			case rTankSkills.Skill_MissileRegain:
				GUI.DrawTexture(new Rect(nextBtnX*i+ParentX, ParentY,
		                         mu009_tx_sk_001.width, mu009_tx_sk_001.height), mu009_tx_sk_004);
				GUI.DrawTexture(new Rect((mu009_tx_Btn_001.width-1)*i+toOffset, textY ,
		                         mu009_tx_skillInfo_004.width, mu009_tx_skillInfo_004.height), mu009_tx_skillInfo_004);
				ShowN.DrawNumbers(tZ, (mu009_tx_Btn_001.width-1)*i+toOffset+120, textY+68); 
				
				ShowN.DrawNumbers(tZ*oZ, (mu009_tx_Btn_001.width-1)*i+toOffset+165, textY+283);
				ShowN.DrawPercent((mu009_tx_Btn_001.width-1)*i+toOffset+180, textY+283);
				break;
			case rTankSkills.Skill_MissileSpeed:
				GUI.DrawTexture(new Rect(nextBtnX*i+ParentX, ParentY,
		                         mu009_tx_sk_001.width, mu009_tx_sk_001.height), mu009_tx_sk_005);
				GUI.DrawTexture(new Rect((mu009_tx_Btn_001.width-1)*i+toOffset, textY ,
		                         mu009_tx_skillInfo_005.width, mu009_tx_skillInfo_005.height), mu009_tx_skillInfo_005);
				ShowN.DrawNumbers(tZ, (mu009_tx_Btn_001.width-1)*i+toOffset+120, textY+68); 
				
				ShowN.DrawNumbers(tZ*oZ, (mu009_tx_Btn_001.width-1)*i+toOffset+162, textY+290);
				ShowN.DrawPercent((mu009_tx_Btn_001.width-1)*i+toOffset+182, textY+290);
				break;
			case rTankSkills.Skill_MissileBomb:
				GUI.DrawTexture(new Rect(nextBtnX*i+ParentX, ParentY,
		                         mu009_tx_sk_001.width, mu009_tx_sk_001.height), mu009_tx_sk_006);
				GUI.DrawTexture(new Rect((mu009_tx_Btn_001.width-1)*i+toOffset, textY ,
		                         mu009_tx_skillInfo_006.width, mu009_tx_skillInfo_006.height), mu009_tx_skillInfo_006);
				ShowN.DrawNumbers(tZ, (mu009_tx_Btn_001.width-1)*i+toOffset+120, textY+68); 
				
				ShowN.DrawNumbers(tZ*oZ, (mu009_tx_Btn_001.width-1)*i+toOffset+175, textY+285);
				break;
			case rTankSkills.Skill_MissileFollow:
				GUI.DrawTexture(new Rect(nextBtnX*i+ParentX, ParentY,
		                         mu009_tx_sk_001.width, mu009_tx_sk_001.height), mu009_tx_sk_007);
				GUI.DrawTexture(new Rect((mu009_tx_Btn_001.width-1)*i+toOffset, textY ,
		                         mu009_tx_skillInfo_007.width, mu009_tx_skillInfo_007.height), mu009_tx_skillInfo_007);
				ShowN.DrawNumbers(tZ, (mu009_tx_Btn_001.width-1)*i+toOffset+120, textY+68);
				break;
			default:
				// An unrecognised skill skips the rest of the loop body, so no choice button is
				// drawn for it.
				continue;
			}

			// Choosing raises that skill's level, unfreezes time, returns to the HUD and tells a
			// connected peer to leave its waiting image.
			if (GUI.Button(new Rect((mu009_tx_Btn_001.width-2)*i+textX,50, mu009_tx_Btn_001.width, 
			                         mu009_tx_Btn_001.height), "",
			               gs)) 
			{
				TSC.SkillLvUp((int)TSC.PickSkills[i]);
				isPause = false;
				GG.isPaused = false;
				Time.timeScale = 1.0f;
				GG.ChangeMenu(GameMenuState.M004);
				if(GG.GK.isConnected())
				{
					GG.GK.sendData(gameObject.name, "netLvupEnd", "", false);
				}
			}
		}
	}

	/// <summary>
	/// The peer finished its level-up: unfreeze, clear the waiting flag and return to the HUD.
	/// </summary>
	void netLvupEnd(string param)
	{
		isPause = false;
		GG.isPaused = false;
		Time.timeScale = 1.0f;
		isOtherLvup = false;
		GG.ChangeMenu(GameMenuState.M004);
	}

	/// <summary>
	/// Pre-game loading screen; once the scene has loaded and 2.5 s have passed, it shows the HUD
	/// and starts the round clock.
	/// </summary>
	void OnGUI_Menu_099() {

		GUI.DrawTexture(new Rect(0, 0, 960, 640), mu099_tx_sk_000);
		GUI.DrawTexture(new Rect(570+toLV*30, 400, 18, 15), mu099_tx_sk_001);
			

		if (!Application.isLoadingLevel && Time.time - loadTime > 2.5f) {
			GG.isPaused = false;
			GG.ChangeMenu(GameMenuState.M004);
			startTime = Time.time;
		}
	}
/// <summary>
/// Unity can call this several times per frame, once per GUI event, so each screen method and any
/// state change it makes runs on every call. States without a case draw nothing.
/// </summary>
void OnGUI() {
		GUI.skin = mySkin; // 기본 스킨 설정
		GUIUtility.ScaleAroundPivot(guiScale, Vector2.zero); // ratio를 적용한 GUI 사이즈 변경 수행(사이즈 uni버전에 맞는 편리한 기능)
		switch (GG.GMState) {
			case GameMenuState.M000:
				OnGUI_Menu_000();
				break;
			case GameMenuState.M001:
				OnGUI_Menu_001();
				break;
			case GameMenuState.M002:
				OnGUI_Menu_002();
				break;
			case GameMenuState.M003:
				OnGUI_Menu_003();
				break;
			case GameMenuState.M004:
				OnGUI_Menu_004();
				break;
			case GameMenuState.M005:
				OnGUI_Menu_005();
				break;
			case GameMenuState.M006:
				OnGUI_Menu_006();
				break;
			case GameMenuState.M008:
				OnGUI_Menu_008();
				break;
			case GameMenuState.M009:
				OnGUI_Menu_009();
				break;
			case GameMenuState.M099:
				OnGUI_Menu_099();
				break;
			default:
				break;
		}
	}

}
