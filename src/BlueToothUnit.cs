/*
 * Bridges the game to an Android Bluetooth activity through JNI and draws the connection dialog.
 * Start reads a Java object once, and every later Java call goes through it. ReceiveJavaMessage
 * turns status strings into BlueToothState values, and those states decide which buttons the
 * dialog shows. Outgoing game messages are batched: Sendmessage appends "#object@method@data" to a
 * buffer, which is flushed when ten messages are queued or on the next Update. ReceiveMessage
 * splits an incoming batch on '#' and '@' and calls the named method on the named object. Drawing
 * happens only in OnGUIBlueTooth, because this component's own OnGUI is empty.
 */
using UnityEngine;
using System;
using System.Collections;

public class BlueToothUnit : MonoBehaviour {
	const string cPackgeName = "com/lorletix/tankgo3dlite/UnityActivity";
	const string cActivityName = "mBluetoothActivity"+"";
	const string cPackgeNameL = "Lcom/lorletix/tankgo3dlite/UnityActivity;"+"";
	const string cOpenBluetooth = "Bluetooth";
	const string cSelectServer = "Select device to join game";
    private int Boxw = 400;
    private int Boxh = 350;
    private ArrayList deviceArray;
	private Hashtable CatchTable;
	/// <summary>
	/// BT_None hides the dialog. Open shows the enable button, Ready shows the host button, and
	/// every other state shows only a wide cancel button.
	/// </summary>
	public tBlueToothState BlueToothState;
	private AndroidJavaObject jobj;

    private int Boxx;//OnGUI的X軸位置
	private int Boxy;//OnGUI的Y軸位置
	private Vector2 scrollPosition;//捲軸scrollPosition
	private Vector2 first;//判斷捲動用，前
	private Vector2 second;//判斷捲動用，後
	string str_BlueTooth;//藍牙訊息
	private string MsgBuffer = "";//接收到的訊息
	private int Msgcount = 0;
	private int buttonX;//按鈕X軸位置
	private int buttonY;//按鈕Y軸位置
	
	void Start () {
		DontDestroyOnLoad(gameObject);
		
		// The Java object comes from a static field of the activity class, so it must exist before
		// any method here uses jobj.
		JavaVM.AttachCurrentThread();
		IntPtr classID = JNI.FindClass(cPackgeName);
		int fid = JNI.GetStaticFieldID(classID, cActivityName, cPackgeNameL);
		IntPtr setting = JNI.GetStaticObjectField(classID, fid);
		jobj = new AndroidJavaObject(setting);
		// Centres the box on the 960x640 reference screen: 480-200 gives 280 and 320-175 gives
		// 145.
		Boxx = 480-Boxw/2;
	    Boxy = 320-Boxh/2;
		str_BlueTooth = cOpenBluetooth;
		deviceArray = new ArrayList();
		CatchTable = new Hashtable();
	}	
	
	void Update () {
		if(Msgcount>0)
		{
			HandleSendmessage();
		}
		
	}
   
	
	void OnGUI()
    {
    }
	
	public void OnGUIBlueTooth()
    {
        if (BlueToothState == tBlueToothState.BT_None)
        {
            return;
        }
        GUILayout.BeginArea(new Rect(Boxx, Boxy, Boxw, Boxh));
        GUI.Box(new Rect(0, 0, Boxw, Boxh), "", "BT_BG");
		GUILayout.Label(str_BlueTooth, "BT_Lable");
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(Boxw), GUILayout.Height(200));
        showDiscoveredDeviceList();
		GUILayout.EndScrollView();
		
		// makeButton places buttons from the slot reset here, so this reset must come before the
		// first button of each frame.
		resetButton();
		if(BlueToothState == tBlueToothState.BT_Open)
		{
			if(makeButton("", "BT_OpenBT"))
			{
				checkBluetooth();
				BlueToothState = tBlueToothState.BT_Ready;
			}			
			if(makeButton("", "BT_Cancel_s"))
			{
				CancelConnect();
			}
		}
		else if(BlueToothState == tBlueToothState.BT_Ready)
		{
			if(makeButton("", "BT_Opengame"))
			{
				ServerAccept();
			}
			if(makeButton("", "BT_Cancel_s"))
			{
				CancelConnect();
			}
		}
		else
		if(GUI.Button(new Rect(5,245,Boxw-10,100), "","BT_Cancel_b"))
		{
			CancelConnect();
		}
		
