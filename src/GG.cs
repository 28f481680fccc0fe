/*
 * Holds the game's global state as statics: the Bluetooth GameKit, the socket, its message
 * handlers, player info, settings and scores. Intit builds the socket, the message table and the
 * player info once. TNetMsgs must be built after the socket, because its constructor registers
 * handlers on GG.webSocket. MYFixedUpdate polls the socket for incoming messages. Socket events
 * and errors come back through the two client_ handlers. A connect sends the first message, while
 * errors and CloseSocket set the menu state to M001.
 */
using UnityEngine;
using System;
/// <summary>
/// Player fields read by TNetMsgs when it builds the message sent on connect. MyAtTownIndex starts
/// at -1.
/// </summary>
public class TPlayerInfo
{
    public string ACName;
    public string ACPass;
    public bool IsQuickGame;
    public int MyAtTownIndex;

    public TPlayerInfo()
    {
        ACName = "TESTPLAYER";
        ACPass = "PASSWORD_PLACEHOLDER";
        IsQuickGame = false;
        MyAtTownIndex = -1;
    }
}

public class GG
{
    public const int STAND_SCREEN_WIDTH = 960;
    public const int STAND_SCREEN_HEIGHT = 640;	
	
    public static bool isPaused = false;
	
    public GG()
    {
    }
	/// <summary>
	/// GK is created when the type loads, but its BT stays null until GK.Start is called.
	/// </summary>
	public static GameKit GK = new GameKit();
    public static TWebSocket webSocket = null;
    public static TNetMsgs netMsgs = null;
    public static TPlayerInfo playerInfo = null;
    public static bool IsInit = false;
    public static int someGlobal = 5;
    public static GameMenuState GMState = GameMenuState.M001;
    public static string ServerIP = "192.168.10.11";
    public static int ServerPort = 5052;
	
	public static int highScore = 0;
	public static int timeScore = 0;
	public static bool isMute = false;
	public static bool isTimeMode = true;
	public static bool isPAY = false;
    // Methods
	
	
	void OnApplicationFocus()
	{
		isPaused = false;
		
		Time.timeScale = 1f;
	}
	
	void OnApplicationPause()
	{
		isPaused = true;
		
		Time.timeScale = 0f;
	}	
	
    public static void Intit()
    {
        // IsInit makes repeat calls do nothing, so a ServerIP changed later does not reach an
        // existing socket.
        if (!IsInit)
        {
            webSocket = new TWebSocket(GG.ServerIP, GG.ServerPort, 2, "AA");
            netMsgs = new TNetMsgs();
            playerInfo = new TPlayerInfo();
            IsInit = true; 
        }
    }

    public static void MYFixedUpdate()
    {
        if (webSocket != null)
        {
            // Incoming messages are read only when this is called, and nothing happens before
            // Intit.
            webSocket.ReceiveMsg();
        }
    }
    public static void OpenSocket()
    {
        webSocket.Connect();
    }
    public static void CloseSocket()
    {
        webSocket.DisConnect();
		GG.ChangeMenu(GameMenuState.M001);
        UnityEngine.Debug.Log("CloseSocket");
    }

    /// <summary>
    /// Only code "10000" is acted on, which triggers the connect message. Other codes are just
    /// logged.
    /// </summary>
    public static void client_SocketEvent(string ResCode, System.Net.Sockets.Socket socket)
    {
        UnityEngine.Debug.Log("SO-" + ResCode);
        switch (ResCode)
        {
            case "10000":
                OnSocketConnect(socket);
                break;
            default:
                break;
        }
    }

    public static void client_SocketErrEvent(System.Net.Sockets.Socket socket, Exception Ex)
    {
        UnityEngine.Debug.Log("SE-" + Ex.ToString());
		GG.ChangeMenu(GameMenuState.M001);
    }

    public static void OnSocketConnect(System.Net.Sockets.Socket socket)
    {
        netMsgs.SMsg_01_01();
    }

    public static void OnStart_Menu_004()
    {
        UnityEngine.Debug.Log("OnStart_Menu_004");
		Application.LoadLevel("SC001");
    }
	
    public static void OnStart_Menu_008()
    {
        UnityEngine.Debug.Log("OnStart_Menu_008");
		Application.LoadLevel("SC008");
    }

    public static void OnStart_Menu_099()
    {
        UnityEngine.Debug.Log("OnStart_Menu_099");
		Application.LoadLevel("SC009");
    }

    /// <summary>
    /// Every case breaks out to the same assignment, so any state simply becomes GMState.
    /// </summary>
    public static void ChangeMenu(GameMenuState aState)
    {
        switch (aState)
        {
            case GameMenuState.M000:
                break;

            case GameMenuState.M001:
                break;

            case GameMenuState.M002:
                break;

            case GameMenuState.M003:
                break;

            case GameMenuState.M004:
                break;

            case GameMenuState.M005:
                break;


            case GameMenuState.M006:
                break;

            case GameMenuState.M008:
                break;

            case GameMenuState.M009:
                break;

            case GameMenuState.M099:

                break;
            default:
                break;
        }
        GG.GMState = aState;
    }
}
