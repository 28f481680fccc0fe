/*
 * Shows a quit-confirmation overlay when Escape or joystick button 7 is held: Update sets isExit,
 * GG.isPaused and a time scale of 0, and OnGUI then draws the background with Yes and No buttons,
 * where Yes calls Application.Quit and No clears isExit and GG.isPaused and restores a time scale
 * of 1.
 */
using UnityEngine;

public class InputEvent : MonoBehaviour {

    public GUISkin mySkin;
    public Texture2D TexBK;
    public Texture2D TexYes;
    public Texture2D TexNo;

    

    public bool isExit = false;

    float wScale;
    float wHalf;
    float hScale;
    float HalfWidthbk;
    float yButtonPos;
    Vector2 guiScale;

    void Start()
    {
        // DontDestroyOnLoad keeps this component alive across scene loads, so the overlay can open
        // in any later scene.
        DontDestroyOnLoad(this);
        wHalf = Screen.width/2;
        wScale = Screen.width / 960.0f;
        hScale = Screen.height / 640.0f;

        HalfWidthbk = TexBK.width / 2;
        // Left edge of the Yes button, 150 pixels left of screen centre. The No button sits
        // TexYes.width + 105 pixels to its right. These positions are computed once here from the
        // screen width at start.
        yButtonPos = wHalf-150;
        guiScale = new Vector2(wScale, hScale);
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            isExit = true;
            GG.isPaused = true;
            Time.timeScale=0;
        }
        if(Input.GetKey(KeyCode.JoystickButton7))
        {
            isExit = true;
            GG.isPaused = true;
            Time.timeScale=0;
        }
    }

    void OnGUI()
    {
        if (isExit)
        {
            GUI.skin=mySkin;


            GUI.DrawTexture(new Rect(wHalf - HalfWidthbk, 150, TexBK.width, TexBK.height), TexBK);
            if (GUI.Button(new Rect(yButtonPos, 250, TexYes.width, TexYes.height), string.Empty, "QuitYes"))
			{
                Application.Quit();
            }

            if (GUI.Button(new Rect(yButtonPos + TexYes.width + 105, 250, TexNo.width, TexNo.height), string.Empty, "QuitNo"))
            {
                isExit = false;
                GG.isPaused = false;
                Time.timeScale = 1;

            }
        }
    }
}
