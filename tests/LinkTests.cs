/*
 * Tests the two-player link over loopback TCP, with the test playing the other device. Peer reads
 * frames on a background thread into a locked list that the test polls with Find between game
 * frames, and Send writes frames in the same shape. Each test points the game at a free port
 * through BLUETOOTH_PORT and asserts on link state, messages seen and the level loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The other device of a two-player link, played by the test over loopback.</summary>
class Peer
{
	Socket socket;
	List<string> messages = new List<string>();

	public Peer(Socket socket)
	{
		this.socket = socket;
		Thread t = new Thread(Read);
		t.IsBackground = true;
		t.Start();
	}

	public bool Closed;

	void Read()
	{
		// A frame is a 4-byte length in BitConverter's byte order, then that many UTF-8 bytes
		// split on '#'; part 0, before the first '#', is dropped. A failed read ends the loop and
		// sets Closed.
		byte[] head = new byte[4];
		while (BluetoothActivity.ReadFully(socket, head))
		{
			byte[] block = new byte[BitConverter.ToInt32(head, 0)];
			if (!BluetoothActivity.ReadFully(socket, block))
			{
				break;
			}
			string[] parts = Encoding.UTF8.GetString(block).Split('#');
			lock (messages)
			{
				for (int i = 1; i < parts.Length; i++)
				{
					messages.Add(parts[i]);
				}
			}
		}
		Closed = true;
	}

	public void Send(string block)
	{
		byte[] data = Encoding.UTF8.GetBytes(block);
		byte[] frame = new byte[data.Length + 4];
		Array.Copy(BitConverter.GetBytes(data.Length), frame, 4);
		Array.Copy(data, 0, frame, 4, data.Length);
		socket.Send(frame);
	}

	public string Find(string start)
	{
		lock (messages)
		{
			foreach (string m in messages)
			{
				if (m.StartsWith(start))
				{
					return m;
				}
			}
		}
		return null;
	}

	public void Close()
	{
		socket.Close();
	}
}

public class LinkTests
{
	static int FreePort()
	{
		// Port 0 lets the system pick a free port, which is read and released so the game can
		// listen on it.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static void Step()
	{
		Host.Frame();
		// The sleep gives the socket threads time to move data between frames.
		Thread.Sleep(5);
	}

	[Fact]
	public void J14_PaidMenuOffersBothModesAndTheRadarDialog()
	{
		Game.Start();
		GG.isPAY = true;
		Game.Click("S01_B01");
		Assert.True(Menu_UI.isTwo);
		Assert.Equal(Vector3.zero, GameObject.Find("Shell").transform.position);
		Game.Click("S01_B01_s");
		Assert.False(GG.isTimeMode);
		Assert.Equal("tan ke", Application.loadedLevelName);

		Game.Start();
		GG.isPAY = true;
		Game.Click("S01_B01");
		Game.Click("S01_B01_t");
		Assert.True(GG.isTimeMode);
		Assert.Equal("tan ke", Application.loadedLevelName);

		Game.Start();
		GG.isPAY = true;
		Game.Click("S01_B02");
		Assert.Equal(tBlueToothState.BT_Open, GG.GK.BT.BlueToothState);
		Assert.True(Game.Drawn("BT_OpenBT"));
	}

	[Fact]
	public void J15_HostAndPeerLinkPlayTogetherAndDropTheLinkOnQuit()
	{
		int port = FreePort();
		Environment.SetEnvironmentVariable("BLUETOOTH_PORT", port.ToString());
		Game.Start();
		// A device whose numbers are written with a decimal comma.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		GG.isPAY = true;
		Game.Click("S01_B02");
		Game.Click("BT_OpenBT", 0.2f);
		Host.Frame();
		Assert.True(Game.Drawn("BT_Device 127.0.0.1:" + port));
		Game.Click("BT_Opengame", 0.2f);
		for (int i = 0; i < 400 && GG.GK.BT.BlueToothState != tBlueToothState.BT_ServerConnect; i++)
		{
			Step();
		}
		Assert.Equal(tBlueToothState.BT_ServerConnect, GG.GK.BT.BlueToothState);

		Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		socket.Connect(IPAddress.Loopback, port);
		Peer peer = new Peer(socket);
		// The reply with 1 starts the round with this game as host and untimed.
		for (int i = 0; i < 400 && peer.Find("Menu@getMyID@0") == null; i++)
		{
			Step();
		}
		Assert.NotNull(peer.Find("Menu@getMyID@0"));
		Assert.True(GG.GK.isConnected());
		peer.Send("#Menu@getMyID@1");
		for (int i = 0; i < 400 && Application.loadedLevelName != "tan ke"; i++)
		{
			Step();
		}
		Assert.Equal("tan ke", Application.loadedLevelName);
		Assert.False(GG.GK.isClient);
		Assert.False(GG.isTimeMode);
		Assert.NotNull(GameObject.Find("tankOther"));

		for (int i = 0; i < 400 && (peer.Find("eb02@netBorn@") == null || peer.Find("tank0@netMove@") == null); i++)
		{
			Step();
		}
		Assert.Equal(6, peer.Find("tank0@netMove@").Split('@')[2].Split(',').Length);
		Assert.Equal(6, peer.Find("eb02@netBorn@").Split('@')[2].Split(',').Length);
		for (int i = 0; i < 400 && peer.Find("Drop@netDrop@") == null; i++)
		{
			// Drops repeat until a netDrop message arrives, whose second value must be the x of
			// 1.5.
			Game.Get<dropManager>("Drop").DropItme(new Vector3(1.5f, 0, 2));
			Step();
		}
		Assert.Equal("1.5", peer.Find("Drop@netDrop@").Split('@')[2].Split(',')[1]);
		// The remote tank must reach (20, 0.1, 20) and face +x from this message.
		peer.Send("#tankOther@netMove@1,0,20,0.1,20");
		Transform other = GameObject.Find("tankOther").transform;
		for (int i = 0; i < 400 && Vector3.Distance(other.position, new Vector3(20, 0.1f, 20)) >= 0.2f; i++)
		{
			Step();
		}
		Assert.True(Vector3.Distance(other.position, new Vector3(20, 0.1f, 20)) < 0.2f);
		Assert.InRange(other.forward.x, 0.99f, 1.01f);

		for (int i = 0; i < 400 && GG.GMState != GameMenuState.M004; i++)
		{
			Step();
		}
		Assert.Equal(GameMenuState.M004, GG.GMState);
		Host.Frame();
		Game.Click("S02_B00");
		for (int i = 0; i < 400 && peer.Find("Menu@netPause@") == null; i++)
		{
			Step();
		}
		Assert.NotNull(peer.Find("Menu@netPause@"));
		// Quitting from pause sends netQuit, closes the link, which ends the peer's reader, and
		// returns to menuCreate.
		Game.Click("S02_B05");
		for (int i = 0; i < 400 && !peer.Closed; i++)
		{
			Step();
		}
		Assert.True(peer.Closed);
		Host.Frame();
		Assert.NotNull(peer.Find("Menu@netQuit@"));
		Assert.False(GG.GK.isConnected());
		Assert.Equal("menuCreate", Application.loadedLevelName);
		peer.Close();
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	[Fact]
	public void DialogCancelsInEveryStateAndAFailedJoinReturnsToTheList()
	{
		int port = FreePort();
		Environment.SetEnvironmentVariable("BLUETOOTH_PORT", port.ToString());
		Game.Start();
		GG.isPAY = true;
		BlueToothUnit bt = GG.GK.BT;
		Game.Click("S01_B02");
		// Cancel goes back to BT_None from open and ready, and to BT_Open from waiting as host.
		Game.Click("BT_Cancel_s", 0.8f);
		Assert.Equal(tBlueToothState.BT_None, bt.BlueToothState);

		Game.Click("S01_B02");
		Game.Click("BT_OpenBT", 0.2f);
		Assert.Equal(tBlueToothState.BT_Ready, bt.BlueToothState);
		Game.Click("BT_Cancel_s", 0.8f);
		Assert.Equal(tBlueToothState.BT_None, bt.BlueToothState);

		Game.Click("S01_B02");
		Game.Click("BT_OpenBT", 0.2f);
		Game.Click("BT_Opengame", 0.2f);
		Assert.Equal(tBlueToothState.BT_ServerConnect, bt.BlueToothState);
		Game.Click("BT_Cancel_b", 0.05f);
		Assert.Equal(tBlueToothState.BT_Open, bt.BlueToothState);

		Game.Click("BT_OpenBT", 0.2f);
		Host.Frame();
		// Joining this device after the host wait was cancelled is expected to fail, returning to
		// BT_Open unconnected.
		Game.Click("BT_Device 127.0.0.1:" + port);
		for (int i = 0; i < 400 && bt.BlueToothState != tBlueToothState.BT_Open; i++)
		{
			Step();
		}
		Assert.Equal(tBlueToothState.BT_Open, bt.BlueToothState);
		Assert.False(GG.GK.isConnected());
	}
}
