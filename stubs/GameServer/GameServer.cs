// Stand-in for the game's server that TWebSocket talks to (a game server is not rebuilt here).
// It listens on 127.0.0.1, reads the client's frames (three head bytes, 16-bit total length,
// Kind1, Kind2, payload) and writes frames as TWebSocket.ReceiveMsg reads them (two head bytes,
// 16-bit total length counting those four bytes, Kind1, Kind2, payload). It answers the login
// (1,1) with (1,7) and (1,2) with (1,8), and logs what it gets. Nothing more.
//
//   dotnet run --project stubs/GameServer -- PORT        (default 5052)
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer
{
	private TcpListener listener;

	public GameServer(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
	}

	public int Port
	{
		get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
	}

	public void Start()
	{
		listener.Start();
		Thread t = new Thread(AcceptLoop);
		t.IsBackground = true;
		t.Start();
	}

	public void Stop()
	{
		listener.Stop();
	}

	void AcceptLoop()
	{
		while (true)
		{
			Socket client;
			try
			{
				client = listener.AcceptSocket();
			}
			catch (Exception)
			{
				return;
			}
			Log("client connected");
			Thread t = new Thread(Serve);
			t.IsBackground = true;
			t.Start(client);
		}
	}

	static void Log(string text)
	{
		Console.WriteLine("[server] " + text);
	}

	static bool ReadFully(Socket s, byte[] buffer)
	{
		int got = 0;
		while (got < buffer.Length)
		{
			int n = s.Receive(buffer, got, buffer.Length - got, SocketFlags.None);
			if (n <= 0)
			{
				return false;
			}
			got += n;
		}
		return true;
	}

	static string ReadString(byte[] payload, ref int index)
	{
		int length = payload[index];
		string text = Encoding.UTF8.GetString(payload, index + 1, length);
		index += 1 + length;
		return text;
	}

	static void Send(Socket s, byte kind1, byte kind2)
	{
		byte[] frame = new byte[] { 0x5B, 0xC1, 6, 0, kind1, kind2 };
		s.Send(frame);
		Log("sent (" + kind1 + "," + kind2 + ")");
	}

	void Serve(object state)
	{
		Socket s = (Socket)state;
		byte[] head = new byte[7];
		try
		{
			while (ReadFully(s, head))
			{
				int length = BitConverter.ToUInt16(head, 3);
				byte[] payload = new byte[Math.Max(0, length - 7)];
				if (!ReadFully(s, payload))
				{
					break;
				}
				byte kind1 = head[5];
				byte kind2 = head[6];
				Log("got (" + kind1 + "," + kind2 + ") " + payload.Length + " bytes");
				int index = 0;
				if (kind1 == 1 && kind2 == 1)
				{
					uint version = BitConverter.ToUInt32(payload, 0);
					index = 4;
					string name = ReadString(payload, ref index);
					string password = ReadString(payload, ref index);
					Log("login version " + version + " name " + name + " password " + password.Length + " characters");
					Send(s, 1, 7);
				}
				else if (kind1 == 1 && kind2 == 2)
				{
					Log("name " + ReadString(payload, ref index));
					Send(s, 1, 8);
				}
			}
		}
		catch (Exception e)
		{
			Log("connection error: " + e.Message);
		}
		Log("client gone");
		s.Close();
	}

	public static void Main(string[] args)
	{
		int port = 5052;
		if (args.Length > 0)
		{
			port = int.Parse(args[0]);
		}
		GameServer server = new GameServer(port);
		server.Start();
		Log("listening on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
