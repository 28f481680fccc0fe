// Stand-in for the Android activity's Bluetooth side (a radio these machines lack), in the global
// namespace. A loopback TCP socket takes the radio's place; its port comes from the setting
// BLUETOOTH_PORT (default 7460). What the activity reports is posted to the object BlueToothUnit,
// as the Java side's UnitySendMessage would, and arrives on the main thread in the next frame.
// A block sent with Sendmessage travels with a 4-byte length in front and arrives whole.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public class BluetoothActivity
{
	private static BluetoothActivity current;
	private List<string> devices = new List<string>();
	private TcpListener listener;
	private Socket connecting;
	private Socket link;
	private object sync = new object();

	public static BluetoothActivity Current
	{
		get
		{
			if (current == null)
			{
				current = new BluetoothActivity();
			}
			return current;
		}
	}

	internal static void Reset()
	{
		if (current != null)
		{
			current.CancelServerAccept(true);
			current.CancelClientConnect(true);
			current.CancelConnected(true);
		}
		current = null;
	}

	public static int Port()
	{
		int port;
		if (int.TryParse(Environment.GetEnvironmentVariable("BLUETOOTH_PORT"), out port))
		{
			return port;
		}
		return 7460;
	}

	static void Post(string message)
	{
		Host.Post("BlueToothUnit", "ReceiveJavaMessage", message);
	}

	public void checkBluetooth()
	{
		string device = "127.0.0.1:" + Port();
		devices.Clear();
		devices.Add(device);
		Host.Post("BlueToothUnit", "addBTDevice", device);
	}

	public void ServerAccept()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, Port());
		try
		{
			l.Start();
		}
		catch (SocketException e)
		{
			Debug.Log("ServerAccept: " + e.Message);
			Post("ServerAcceptCancel");
			return;
		}
		lock (sync)
		{
			listener = l;
		}
		Post("ServerAcceptSuccess");
		Thread t = new Thread(Accept);
		t.IsBackground = true;
		t.Start(l);
	}

	void Accept(object state)
	{
		TcpListener l = (TcpListener)state;
		Socket s;
		try
		{
			s = l.AcceptSocket();
		}
		catch (Exception)
		{
			return;
		}
		lock (sync)
		{
			l.Stop();
			if (listener == l)
			{
				listener = null;
			}
			link = s;
		}
		Post("ServerConnected");
		Read(s);
	}

	public void ClientConnect(int index)
	{
		Post("ClientConnectSuccess");
		Thread t = new Thread(Connect);
		t.IsBackground = true;
		t.Start(devices[index]);
	}

	void Connect(object state)
	{
		string[] address = ((string)state).Split(':');
		Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		lock (sync)
		{
			connecting = s;
		}
		try
		{
			s.Connect(IPAddress.Parse(address[0]), int.Parse(address[1]));
		}
		catch (Exception)
		{
			lock (sync)
			{
				if (connecting != s)
				{
					return;
				}
				connecting = null;
			}
			Post("ClientConnectCancel");
			return;
		}
		lock (sync)
		{
			if (connecting != s)
			{
				s.Close();
				return;
			}
			connecting = null;
			link = s;
		}
		Post("ClientConnected");
		Read(s);
	}

	void Read(Socket s)
	{
		byte[] head = new byte[4];
		while (ReadFully(s, head))
		{
			byte[] block = new byte[BitConverter.ToInt32(head, 0)];
			if (!ReadFully(s, block))
			{
				break;
			}
			Host.Post("BlueToothUnit", "ReceiveMessage", Encoding.UTF8.GetString(block));
		}
		bool dropped;
		lock (sync)
		{
			dropped = link == s;
			if (dropped)
			{
				link = null;
			}
		}
		s.Close();
		if (dropped)
		{
			Post("CancelConnected");
		}
	}

	public static bool ReadFully(Socket s, byte[] buffer)
	{
		int got = 0;
		try
		{
			while (got < buffer.Length)
			{
				int n = s.Receive(buffer, got, buffer.Length - got, SocketFlags.None);
				if (n <= 0)
				{
					return false;
				}
				got += n;
			}
		}
		catch (Exception)
		{
			return false;
		}
		return true;
	}

	public void Sendmessage(byte[] data)
	{
		Socket s;
		lock (sync)
		{
			s = link;
		}
		if (s == null)
		{
			return;
		}
		byte[] frame = new byte[data.Length + 4];
		Array.Copy(BitConverter.GetBytes(data.Length), frame, 4);
		Array.Copy(data, 0, frame, 4, data.Length);
		try
		{
			s.Send(frame);
		}
		catch (Exception e)
		{
			Debug.Log("Sendmessage: " + e.Message);
		}
	}

	public void CancelServerAccept(bool quiet)
	{
		TcpListener l;
		lock (sync)
		{
			l = listener;
			listener = null;
		}
		if (l != null)
		{
			l.Stop();
		}
		if (!quiet)
		{
			Post("ServerAcceptCancel");
		}
	}

	public void CancelClientConnect(bool quiet)
	{
		Socket s;
		lock (sync)
		{
			s = connecting;
			connecting = null;
		}
		if (s != null)
		{
			s.Close();
		}
		if (!quiet)
		{
			Post("ClientConnectCancel");
		}
	}

	public void CancelConnected(bool quiet)
	{
		Socket s;
		lock (sync)
		{
			s = link;
			link = null;
		}
		if (s != null)
		{
			try
			{
				s.Shutdown(SocketShutdown.Both);
			}
			catch (Exception)
			{
			}
			s.Close();
		}
		if (!quiet)
		{
			Post("CancelConnected");
		}
	}
}