        GUILayout.EndArea();
		
		// Dragging scrolls the list by a fifth of the distance from where the touch began. Moves
		// of 2 pixels or less are ignored, and first changes only when a new touch begins.
		if(Input.touchCount>0)
        { 				
          if(Input.GetTouch(0).phase == TouchPhase.Began) 
          { 
            first = Input.GetTouch(0).position;  //前點      
          } 
        }
		if(Input.touchCount>0)
        { 
         if(Input.GetTouch(0).phase == TouchPhase.Moved) 
          { 
            second = Input.GetTouch(0).position;//滑動後點 
           
            if(Mathf.Abs(first.y - second.y)>2)//限制一定大小才觸發，可根據實際情況調整        
              scrollPosition.y+= (second.y - first.y)/5;      
          } 
        }		

    }
	
    void showDiscoveredDeviceList()
    {
		int lineheight = 100;
		GUILayout.Label("Bluetooth Device :", "BT_Lable");
        for (int i = 0; i < deviceArray.Count; ++i)
        {
            // ClientConnect receives the list index, not the name, and then clears the list.
            if (GUILayout.Button((string)deviceArray[i], "BT_Device", GUILayout.Height(lineheight)))
            {
				ClientConnect(i);
            }
        }
    }

	public void BluetoothMessage(string message)
	{
		str_BlueTooth = message;
	}
	
	private void addBTDevice(string deviceinfo)
	{
		deviceArray.Add(deviceinfo);
	}

	void resetButton()
	{
		buttonX = 0;
		buttonY = 0;
	}
	
	bool makeButton(string label, string style)
	{
		int width = 190;
		int height = 100;
		int perset = 2;
		// Buttons go two per row, 195 pixels apart across and 105 down from y 245. For example,
		// the third button lands at (10, 350).
		bool button = GUI.Button(new Rect(10+buttonX*(width+5), 245+buttonY*(height+5), width, height), label, style);
		buttonX++;
		if(buttonX==perset)
		{
			buttonX=0;
			buttonY++;
		}
		return button;
	}
	
	void ReceiveJavaMessage(string message)
	{
		switch(message)
		{
		case "ServerAcceptSuccess":
			BlueToothState = tBlueToothState.BT_ServerConnect;
			break;
		case "ClientConnectSuccess":
			BlueToothState = tBlueToothState.BT_ClinetConnect;
			break;
		case "ServerAcceptCancel":
			BlueToothState = tBlueToothState.BT_Open;
			BluetoothMessage("Cancel Connected");
			break;
		case "ClientConnectCancel":
			BlueToothState = tBlueToothState.BT_Open;
			BluetoothMessage("Cancel Connected");
			break;
		case "CancelConnected":
			BlueToothState = tBlueToothState.BT_Open;
			BluetoothMessage("Cancel Connected");
			break;
		case "ServerConnected":
			BlueToothState = tBlueToothState.BT_ServerConnected;
			BluetoothMessage("ServerConnected");
			// The peer's Menu object gets getMyID with "0" from the server side and "1" from the
			// client side.
			Sendmessage("Menu","getMyID","0");
			break;
		case "ClientConnected":
			BlueToothState = tBlueToothState.BT_ClinetConnected;
			BluetoothMessage("ClientConnected");
			Sendmessage("Menu","getMyID","1");
			break;
		case "DeviceDisabled":
			BlueToothState = tBlueToothState.BT_Open;
			BluetoothMessage("Bluetooth Device is disabled.");
			break;
		}
	}

	public void OpenBluetooth()
	{
		BlueToothState = tBlueToothState.BT_Open;
		deviceArray.Clear();
		CatchTable.Clear();
		str_BlueTooth = cOpenBluetooth;
	}

	void CloseBluetooth()
	{
		jobj.Call("CancelClientConnect",new object[]{true});
		jobj.Call("CancelServerAccept",new object[]{true});
		BlueToothState = tBlueToothState.BT_None;
	}

	/// <summary>
	/// The state decides what gets cancelled. In Open or Ready the whole dialog closes. In BT_None
	/// nothing happens. In the connect states BlueToothState is left unchanged here.
	/// </summary>
	public void CancelConnect()
	{
		switch(BlueToothState)
		{
		case tBlueToothState.BT_ClinetConnect:
			jobj.Call("CancelClientConnect",new object[]{false});
			break;
		case tBlueToothState.BT_ServerConnect:
			jobj.Call("CancelServerAccept",new object[]{false});
			break;
		case tBlueToothState.BT_ServerConnected:
			jobj.Call("CancelServerAccept",new object[]{false});
			jobj.Call("CancelConnected",new object[]{false});
			break;
		case tBlueToothState.BT_ClinetConnected:
			jobj.Call("CancelClientConnect",new object[]{false});
			jobj.Call("CancelConnected",new object[]{false});
			break;
		case tBlueToothState.BT_Ready:
			CloseBluetooth();
			break;
		case tBlueToothState.BT_Open:
			CloseBluetooth();
			break;
		}
	}

	void checkBluetooth()
	{
		deviceArray.Clear();
		jobj.Call("checkBluetooth");  
		str_BlueTooth = cSelectServer;
	}

	void ServerAccept()
	{
		deviceArray.Clear();
		jobj.Call("ServerAccept");
	}
	
	void ClientConnect(int index)
	{
		deviceArray.Clear();
		jobj.Call("ClientConnect",new object[]{index});
	}

	/// <summary>
	/// No part may contain '@' or '#', because the receiver splits on them. The method returns only
	/// this message, not the whole buffer.
	/// </summary>
	public string Sendmessage(string gameobjname,string method,string data)
	{
		string message;
		message = gameobjname + "@" + method + "@" + data;
		MsgBuffer=MsgBuffer+"#"+message;
		Msgcount++;
		// At ten queued messages the buffer is sent at once instead of waiting for Update.
		if(Msgcount>=10)
		{
			HandleSendmessage();
		}

		return message;
	}
	void HandleSendmessage()
	{
		byte[] byteMessage = new byte[1024];
		byteMessage = System.Text.Encoding.UTF8.GetBytes(MsgBuffer);
		jobj.Call("Sendmessage", new object[]{byteMessage});
		MsgBuffer=string.Empty;
		Msgcount=0;
	}
	
	
	void HandleReceiveMessage(string message)
	{
		string methodName=null ;
		string gameobjectName=null ;
		string parameter=null;
		
		// A message that does not split into exactly three parts is dropped.
		string[] getdata = message.Split(new char[] { '@' });
		
		if (getdata.Length == 3)
		{
			gameobjectName = getdata[0];
			methodName = getdata[1];
			parameter = getdata[2];
		}		
		else
		{
			return;
		}
		GameObject myobj;
		if(CatchTable.ContainsKey(gameobjectName))
		{
			myobj = (GameObject)CatchTable[gameobjectName];
		}
		else
		{
			myobj = GameObject.Find(gameobjectName);

			if(myobj != null)
			{			
				// The cache holds at most 21 entries and is emptied whole before the next add.
				if(CatchTable.Count>20)
				{
					CatchTable.Clear();
				}
				CatchTable.Add(gameobjectName,myobj);
			}
		}
		
		// A destroyed cached object compares equal to null under Unity's rules, so it is searched
		// for again by name.
		if(myobj==null)
		{
			myobj = GameObject.Find(gameobjectName);
		}
		if(myobj!=null)
		{             
			// SendMessage passes the parameter as a string, so receiving methods take one string.
			myobj.SendMessage(methodName, parameter);
		}
	}
	
	void ReceiveMessage(string message)
	{
		string[] getdata = message.Split(new char[] { '#' });
		// Starts at 1 because every message begins with '#', which leaves an empty first piece.
		for(int i=1;i<getdata.Length;i++)
		{
	    	HandleReceiveMessage(getdata[i]);
		}
	}

}
