/*
 * Wraps BlueToothUnit for the game's network calls. Start must run before any other method,
 * because it finds the BlueToothUnit object and every call goes through BT. deSorC treats a
 * positive ID as the server side and zero or a negative ID as the client side.
 */
using UnityEngine;

public class GameKit
{
	public int otherID;
	public int myID;
	public bool isDeside;
	public bool isClient;
	public  BlueToothUnit BT;
	
	public GameKit()
	{
	}
	
	public void Start()
	{
        GameObject BTgameobj = GameObject.Find("BlueToothUnit");
		BT = BTgameobj.GetComponent<BlueToothUnit>();
	}
	
	public void OnDisable()
	{	
	}

	public void onPeerConnected(string peerId)
	{
	}
	public bool isConnected()
	{
		if(BT.BlueToothState ==  tBlueToothState.BT_ClinetConnected || 
		BT.BlueToothState ==  tBlueToothState.BT_ServerConnected )
		{
			return true;
		}
		return false;
	}
	
	public void StartConnect()
	{	
		BT.OpenBluetooth();
	}
	
	public void DisConnect()
	{
		BT.CancelConnect();
	}
	public void deSorC(string reID)
	{
		myID = int.Parse(reID);
		if(myID>0)
		{
			isClient = false;
		}
		else
		{
			isClient = true;
		}
		isDeside = true;
	}
    public string sendData(string gameObject, string method, string param, bool reliably)
	{
        return BT.Sendmessage(gameObject, method, param);
	}
	
}
