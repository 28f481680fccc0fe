/*
 * Tests GG's socket link against a loopback peer: either a GameServer for login, or a raw
 * TcpListener socket that writes hand-built frames and reads the frames the client sends. Connect
 * points GG at the peer's port and opens the socket. Pump then calls GG.MYFixedUpdate so received
 * bytes are processed, and each test asserts GG.GMState afterwards. Incoming frames here carry
 * their total length as a little-endian UInt16 at offset 2, followed by two bytes that set the
 * state.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using Xunit;

// Fields stand at their natural alignment: this runtime faults on reading a packed, misaligned
// field through reflection on some processors.
[StructLayout(LayoutKind.Sequential, Size = 3, Pack = 1)]
public struct LinkPart
{
	public UInt16 weight;
	public byte count;
}

/// <summary>
/// Field offsets: dword 0, word 4, kind 6, ready 7, name 8–15, bytes 16–18, words 19–22, part
/// 23–25, number 26–29 and small 30, 31 bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 31, Pack = 1)]
public struct LinkPacket
{
	public UInt32 dword;
	public UInt16 word;
	public byte kind;
	public bool ready;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
	public string name;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public byte[] bytes;
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public UInt16[] words;
	public LinkPart part;
	public Int32 number;
	public sbyte small;
}

public class ServerLinkTests
{
	/// <summary>Reads what arrived until the menu state is the one wanted, for half a second at most.</summary>
	static void Pump(GameMenuState wanted)
	{
		// A missing state does not fail here; tests that expect no change pump for the full wait
		// and then assert the state is unchanged.
		for (int i = 0; i < 50 && GG.GMState != wanted; i++)
		{
			GG.MYFixedUpdate();
			Thread.Sleep(10);
		}
	}

	static byte[] Receive(Socket peer, int length)
	{
		byte[] data = new byte[length];
		int got = 0;
		// Socket.Receive may return fewer bytes than asked, so this keeps reading until the buffer
		// is full.
		while (got < length)
		{
			got += peer.Receive(data, got, length - got, SocketFlags.None);
		}
		return data;
	}

	static void Connect(int port)
	{
		GG.IsInit = false;
		GG.ServerIP = "127.0.0.1";
		GG.ServerPort = port;
		GG.Intit();
		GG.OpenSocket();
	}

	[Fact]
	public void J16_LoginThroughTheStandInServerReachesPlay()
	{
		// Port 0 lets the OS choose a free port, which the test reads back.
		GameServer server = new GameServer(0);
		server.Start();
		GG.GMState = GameMenuState.M001;
		Connect(server.Port);
		Pump(GameMenuState.M004);
		Assert.Equal(GameMenuState.M004, GG.GMState);
		GG.CloseSocket();
		Assert.Equal(GameMenuState.M001, GG.GMState);
		server.Stop();

		// Connecting with no server listening puts the state back to M001.
		GG.GMState = GameMenuState.M004;
		Connect(server.Port);
		Assert.Equal(GameMenuState.M001, GG.GMState);
	}

	[Fact]
	public void FramesWaitWhenPartialDropOnBadSizeAndSkipByDeclaredSize()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		GG.GMState = GameMenuState.M001;
		Connect(((IPEndPoint)listener.LocalEndpoint).Port);
		Socket peer = listener.AcceptSocket();
		listener.Stop();

		// Five of the six declared bytes leave the frame waiting; the sixth byte completes
		// (1,200), which brings M005.
		peer.Send(new byte[] { 0, 0, 6, 0, 1 });
		Pump(GameMenuState.M005);
		Assert.Equal(GameMenuState.M001, GG.GMState);
		peer.Send(new byte[] { 200 });
		Pump(GameMenuState.M005);
		Assert.Equal(GameMenuState.M005, GG.GMState);

		// After a frame that declares length 5, the whole read is dropped, including the
		// well-formed (1,8) frame, so the state stays M005.
		peer.Send(new byte[] { 0, 0, 5, 0, 1, 0, 0, 6, 0, 1, 8 });
		Pump(GameMenuState.M004);
		Assert.Equal(GameMenuState.M005, GG.GMState);

		// The first frame declares 9 bytes, so the three 7s are skipped and (111,20) is read from
		// offset 9, which brings M008.
		peer.Send(new byte[] { 0, 0, 9, 0, 1, 10, 7, 7, 7, 0, 0, 6, 0, 111, 20 });
		Pump(GameMenuState.M008);
		Assert.Equal(GameMenuState.M008, GG.GMState);

		// 5 MB of 60000-byte frames, in pieces that each end inside a frame, then (1,200).
		byte[] stream = new byte[84 * 60000 + 6];
		for (int i = 0; i < 84; i++)
		{
			// 0x60, 0xEA little-endian is 0xEA60 = 60000, each frame's declared length.
			stream[i * 60000 + 2] = 0x60;
			stream[i * 60000 + 3] = 0xEA;
			stream[i * 60000 + 4] = 1;
			stream[i * 60000 + 5] = 99;
		}
		Array.Copy(new byte[] { 0, 0, 6, 0, 1, 200 }, 0, stream, 84 * 60000, 6);
		// 45001 does not divide 60000, so each piece ends partway into a frame, and a read runs
		// between pieces.
		for (int sent = 0; sent < stream.Length; sent += 45001)
		{
			peer.Send(stream, sent, Math.Min(45001, stream.Length - sent), SocketFlags.None);
			Thread.Sleep(2);
			GG.MYFixedUpdate();
		}
		Pump(GameMenuState.M005);
		Assert.Equal(GameMenuState.M005, GG.GMState);
		peer.Close();
	}

	[Fact]
	public void StructsEncodeAndDecodeByTheirFields()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Connect(((IPEndPoint)listener.LocalEndpoint).Port);
		Socket peer = listener.AcceptSocket();
		listener.Stop();
		// A stalled Receive throws after two seconds instead of hanging the test.
		peer.ReceiveTimeout = 2000;

		LinkPacket sent = new LinkPacket();
		sent.kind = 9;
		sent.ready = true;
		sent.word = 513;
		sent.dword = 70000;
		sent.name = "tank";
		sent.bytes = new byte[] { 1, 2, 3 };
		sent.words = new UInt16[] { 400, 500 };
		sent.part.count = 4;
		sent.part.weight = 600;
		sent.number = -70000;
		sent.small = -5;
		GG.webSocket.GetTypeString(sent);
		GG.webSocket.SendMsg(3, 4);
		// The first frame the peer reads is the one the client sent on connecting; its UInt16 at
		// offset 3 is the total length, including the 7-byte header, and the rest of it is
		// skipped.
		byte[] login = Receive(peer, 7);
		Receive(peer, BitConverter.ToUInt16(login, 3) - 7);
		byte[] frame = Receive(peer, 7 + 31);
		// 38 is 7 header bytes plus 31 payload bytes, and frame[13] is header 7 plus kind's offset
		// 6.
		Assert.Equal(38, BitConverter.ToUInt16(frame, 3));
		Assert.Equal(9, frame[13]);

		byte[] payload = new byte[31];
		Array.Copy(frame, 7, payload, 0, 31);
		GG.webSocket.Read(payload);
		LinkPacket empty = new LinkPacket();
		empty.bytes = new byte[3];
		empty.words = new UInt16[2];
		// Boxed so GetStrToTypeData can write the decoded struct back through ref object; the
		// arrays are made at their SizeConst lengths first.
		object box = empty;
		Assert.True(GG.webSocket.GetStrToTypeData(ref box));
		LinkPacket back = (LinkPacket)box;
		Assert.Equal(9, back.kind);
		Assert.True(back.ready);
		// 513 is 0x0201 with two different bytes, so byte order is checked; 70000 needs more than
		// 16 bits, and -70000 and -5 check signs.
		Assert.Equal(513, back.word);
		Assert.Equal(70000u, back.dword);
		Assert.Equal("tank", back.name);
		Assert.Equal(new byte[] { 1, 2, 3 }, back.bytes);
		Assert.Equal(new UInt16[] { 400, 500 }, back.words);
		Assert.Equal(4, back.part.count);
		Assert.Equal(600, back.part.weight);
		Assert.Equal(-70000, back.number);
		Assert.Equal(-5, back.small);
		peer.Close();
	}
}
