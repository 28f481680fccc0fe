/*
 * Registers a handler on GG.webSocket for each incoming message type, keyed by a major and a minor
 * number, and builds outgoing messages. Handlers read fields from the socket's current message.
 * Senders append fields to the socket and then call SendMsg with the major and minor type. The
 * constructor needs GG.webSocket already built, which GG.Intit provides. Several handlers only
 * move the menu state: 1/8 to M004, 1/200 to M005 and 111/20 to M008.
 */
using UnityEngine;
using System;

public class TNetMsgs
{
	public TNetMsgs()
	{
        // The hex values 0x6f, 0x10, 0x13 and 0x16 are 111, 16, 19 and 22, which match the handler
        // names.
        GG.webSocket.AddEvent(0, 0, new TNetMessageProc(this.RMsg_00_00));
        GG.webSocket.AddEvent(0, 1, new TNetMessageProc(this.RMsg_00_01));
        GG.webSocket.AddEvent(1, 0, new TNetMessageProc(this.RMsg_01_00));
        GG.webSocket.AddEvent(1, 7, new TNetMessageProc(this.RMsg_01_07));
        GG.webSocket.AddEvent(1, 8, new TNetMessageProc(this.RMsg_01_08));
        GG.webSocket.AddEvent(1, 10, new TNetMessageProc(this.RMsg_001_010));
        GG.webSocket.AddEvent(1, 200, new TNetMessageProc(this.RMsg_001_200));
        GG.webSocket.AddEvent(0x6f, 0, new TNetMessageProc(this.RMsg_111_000));
        GG.webSocket.AddEvent(0x6f, 1, new TNetMessageProc(this.RMsg_111_001));
        GG.webSocket.AddEvent(0x6f, 2, new TNetMessageProc(this.RMsg_111_002));
        GG.webSocket.AddEvent(0x6f, 3, new TNetMessageProc(this.RMsg_111_003));
        GG.webSocket.AddEvent(0x6f, 4, new TNetMessageProc(this.RMsg_111_004));
        GG.webSocket.AddEvent(0x6f, 13, new TNetMessageProc(this.RMsg_111_013));
        GG.webSocket.AddEvent(0x6f, 14, new TNetMessageProc(this.RMsg_111_014));
        GG.webSocket.AddEvent(0x6f, 15, new TNetMessageProc(this.RMsg_111_015));
        GG.webSocket.AddEvent(0x6f, 0x10, new TNetMessageProc(this.RMsg_111_016));
        GG.webSocket.AddEvent(0x6f, 0x13, new TNetMessageProc(this.RMsg_111_019));
        GG.webSocket.AddEvent(0x6f, 20, new TNetMessageProc(this.RMsg_111_020));
        GG.webSocket.AddEvent(0x6f, 0x16, new TNetMessageProc(this.RMsg_111_022));
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}

    private void RMsg_00_00()
    {
    }

    private void RMsg_00_01()
    {
    }

    private void RMsg_01_00()
    {
    }

    private void RMsg_001_010()
    {
        byte t1 = GG.webSocket.GetStrToByte();
        UnityEngine.Debug.Log("RMsg_001_010|" + t1.ToString());
    }

    private void RMsg_01_07()
    {
        // Message 1/7 is answered with message 1/2.
        this.SMsg_01_02();
    }

    private void RMsg_01_08()
    {
        GG.ChangeMenu(GameMenuState.M004);
    }

    private void RMsg_111_000()
    {
    }

    private void RMsg_111_004()
    {
    }

    private void RMsg_111_001()
    {
    }

    private void RMsg_111_002()
    {
    }

    private void RMsg_111_003()
    {
    }

    private void RMsg_111_013()
    {
    }

    private void RMsg_111_014()
    {
    }
    private void RMsg_111_015()
    {
    }

    private void RMsg_111_016()
    {
        byte t1 = GG.webSocket.GetStrToByte();
        for (int index = 0; index <= t1; index++)
        {
        }
    }

    private void RMsg_111_019()
    {
        UnityEngine.Debug.Log("RMsg_111_019");
    }

    private void RMsg_111_020()
    {
        UnityEngine.Debug.Log("RMsg_111_020");
        GG.ChangeMenu(GameMenuState.M008);
    }

    private void RMsg_111_022()
    {
    }

    private void RMsg_001_200()
    {
        GG.ChangeMenu(GameMenuState.M005);
    }

    public void SMsg_01_01()
    {
        UnityEngine.Debug.Log("SMsg_01_01");
        // Sent when the socket reports code 10000. After GetDWordString(99u), the name and
        // password each follow a one-byte length written with Char.
        GG.webSocket.GetDWordString(99u);
        // The byte cast keeps only the low 8 bits of a length, so a 256-character name would be
        // sent with length 0.
        byte t1 = (byte)GG.playerInfo.ACName.Length;
        byte t2 = (byte)GG.playerInfo.ACPass.Length;
        GG.webSocket.Char(t1);
        GG.webSocket.GetString(GG.playerInfo.ACName);
        GG.webSocket.Char(t2);
        GG.webSocket.GetString(GG.playerInfo.ACPass);
        GG.webSocket.SendMsg(1, 1);
    }

    public void SMsg_01_02()
    {
        string t1 = "AAAAAA";
        byte t2 = (byte)t1.Length;
        GG.webSocket.Char(t2);
        GG.webSocket.GetString(t1);
        GG.webSocket.SendMsg(1, 2);
    }

    public void SMsg_01_03(string aName)
    {
        // The name is written twice, each copy after its length, followed by fourteen fixed
        // one-byte values. Everything is sent as 1/3.
        byte t1 = (byte)aName.Length;
        GG.webSocket.Char(t1);
        GG.webSocket.GetString(aName);
        GG.webSocket.Char(t1);
        GG.webSocket.GetString(aName);
        GG.webSocket.Char(1);
        GG.webSocket.Char(1);
        GG.webSocket.Char(3);
        GG.webSocket.Char(3);
        GG.webSocket.Char(3);
        GG.webSocket.Char(3);
        GG.webSocket.Char(3);
        GG.webSocket.Char(1);
        GG.webSocket.Char(1);
        GG.webSocket.Char(1);
        GG.webSocket.Char(1);
        GG.webSocket.Char(1);
        GG.webSocket.Char(1);
        GG.webSocket.Char(1);
        GG.webSocket.SendMsg(1, 3);
    }

    public void SMsg_111_000(int aTownID)
    {
        // The town ID is written as an int and sent as 111/0.
        GG.webSocket.GetIntString(aTownID);
        GG.webSocket.SendMsg(0x6f, 0);
    }

    /// <summary>
    /// 111/17 and 111/18 carry no fields, only the type pair.
    /// </summary>
    public void SMsg_111_017()
    {
        GG.webSocket.SendMsg(0x6f, 0x11);
    }

    public void SMsg_111_018()
    {
        GG.webSocket.SendMsg(0x6f, 0x12);
    }
}
