/*
 * Wraps a TCP socket that exchanges framed binary messages. Connect opens the socket on the
 * caller's thread and runs one ReceiveMsg pass; each pass appends whatever bytes are ready to
 * FRecBuf, cuts out complete frames and calls the handler registered with AddEvent for the frame's
 * two kind bytes. Handlers read their payload through the GetStrTo* readers, which advance the
 * shared cursor FRecBufIndex; GetStrToTypeData fills a whole object by walking its public fields
 * with reflection. Sending runs the other way: Char, the Get*String writers and GetTypeString
 * stage bytes in FSendBuf, and SendMsg wraps them in a 7-byte header, sends, and empties the
 * stage.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;

using System.Net.Sockets;
#region mysocket
public class TWebSocket
{
    #region 常數宣告
    /// <summary>
    /// Capacity of FSendBuf. Writers refuse any value that would pass it, so one message carries at
    /// most 1024 payload bytes plus the 7-byte header.
    /// </summary>
    private const Int32 FMaxSendBuf = 1024;
    /// <summary>
    /// 4 MiB. It sizes the socket's receive buffer and all three receive arrays, and every reader
    /// checks its cursor against this capacity rather than against FRecBufSize.
    /// </summary>
    private const Int32 FMaxRecBuf = 1024 * 1024 * 4;

    private Socket FSocket;

    private System.Net.IPEndPoint FIPEndPoint;

    private String FConnectIP;
    private Int32 FServerPort;
    
    //發送緩衝區
    private Int32 FSendBufIndex;
    /// <summary>
    /// Staging area for the next SendMsg payload; FSendBufIndex is both the write position and the
    /// payload length.
    /// </summary>
    private byte[] FSendBuf = new byte[FMaxSendBuf];//byte陣列 
    /// <summary>
    /// SendMsg replaces this with BitConverter's four bytes of the frame length and copies only the
    /// first two into the header.
    /// </summary>
    private byte[] FLenBuf = new byte[2];

    //Memory
    private MemoryStream FMemStream = new MemoryStream(FMaxSendBuf);

    //receive buf
    private byte[] FRecBuf = new byte[FMaxRecBuf];//byte陣列 
    /// <summary>
    /// Landing area for Socket.Receive before the bytes are appended to FRecBuf.
    /// </summary>
    private byte[] FRecTemp = new byte[FMaxRecBuf];//byte陣列 
    /// <summary>
    /// Snapshot of FRecBuf kept by BufToTemp for TempToBuf.
    /// </summary>
    private byte[] FZBuf = new byte[FMaxRecBuf];//byte陣列 Temp buf
    /// <summary>
    /// FRecBufSize counts the valid bytes in FRecBuf. FRecBufIndex is the read cursor shared by
    /// ReceiveMsg and every GetStrTo* reader, so handlers read their payload from where ReceiveMsg
    /// left it.
    /// </summary>
    private Int32 FRecBufSize;
    private Int32 FRecBufIndex;
    /// <summary>
    /// Cursor and size saved by BufToTemp and put back by TempToBuf.
    /// </summary>
    private Int32 FOldRecBufSize;
    private Int32 FOldRecBufIndex;

    //MsgPool 
    private TNetMessageProc[,] NetMsgProcs = new TNetMessageProc[255, 255];
    #endregion

    /// <summary>
    /// Only stores the address and port; no socket exists until Connect.
    /// </summary>
    public TWebSocket(String connectIP, Int32 serverPort, byte xorCode, String headerCode)
    {
        FConnectIP = connectIP;
        FServerPort = serverPort;
        Debug.Log("FRecBufSize" + FRecBufSize);
    }

    #region 連線 DisConnect
    /// <summary>
    /// Parses FConnectIP as a literal address (IPAddress.Parse does no name lookup), opens an IPv4
    /// TCP socket, connects with a blocking call, does one receive pass, then reports success
    /// through GG.client_SocketEvent with code "10000". An exception at any step, including a
    /// malformed address, goes to GG.client_SocketErrEvent instead, and the success event is not
    /// raised.
    /// </summary>
    private void ThreadConnect()
    {
        try
        {
       
            System.Net.IPAddress ipAddress = System.Net.IPAddress.Parse(FConnectIP);
            FIPEndPoint = new System.Net.IPEndPoint(ipAddress, FServerPort);
            FSocket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
           

            // The OS receive buffer is requested at the same size as FRecBuf, so data can queue
            // there between ReceiveMsg calls.
            FSocket.ReceiveBufferSize = FMaxRecBuf;
            FSocket.Connect(FIPEndPoint);


            ReceiveMsg();
            

            GG.client_SocketEvent("10000", FSocket);

          }
        catch (Exception ex)
        {
              GG.client_SocketErrEvent(FSocket, ex);
        }
    }
    /// <summary>
    /// Blocks until the connect attempt succeeds or fails, because ThreadConnect runs inline rather
    /// than on another thread.
    /// </summary>
    public void Connect()
    {


        ThreadConnect();
   
    }


    /// <summary>
    /// Shuts down both directions and closes. FSocket must already have been created by Connect.
    /// </summary>
    public void DisConnect()
    {
        FSocket.Shutdown(SocketShutdown.Both);
        FSocket.Close();
        if (FSocket.Connected)
            Debug.Log("We're still connnected");
        else
            Debug.Log("We're disconnected");
    }

    public void ReConnect()
    {

    }
    
    /// <summary>
    /// Returns Socket.Connected. FSocket must already exist.
    /// </summary>
    public Boolean IsConnect()
    {
        if (FSocket.Connected)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Registers the handler for one (Kind1, Kind2) pair; a second call for the same pair replaces
    /// the first. Both kinds must be 0–254 to fit the 255×255 table.
    /// </summary>
    public void AddEvent(Int32 Kind1, Int32 Kind2, TNetMessageProc Evt)
    {
        NetMsgProcs[Kind1, Kind2] = Evt;
    }
    #endregion

    #region 收封包 ReceivePacket
    /// <summary>
    /// Loads bytes from outside the socket into FRecBuf and rewinds the cursor, so the GetStrTo*
    /// readers can parse them. Input longer than FRecBuf is cut to its length. Example: a 10-byte
    /// buf gives FRecBufSize 10 and FRecBufIndex 0.
    /// </summary>
    public void Read(byte[] buf)
    {
        FRecBufIndex = 0;
        if (buf.Length < FRecBuf.Length)
            FRecBufSize = buf.Length;
        else
            FRecBufSize = FRecBuf.Length;
        Array.Copy(buf, 0, FRecBuf, 0, FRecBufSize);
    }

    /// <summary>
    /// One receive-and-dispatch pass. It appends what the socket already holds, without waiting for
    /// more, then dispatches every complete frame in FRecBuf. A frame is two head bytes, a 2-byte
    /// total length that counts those four header bytes, two kind bytes, then the payload. Further
    /// data needs further calls to this method.
    /// </summary>
    public void ReceiveMsg()
    {
        try
        {

            if (FSocket != null && FSocket.Connected)
            {
                //檢查收到的訊息
                Int32 Avail = FSocket.Available;
                // Available is 0 when nothing new has arrived, so the pass skips reading and only
                // parses what is already buffered.
                if (Avail > 0)
                {
                    //如果現在指標值+剛收到的訊息大於總長度扔掉不要
                    if ((Avail + FRecBufSize) < FMaxRecBuf)
                    {
                        // Asking for exactly Avail bytes keeps Receive from waiting. When Avail
                        // plus the buffered bytes would reach FMaxRecBuf, this read is skipped and
                        // the bytes stay in the socket for a later pass.
                        Int32 ii = FSocket.Receive(FRecTemp, Avail, SocketFlags.None);
                        // Receive returning 0 means the peer closed the stream. That is reported
                        // with code "10001", and the pass ends without parsing.
                        if (ii == 0)
                        {
                            GG.client_SocketEvent("10001", FSocket);
                            return;
                        }

                        // New bytes go after earlier unparsed ones, which every pass moves to
                        // the front.
                        Array.Copy(FRecTemp, 0, FRecBuf, FRecBufSize, ii);
                        FRecBufSize += ii;
                    }
                }
                else
                {

                }



                // More than four unread bytes are needed before a frame header is read.
                while (FRecBufSize - FRecBufIndex > 4)
                {

                    byte Head1 = GetStrToByte();
                    byte Head2 = GetStrToByte();
                    // The length word counts the whole frame, including these four header bytes,
                    // so subtracting 4 leaves the kinds plus the payload. Example: a word of 10
                    // gives 6, which is 2 kind bytes and 4 payload bytes.
                    Int32 PacketSize = GetStrToWord();
                    PacketSize = PacketSize - 4;

                    //封包長度不足以包含類別時整批丟棄
                    if (PacketSize < 2)
                    {
                        // Setting both values to 0 also makes the compaction below copy nothing,
                        // so the next pass starts from an empty buffer.
                        Debug.Log("Packet size error");
                        FRecBufIndex = 0;
                        FRecBufSize = 0;
                        break;
                    }

                    if (FRecBufSize - FRecBufIndex < PacketSize)
                    {
                        // The frame has not fully arrived. Stepping back over the four header
                        // bytes lets the next pass, after compaction moves them to the front, read
                        // this header again.
                        FRecBufIndex = FRecBufIndex - 4;
                        break;
                    }
                    //收類別
                    byte Kind1 = GetStrToByte();
                    byte Kind2 = GetStrToByte();
                    PacketSize = PacketSize - 2;
                    // NowIndex marks the start of the payload, so the next frame begins PacketSize
                    // bytes later however many bytes the handler reads.
                    Int32 NowIndex = FRecBufIndex;
                    //收訊息
                    try
                    {
                        Debug.Log(string.Format("[Msb {0:D}|{1:D}]", Kind1, Kind2));
                        // Handlers take no arguments and read the payload through the GetStrTo*
                        // methods on the shared cursor. Kinds with no handler are skipped. A kind
                        // byte of 255 lies past the table's last index; the lookup throws, and the
                        // catch logs it like a handler exception.
                        if (NetMsgProcs[Kind1, Kind2] != null)
                        {                           
                            NetMsgProcs[Kind1, Kind2]();
                        }

                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex.Message);
                    }

                    // Example: NowIndex 6 and PacketSize 4 put the cursor at 10. If FRecBufSize is
                    // also 10, the buffer is used up and both values reset to 0.
                    FRecBufIndex = NowIndex + PacketSize;
                    if (FRecBufIndex >= FRecBufSize)
                    {
                        FRecBufIndex = 0;
                        FRecBufSize = 0;
                        break;
                    }
                }

                // Unread bytes of a partial frame move to the front, so the buffer does not fill.
                FRecBufSize = FRecBufSize - FRecBufIndex;
                // Array.Copy handles the overlapping source and destination here as if through a
                // temporary copy.
                Array.Copy(FRecBuf, FRecBufIndex, FRecBuf, 0, FRecBufSize);
                FRecBufIndex = 0;
            }
        }
        catch (SocketException ex)
        {
            Debug.Log("SocketERR");
            // Only SocketException is caught here. Error code 10035 is ignored silently; any other
            // socket error goes to GG.client_SocketErrEvent. Other exception types leave
            // ReceiveMsg.
            if (ex.ErrorCode == 10035)
            { }
            else
            {
                GG.client_SocketErrEvent(FSocket, ex);
                return;

            }
        }
    }


    /// <summary>
    /// Snapshots the receive buffer, cursor and size so that TempToBuf can rewind to this point and
    /// the same bytes can be parsed again. Each call copies the full 4 MiB array.
    /// </summary>
    public void BufToTemp()
    {
        FOldRecBufIndex = FRecBufIndex;
        FOldRecBufSize = FRecBufSize;
        Array.Copy(FRecBuf, FZBuf, FRecBuf.Length);

    }

    /// <summary>
    /// Restores the state saved by the last BufToTemp. Before any BufToTemp, it restores an
    /// all-zero buffer with size 0 and cursor 0.
    /// </summary>
    public void TempToBuf()
    {
        FRecBufIndex = FOldRecBufIndex;
        FRecBufSize = FOldRecBufSize;
        Array.Copy(FZBuf, FRecBuf, FRecBuf.Length);
    }
    #endregion

    #region 傳封包 SendPacket
    /// <summary>
    /// Builds one frame from the staged payload: three fixed bytes, a 2-byte total length, the two
    /// kinds, then FSendBufIndex payload bytes, sent with a single Send. Example: 5 staged bytes
    /// give a 12-byte frame whose length field holds 12. When the socket is missing or
    /// disconnected, nothing is sent and the staged bytes stay for the next message.
    /// </summary>
    public void SendMsg(byte Kind1, byte Kind2)
    {
        if (FSocket != null && FSocket.Connected)
        {

            byte[] SendTemp = new byte[FSendBufIndex + 7];
            //封包頭
            SendTemp[0] = 0x5B;
            SendTemp[1] = 0xC1;
            SendTemp[2] = 0xFA;

            SendTemp[5] = Kind1;
            SendTemp[6] = Kind2;

            // BitConverter yields four bytes of the Int32; copying the first two keeps the low 16
            // bits on a little-endian platform. Frame lengths stay far below 65536 because
            // FSendBuf holds at most 1024 bytes.
            FLenBuf = BitConverter.GetBytes(FSendBufIndex + 7);



            Array.Copy(FLenBuf, 0, SendTemp, 3, 2);
            Array.Copy(FSendBuf, 0, SendTemp, 7, FSendBufIndex);
            // Reset so that the next message stages its payload from empty.
            FSendBufIndex = 0;

            FSocket.Send(SendTemp);

        }

    }




    //將值轉成byte
    public byte GetStrToByte()
    {
        // Every reader follows this pattern: check that the value fits within FMaxRecBuf, read at
        // the cursor, then advance by the value's size. When it would not fit, the reader returns
        // 0 and leaves the cursor where it was.
        Int32 Size = 1;
        if (FRecBufIndex + Size <= FMaxRecBuf)
        {
            byte Value = FRecBuf[FRecBufIndex];
            FRecBufIndex = FRecBufIndex + Size;
            return Value;
        }
        else return 0;
    }

    private sbyte GetStrToSByte()
    {
        Int32 Size = 1;
        if (FRecBufIndex + Size <= FMaxRecBuf)
        {
            // The same byte read as signed, so 0xFF becomes -1.
            sbyte Value = (sbyte)FRecBuf[FRecBufIndex];
            FRecBufIndex = FRecBufIndex + Size;
            return Value;
        }
        else return 0;
    }

    //UInt16 傳兩個byte
    public UInt16 GetStrToWord()
    {
        Int32 Size = 2;
        if (FRecBufIndex + Size <= FMaxRecBuf)
        {
            // BitConverter uses the machine's byte order, which is also what the send-side writers
            // use.
            UInt16 Value = BitConverter.ToUInt16(FRecBuf, FRecBufIndex);
            FRecBufIndex = (FRecBufIndex + Size);
            return Value;
        }
        else return 0;
    }

    /// <summary>
    /// Peeks at a 2-byte value without moving the cursor; GetStrToStr uses it to learn a string's
    /// length before skipping the prefix.
    /// </summary>
    private UInt16 GetWord()
    {
        if (FRecBufIndex + 2 <= FMaxRecBuf)
        {
            return BitConverter.ToUInt16(FRecBuf, FRecBufIndex);
        }
        else return 0;
    }

    //UInt32 傳四個byte
    public UInt32 GetStrToDWord()
    {
        Int32 Size = 4;
        if (FRecBufIndex + Size <= FMaxRecBuf)
        {

            UInt32 Value = (BitConverter.ToUInt32(FRecBuf, FRecBufIndex));
            FRecBufIndex = (FRecBufIndex + Size);

            return Value;
        }
        else return 0;
    }

    //--內存返回int值
    public Int32 GetStrToint()
    {
        Int32 Size = 4;
        if (FRecBufIndex + Size <= FMaxRecBuf)
        {

            Int32 Value = (BitConverter.ToInt32(FRecBuf, FRecBufIndex));
            FRecBufIndex = (FRecBufIndex + Size);

            return Value;
        }
        else return 0;
    }

    //Uint64
    public UInt64 GetStrToulong()
    {
        Int32 Size = 8;
        if (FRecBufIndex + Size <= FMaxRecBuf)
        {

            UInt64 Value = (BitConverter.ToUInt64(FRecBuf, FRecBufIndex));
            FRecBufIndex = (FRecBufIndex + Size);

            return Value;
        }
        else return 0;
    }


    /// <summary>
    /// Reads a length-prefixed string decoded with Encoding.Default. Kind 2 means a 2-byte length;
    /// any other value means a 1-byte length. Example: Kind 1 with bytes 03 61 62 63 gives Size 3,
    /// decodes the three bytes after the prefix, and moves the cursor by 4.
    /// </summary>
    public String GetStrToStr(int Kind)
    {

        int Size = 0;
        int STSize = 0;
        if (Kind == 2)
        {
            Size = GetWord();
            STSize = 2;
        }
        else
        {
            if (FRecBufIndex + 1 > FMaxRecBuf)
                return (String.Empty);
            Size = FRecBuf[FRecBufIndex];
            STSize = 1;
            Debug.Log("size" + Size);
        }

        //--判斷大小
        if (FRecBufIndex + STSize + Size <= FMaxRecBuf)
        {

            // If the string would run past FMaxRecBuf, nothing is consumed and an empty string is
            // returned.
            String Value = System.Text.Encoding.Default.GetString(FRecBuf, FRecBufIndex + STSize, Size);
            Debug.Log("str|" + Value);
            FRecBufIndex = FRecBufIndex + STSize + Size;
            return Value;
        }
        else return (String.Empty);

    }

    /// <summary>
    /// Shortcut for the 1-byte length prefix.
    /// </summary>
    public String GetStrToStr()
    {
        return GetStrToStr(1);
    }

    /// <summary>
    /// Returns SizeConst from the field's first custom attribute, read as a MarshalAsAttribute, or
    /// 0 when the field has no attribute. Decoding and encoding use it as the fixed byte width of a
    /// string field.
    /// </summary>
    private Int32 GetTypeSize(FieldInfo Info)
    {
        object[] attrs = Info.GetCustomAttributes(false);
        if (attrs.Length > 0)
        {
            MarshalAsAttribute marshalAs = (MarshalAsAttribute)attrs[0];
            return marshalAs.SizeConst;
        }
        return 0;
    }

    /// <summary>
    /// Copies input to output in 2000-byte chunks until Read returns 0, then flushes output.
    /// Neither stream is closed or rewound.
    /// </summary>
    private void CopyStream(Stream input, Stream output)
    {
        byte[] buffer = new byte[2000];
        int len = 0;
        while ((len = input.Read(buffer, 0, 2000)) != 0)
        {
            output.Write(buffer, 0, len);
        }
        output.Flush();
    }

    /// <summary>
    /// Fills obj from the receive cursor by walking its public fields in GetFields order. Fields
    /// that DecodeField handles are read directly, other array fields go to DecodeArray, and the
    /// rest go to GetStrToTypeData2. The call succeeds only if the fields consume exactly the
    /// type's StructLayout Size, so that size must match the wire layout. A struct must be passed
    /// boxed; the writes land in the box, and the result is read back from obj.
    /// </summary>
    public Boolean GetStrToTypeData(ref object obj)
    {


        if (obj == null) return false;






        //判斷是否超出接受值
        Int32 tsize = obj.GetType().StructLayoutAttribute.Size;
        // A type whose declared size would pass FMaxRecBuf is rejected before any byte is read.
        if (FRecBufIndex + tsize <= FMaxRecBuf)
        {

            //緩衝器目前的位置+現在這個定義的資料大小
            //收之後要存這裡
            int BufIndex = FRecBufIndex + tsize;


            FieldInfo[] fieldInfo = obj.GetType().GetFields();
            for (int i = 0; i < fieldInfo.Length; i++)
            {

                try
                {
                 
                    if (!DecodeField(ref obj, fieldInfo[i]))
                    {
                        if (fieldInfo[i].FieldType.IsArray)
                        {

                            // Array fields that DecodeField does not handle are treated as arrays
                            // of structures and filled element by element.
                            Array obja = DecodeArray(obj, fieldInfo[i]);
                            fieldInfo[i].SetValue(obj, obja);
                        }

                        else
                        {
                            //--取子結構
                            object o1 = fieldInfo[i].GetValue(obj);

                            // GetValue returns a copy when the field holds a struct, so the
                            // decoded copy must be written back with SetValue.
                            GetStrToTypeData2(ref  o1, fieldInfo[i]);

                          
                            fieldInfo[i].SetValue(obj, o1);

                        }
                    }

                }
                catch
                {

                    Debug.Log(fieldInfo[i].Name + " DeFieldToObj error");
                    // On an exception, the cursor jumps to where this structure should end, so
                    // later reads stay aligned with the stream.
                    FRecBufIndex = BufIndex;
                    return false;
                }





            }

            //核對一下有無出錯
            if (FRecBufIndex == BufIndex)
                return true;
            else
            {
                // Reached when the fields read more or fewer bytes than the declared size; the
                // cursor stays where the fields ended.
                Debug.Log(obj.GetType().Name + " GetStrToTypeData size error");
                return false;
            }
        }
        else
        {
            return false;
        }


    }


    /// <summary>
    /// Dispatches on the field type's simple name, so only these exact types match; Int16, Int64,
    /// enums and others fall through to false without reading. Array lengths come from the arrays
    /// already stored in obj, because the stream carries no count. A null array throws, and the
    /// catch turns that into false.
    /// </summary>
    private Boolean DecodeField(ref object obj, FieldInfo Info)
    {

        try
        {

            if (obj == null) return false;
            if (Info.FieldType.Name == "Byte")
            {
                byte o1 = GetStrToByte();
                Info.SetValue(obj, o1);
                return true;
            }

            if (Info.FieldType.Name == "Boolean")
            {
                byte o1 = GetStrToByte();
                // Only the byte 1 becomes true; 0 and every other value become false.
                bool ff = o1 == 1 ? true : false;

                Info.SetValue(obj, ff);
                return true;
            }

            if (Info.FieldType.Name == "SByte")
            {

                sbyte o1 = GetStrToSByte();
                Info.SetValue(obj, o1);
                return true;
            }

            if (Info.FieldType.Name == "UInt16")
            {
                UInt16 o1 = GetStrToWord();
                Info.SetValue(obj, o1);
                return true;
            }
            if (Info.FieldType.Name == "UInt32")
            {
                UInt32 o1 = GetStrToDWord();


                Info.SetValue(obj, o1);
                return true;
            }
            if (Info.FieldType.Name == "Int32")
            {
                Int32 o1 = GetStrToint();
                Info.SetValue(obj, o1);
                return true;
            }
            if (Info.FieldType.Name == "UInt64")
            {
                UInt64 o1 = GetStrToulong();
                Info.SetValue(obj, o1);
                return true;
            }

            if (Info.FieldType.Name == "String")
            {
                //字串長度
                Int32 bufIndex = FRecBufIndex + GetTypeSize(Info);
                String o1 = GetStrToStr();
                Info.SetValue(obj, o1);


                FRecBufIndex = bufIndex;
                return true;
            }

            if (Info.FieldType.Name == "Byte[]")
            {

                // The array is filled in place, so its existing length decides how many bytes are
                // read.
                byte[] o1 = (byte[])Info.GetValue(obj);


                for (int j = 0; j < o1.Length; j = j + 1)
                {
                    o1[j] = GetStrToByte();

                }
                Info.SetValue(obj, o1);
                return true;
            }

            if (Info.FieldType.Name == "Boolean[]")
            {
                bool[] o1 = (bool[])Info.GetValue(obj);


                for (int j = 0; j < o1.Length; j = j + 1)
                {
                    byte bb = GetStrToByte();
                    bool ff = bb == 1 ? true : false;

                    o1[j] = ff;

                }
                Info.SetValue(obj, o1);
                return true;
            }







            if (Info.FieldType.Name == "UInt16[]")
            {

                UInt16[] o1 = (UInt16[])Info.GetValue(obj);

                for (int j = 0; j < o1.Length; j = j + 1)
                {
                    o1[j] = GetStrToWord();

                }
                Info.SetValue(obj, o1);
                return true;
            }


            if (Info.FieldType.Name == "UInt32[]")
            {

                UInt32[] o1 = (UInt32[])Info.GetValue(obj);

                for (int j = 0; j < o1.Length; j = j + 1)
                {
                    o1[j] = GetStrToDWord();

                }
                Info.SetValue(obj, o1);
                return true;
            }

            if (Info.FieldType.Name == "Int32[]")
            {

                int[] o1 = (int[])Info.GetValue(obj);

                for (int j = 0; j < o1.Length; j = j + 1)
                {
                    o1[j] = GetStrToint();

                }
                Info.SetValue(obj, o1);
                return true;
            }


            return false;

        }
        catch
        {
            return false;
        }

    }



    #endregion

    #region 傳封包 SendPacket
    //----------Encode-----------
    public void Char(byte Value)
    {
        // Each writer appends at FSendBufIndex only if the whole value fits within FMaxSendBuf.
        // Otherwise nothing is written, the index stays, and the value is left out of the message.
        if (FSendBufIndex + 1 <= FMaxSendBuf)
        {
            FSendBuf[FSendBufIndex] = Value;
            FSendBufIndex = FSendBufIndex + 1;
        }
    }


    public void GetWordString(UInt16 Value)
    {
        if (FSendBufIndex + 2 <= FMaxSendBuf)
        {
            // Uses BitConverter's byte order, the same one the GetStrTo* readers use.
            Array.Copy(BitConverter.GetBytes(Value), 0, FSendBuf, FSendBufIndex, 2);
            FSendBufIndex = FSendBufIndex + 2;
        }
    }

    public void GetDWordString(UInt32 Value)
    {
        Int32 Size = 4;
        if (FSendBufIndex + Size <= FMaxSendBuf)
        {
            Array.Copy(BitConverter.GetBytes(Value), 0, FSendBuf, FSendBufIndex, Size);
            FSendBufIndex = (FSendBufIndex + Size);
        }
    }


    public void GetIntString(Int32 Value)
    {
        Int32 Size = 4;
        if (FSendBufIndex + Size <= FMaxSendBuf)
        {
            Array.Copy(BitConverter.GetBytes(Value), 0, FSendBuf, FSendBufIndex, Size);
            FSendBufIndex = (FSendBufIndex + Size);
        }
    }

    public void GetulongString(UInt64 Value)
    {
        Int32 Size = 8;
        if (FSendBufIndex + Size <= FMaxSendBuf)
        {
            Array.Copy(BitConverter.GetBytes(Value), 0, FSendBuf, FSendBufIndex, Size);
            FSendBufIndex = (FSendBufIndex + Size);
        }
    }


    public void GetString(String Value)
    {
        // Writes the string's Encoding.Default bytes with no length prefix, all or nothing: if
        // they do not fit, no byte is written.
        Int32 Size = System.Text.Encoding.Default.GetBytes(Value).Length;
        if (FSendBufIndex + Size <= FMaxSendBuf)
        {
            // FMemStream is rewound before each write, so every call overwrites it from the start;
            // the bytes are then read back one at a time into FSendBuf.
            FMemStream.Seek(0, SeekOrigin.Begin);
            FMemStream.Write(System.Text.Encoding.Default.GetBytes(Value), 0, Size);
            FMemStream.Seek(0, SeekOrigin.Begin);
            for (Int32 I = 0; I < Size; I = I + 1)
            {

                FSendBuf[FSendBufIndex + I] = Convert.ToByte(FMemStream.ReadByte());

            }
            FSendBufIndex = (FSendBufIndex + Size);
        }

    }

    //---------------

    public void GetTypeString(object obj)
    {

        // Encodes obj's public fields into FSendBuf in GetFields order, mirroring
        // GetStrToTypeData: EncodeField handles primitives, strings and primitive arrays, and
        // GetTypeString2 takes the rest. A type whose declared StructLayout size would not fit is
        // not written at all.
        if (obj == null) return;
        //判斷是否超出接受值
        Int32 tsize = obj.GetType().StructLayoutAttribute.Size;
        if (FSendBufIndex + tsize <= FMaxSendBuf)
        {


            //緩衝器目前的位置+現在這個定義的資料大小
            int BufIndex = FSendBufIndex + tsize;
            FieldInfo[] fieldInfo = obj.GetType().GetFields();
            for (int i = 0; i < fieldInfo.Length; i++)
            {

                //判斷哪一種型態
                //if allready found skip
                try
                {

                    if (!EncodeField(obj, fieldInfo[i]))
                    {
                        //因為是物件型態要再取出來判斷一次
                        object o1 = fieldInfo[i].GetValue(obj);
                        GetTypeString2(o1, fieldInfo[i]);





                    }

                }
                catch
                {

                    Debug.Log(fieldInfo[i].Name + " GetTypeString error");
                    // Encoding stops at the first field that throws; the fields already written
                    // stay staged.
                    return;
                }



            }
            // A size mismatch is only logged. The staged bytes stay in FSendBuf and go out with
            // the next SendMsg.
            if (FSendBufIndex != BufIndex)
            {
                Debug.Log(obj.GetType().Name + "GetTypeString size error");
            }

        }




    }

    /// <summary>
    /// Handles Byte, Boolean, SByte, UInt16, UInt32, Int32, UInt64, String and arrays of Byte,
    /// Boolean, UInt16, UInt32 and Int32, as DecodeField reads them. Any other type returns false
    /// and goes to the nested walk.
    /// </summary>
    private Boolean EncodeField(object obj, FieldInfo Info)
    {
        try
        {
            if (Info.FieldType.Name == "Byte")
            {
                byte o1 = (byte)Info.GetValue(obj);
                Char(o1);
                return true;
            }

            if (Info.FieldType.Name == "Boolean")
            {
                bool o1 = (bool)Info.GetValue(obj);
                byte o2 = 0;
                if (o1) o2 = 1;
                Char(o2);
                return true;
            }

            if (Info.FieldType.Name == "SByte")
            {
                sbyte o1 = (sbyte)Info.GetValue(obj);
                Char((byte)o1);
                return true;
            }
            //-----------Word-----------
            if (Info.FieldType.Name == "UInt16")
            {
                UInt16 o1 = (UInt16)Info.GetValue(obj);
                GetWordString(o1);
                return true;


            }
            if (Info.FieldType.Name == "UInt32")
            {
                UInt32 o1 = (UInt32)Info.GetValue(obj);
                GetDWordString(o1);
                return true;


            }
            if (Info.FieldType.Name == "Int32")
            {
                Int32 o1 = (Int32)Info.GetValue(obj);
                GetIntString(o1);
                return true;
            }
            if (Info.FieldType.Name == "UInt64")
            {
                UInt64 o1 = (UInt64)Info.GetValue(obj);
                GetulongString(o1);
                return true;


            }
            //------------字串-------
            if (Info.FieldType.Name == "String")
            {

                // Writes the fixed slot that DecodeField reads: one length byte, at most SizeConst
                // − 1 text bytes, then zero padding. Example: SizeConst 8 with a 3-byte string
                // gives 03, the three bytes, then four zeros, 8 bytes in all. Longer text is cut
                // to SizeConst − 1 bytes.
                Byte tSize = (Byte)GetTypeSize(Info);

                //--先叫出長度 在取出字串--

                if (tSize > 0)
                {
                    tSize--;
                    String o1 = (String)Info.GetValue(obj);
                    byte[] Temp = System.Text.Encoding.Default.GetBytes(o1);
                    Int32 Size = 0;
                    if (Temp.Length > tSize)
                    {
                        Size = tSize;
                    }
                    else
                    {
                        Size = Temp.Length;
                    }
                    Char((byte)Size);

                    for (Int32 i = 0; i < Size; i = i + 1)
                        Char(Temp[i]);
                    Int32 tt = tSize - Size;
                    if (tt > 0)
                    {
                        for (Int32 i = 0; i < tt; i = i + 1)
                            Char(0);
                    }


                    return true;
                }
                else
                {
                    // Without a SizeConst, nothing is written here and the field is reported as
                    // not handled.
                    return false;
                }

            }


            if (Info.FieldType.Name == "Byte[]")
            {
                byte[] o1 = (byte[])Info.GetValue(obj);
                for (int j = 0; j < o1.Length; j = j + 1)
                {
                    Char(o1[j]);
                }

                return true;
            }

            if (Info.FieldType.Name == "Boolean[]")
            {
                bool[] o1 = (bool[])Info.GetValue(obj);
                for (int j = 0; j < o1.Length; j = j + 1)
                {
                    byte o2 = 0;
                    if (o1[j]) o2 = 1;
                    Char(o2);
                }

                return true;
            }

            if (Info.FieldType.Name == "UInt16[]")
            {
                UInt16[] o1 = (UInt16[])Info.GetValue(obj);
                for (int j = 0; j < o1.Length; j = j + 1)
                {
                    GetWordString(o1[j]);
                }

                return true;
            }

            if (Info.FieldType.Name == "UInt32[]")
            {
                UInt32[] o1 = (UInt32[])Info.GetValue(obj);
                for (int j = 0; j < o1.Length; j = j + 1)
                {
                    GetDWordString(o1[j]);
                }

                return true;
            }

            if (Info.FieldType.Name == "Int32[]")
            {
                int[] o1 = (int[])Info.GetValue(obj);
                for (int j = 0; j < o1.Length; j = j + 1)
                {
                    GetIntString(o1[j]);
                }

                return true;
            }






            return false;

        }
        catch
        {
            return false;
        }

    }




    /// <summary>
    /// Decodes each element of an array already held in the field, walking each element's public
    /// fields. Nesting continues through DecodeArray2–4 and GetStrToTypeData2–4. Each element is
    /// read out, decoded, and stored back with SetValue, because a struct element comes out as a
    /// copy.
    /// </summary>
    private Array DecodeArray(object obj, FieldInfo info)
    {

        Array obja = (Array)info.GetValue(obj);

        for (int j = 0; j < obja.Length; j++)
        {

            object obj2 = obja.GetValue(j);
            FieldInfo[] fieldInfo2 = obj2.GetType().GetFields();
            for (int i = 0; i < fieldInfo2.Length; i++)
            {

                //---有無成功轉換

                if (!DecodeField(ref obj2, fieldInfo2[i]))
                {

                    if (fieldInfo2[i].FieldType.IsArray)
                    {
                        Array obja2 = DecodeArray2(obj2, fieldInfo2[i]);

                        fieldInfo2[i].SetValue(obj2, obja2);
                    }

                    else
                    {
                        //--取子結構
                        object o1 = fieldInfo2[i].GetValue(obj2);
                        GetStrToTypeData2(ref  o1, fieldInfo2[i]);


                        fieldInfo2[i].SetValue(obj2, o1);
                    }
                }




            }
            obja.SetValue(obj2, j);
        }
        return obja;
    }


    /// <summary>
    /// Same as DecodeArray one nesting level deeper; struct fields go to GetStrToTypeData3.
    /// </summary>
    private Array DecodeArray2(object obj, FieldInfo info)
    {

        Array obja = (Array)info.GetValue(obj);

        for (int j = 0; j < obja.Length; j++)
        {
            object obj2 = obja.GetValue(j);
            FieldInfo[] fieldInfo2 = obj2.GetType().GetFields();
            for (int i = 0; i < fieldInfo2.Length; i++)
            {

                //---有無成功轉換

                if (!DecodeField(ref obj2, fieldInfo2[i]))
                {
                    if (fieldInfo2[i].FieldType.IsArray)
                    {

                        Array obja2 = DecodeArray3(obj2, fieldInfo2[i]);
                        fieldInfo2[i].SetValue(obj2, obja2);
                    }

                    else
                    {
                        //--取子結構
                        object o1 = fieldInfo2[i].GetValue(obj2);
                        GetStrToTypeData3(ref  o1, fieldInfo2[i]);


                        fieldInfo2[i].SetValue(obj2, o1);
                    }
                }


            }
            obja.SetValue(obj2, j);
        }
        return obja;
    }

    /// <summary>
    /// Third array level: nested arrays go to DecodeArray4 and structs to GetStrToTypeData4.
    /// </summary>
    private Array DecodeArray3(object obj, FieldInfo info)
    {

        Array obja = (Array)info.GetValue(obj);

        for (int j = 0; j < obja.Length; j++)
        {
            object obj2 = obja.GetValue(j);
            FieldInfo[] fieldInfo2 = obj2.GetType().GetFields();
            for (int i = 0; i < fieldInfo2.Length; i++)
            {


                //--有無成功轉換

                if (!DecodeField(ref obj2, fieldInfo2[i]))
                {
                    if (fieldInfo2[i].FieldType.IsArray)
                    {
                        Array obja2 = DecodeArray4(obj2, fieldInfo2[i]);

                        fieldInfo2[i].SetValue(obj2, obja2);
                    }

                    else
                    {
                        //--取子結構
                        object o1 = fieldInfo2[i].GetValue(obj2);
                        GetStrToTypeData4(ref  o1, fieldInfo2[i]);

                        fieldInfo2[i].SetValue(obj2, o1);
                    }
                }

            }
            obja.SetValue(obj2, j);
        }
        return obja;
    }

    /// <summary>
    /// Deepest array level. Only DecodeField is tried, and any field it does not handle is skipped
    /// without reading bytes.
    /// </summary>
    private Array DecodeArray4(object obj, FieldInfo info)
    {

        Array obja = (Array)info.GetValue(obj);

        for (int j = 0; j < obja.Length; j++)
        {

            object obj2 = obja.GetValue(j);
            FieldInfo[] fieldInfo2 = obj2.GetType().GetFields();
            for (int i = 0; i < fieldInfo2.Length; i++)
            {


                //--有無成功轉換

                DecodeField(ref obj2, fieldInfo2[i]);

            }
            obja.SetValue(obj2, j);
        }
        return obja;
    }


    /// <summary>
    /// Decodes the nested value obj using the field list of info.FieldType. For a field type
    /// DecodeField does not handle, the first call returns false, and the fields are then decoded
    /// one by one, going one level deeper through DecodeArray2 and GetStrToTypeData3.
    /// </summary>
    private void GetStrToTypeData2(ref object obj, FieldInfo info)
    {

        if (obj == null) return;


        //--有無成功轉換


        if (!DecodeField(ref obj, info))
        {

            FieldInfo[] fieldInfo = info.FieldType.GetFields();
            for (int i = 0; i < fieldInfo.Length; i++)
            {
                try
                {

                    //---有無成功轉換
                    if (!DecodeField(ref obj, fieldInfo[i]))
                    {
                        if (fieldInfo[i].FieldType.IsArray)
                        {
                            Array obja2 = DecodeArray2(obj, fieldInfo[i]);

                            fieldInfo[i].SetValue(obj, obja2);

                        }

                        else
                        {

                            //--取子結構
                            object o1 = fieldInfo[i].GetValue(obj);
                            GetStrToTypeData3(ref o1, fieldInfo[i]);


                            fieldInfo[i].SetValue(obj, o1);


                        }
                    }

                }

                catch
                {
                    Debug.Log(fieldInfo[i].Name + " GetStrToTypeData2 error");
                    // Moving i past the end stops the walk at the first field that throws. The
                    // cursor is not restored, so a wrong byte count shows up in GetStrToTypeData's
                    // final size check.
                    i = fieldInfo.Length + 1;
                }


            }

        }





    }


    /// <summary>
    /// Third struct level; deeper structs go to GetStrToTypeData4.
    /// </summary>
    private void GetStrToTypeData3(ref object obj, FieldInfo info)
    {

        if (obj == null) return;



        if (!DecodeField(ref obj, info))
        {
            FieldInfo[] fieldInfo = info.FieldType.GetFields();
            for (int i = 0; i < fieldInfo.Length; i++)
            {
                try
                {


                    if (!DecodeField(ref obj, fieldInfo[i]))
                    {
                        if (fieldInfo[i].FieldType.IsArray)
                        {
                            Array obja2 = DecodeArray3(obj, fieldInfo[i]);
                            fieldInfo[i].SetValue(obj, obja2);

                        }

                        else
                        {
                            //--取子結構
                            object o1 = fieldInfo[i].GetValue(obj);
                            GetStrToTypeData4(ref o1, fieldInfo[i]);



                            fieldInfo[i].SetValue(obj, o1);
                        }
                    }

                }
                catch
                {

                    Debug.Log(fieldInfo[i].Name + " GetStrToTypeData3 error");
                    i = fieldInfo.Length + 1;
                }



            }
        }
    }

    /// <summary>
    /// Deepest struct level. The walk stops at the first field DecodeField cannot handle.
    /// </summary>
    private void GetStrToTypeData4(ref object obj, FieldInfo info)
    {

        if (obj == null) return;

        if (!DecodeField(ref obj, info))
        {

            FieldInfo[] fieldInfo = info.FieldType.GetFields();
            for (int i = 0; i < fieldInfo.Length; i++)
            {
                try
                {



                    if (!DecodeField(ref obj, fieldInfo[i]))
                    {
                        Debug.Log(fieldInfo[i].Name + " can not decode");
                        i = fieldInfo.Length + 1;
                    }


                }
                catch
                {
                    Debug.Log(fieldInfo[i].Name + " GetStrToTypeData4 error");
                    i = fieldInfo.Length + 1;
                }


            }
        }

    }




    /// <summary>
    /// Encodes a nested object's public fields in order. Fields that EncodeField rejects go one
    /// level deeper to GetTypeString3, and at the fourth level they are only logged.
    /// </summary>
    private void GetTypeString2(object obj, FieldInfo Info)
    {

        if (obj == null) return;
        //判斷有幾個子結構
        FieldInfo[] fieldInfo = obj.GetType().GetFields();
        for (int i = 0; i < fieldInfo.Length; i++)
        {
            try
            {

                //判斷是否已經轉換資料
                if (!EncodeField(obj, fieldInfo[i]))
                {
                    object o1 = fieldInfo[i].GetValue(obj);
                    //傳入子結構值重回上一個function判斷
                    GetTypeString3(o1, fieldInfo[i]);
                }

            }
            catch
            {
                Debug.Log(fieldInfo[i].Name + " GetTypeString2 error");
                // Stops at the first field that throws; bytes already written stay in FSendBuf.
                i = fieldInfo.Length + 1;
            }


        }




    }



    /// <summary>
    /// Third encoding level; unhandled fields go to GetTypeString4.
    /// </summary>
    private void GetTypeString3(object obj, FieldInfo Info)
    {

        if (obj == null) return;
        FieldInfo[] fieldInfo = obj.GetType().GetFields();
        for (int i = 0; i < fieldInfo.Length; i++)
        {
            try
            {
                //判斷是否已經轉換資料
                if (!EncodeField(obj, fieldInfo[i]))
                {
                    object o1 = fieldInfo[i].GetValue(obj);
                    GetTypeString4(o1, fieldInfo[i]);
                }
            }
            catch
            {

                Debug.Log(fieldInfo[i].Name + " GetTypeString3 error");
                i = fieldInfo.Length + 1;
            }

        }
    }




    /// <summary>
    /// Deepest encoding level: fields that EncodeField cannot write are logged and skipped.
    /// </summary>
    private void GetTypeString4(object obj, FieldInfo Info)
    {

        if (obj == null) return;
        FieldInfo[] fieldInfo = obj.GetType().GetFields();
        for (int i = 0; i < fieldInfo.Length; i++)
        {
            try
            {
                //判斷是否已經轉換資料
                if (!EncodeField(obj, fieldInfo[i]))
                {
                    Debug.Log(fieldInfo[i].Name + " can not encode ");
                }
            }
            catch
            {

                Debug.Log(fieldInfo[i].Name + " GetTypeString4 error");
                i = fieldInfo.Length + 1;
            }

        }

    }

    #endregion





}


/// <summary>
/// Handler signature for AddEvent. Handlers take no parameters and read the frame's payload through
/// the shared receive cursor.
/// </summary>
public delegate void TNetMessageProc();
#endregion
