/*
 * Implements a TCP client that frames outgoing packets, reassembles incoming ones and dispatches
 * each to a virtual callback chosen by its first byte. On the OSX editor and iPhone player it uses
 * a blocking TcpClient with a BinaryWriter; everywhere else it uses an asynchronous Socket, where
 * the connect, receive and send callbacks may run on other threads. Received bytes pile up in
 * m_recvQueue, and ParsingPacket pulls complete packets from it using a 7-byte header.
 * Asynchronous sends are queued in m_sendQueue under m_sendLock, and each completed send starts
 * the next. The owner must call ProcessNetwork repeatedly, because that call delivers
 * OnDisconnected, polls the blocking stream and parses queued bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LanvoTra;
using UnityEngine;

// Common sockets
namespace DralaTec
{
	public class CSConnector2
	{
		/// <summary>
		/// Used only by the blocking receive path, so one poll reads at most READ_BUFFER_SIZE
		/// (10240) bytes.
		/// </summary>
		protected byte[] readBuffer = new byte[READ_BUFFER_SIZE];

		private const int READ_BUFFER_SIZE = 10240;

		protected TcpClient client;

		private BinaryWriter socket_writer;

		/// <summary>
		/// Init passes this value doubled, 524288, to Initialize for both the receive and the send
		/// queue; when a queue's Add fails, the connection is closed.
		/// </summary>
		private const int MAXRECV_BUF_SZ = 262144;

		private const int RECV_BUFFER_SIZE = 65536;

		/// <summary>
		/// Sets the length of m_handlers. Header bytes 1 to 7 are valid and slot 0 stays empty.
		/// </summary>
		private const int HANDLER_COUNT = 8;

		/// <summary>
		/// Serializes m_sendQueue access between Send, Connect and _SendCallback, since the send
		/// callback can run on another thread.
		/// </summary>
		private object m_sendLock = new object();

		private PacketQueue2 m_recvQueue;

		private PacketQueue2 m_sendQueue;

		private Socket m_socket = null;

		private bool m_closeCalled;

		/// <summary>
		/// Set by _ConnectCallback whether or not the connect succeeded. Connect waits on it for at
		/// most 5000 ms and then resets it.
		/// </summary>
		private ManualResetEvent m_connectEvent = new ManualResetEvent(false);

		/// <summary>
		/// Each asynchronous receive fills this buffer. The bytes are added to m_recvQueue before
		/// the next BeginReceive reuses it.
		/// </summary>
		private byte[] m_recvBuffer = new byte[RECV_BUFFER_SIZE];

		protected bool m_isInit;

		/// <summary>
		/// Kept as an int so that Close can use Interlocked.Decrement. 1 means connected and 0
		/// means not, and after any Close it is forced back to 0.
		/// </summary>
		protected int m_connected;

		private Exception m_connectException;

		/// <summary>
		/// The header is 1 byte of handler type, then a 2-byte int16 packet length, then a 4-byte
		/// int32 commander ID, read from offsets 0, 1 and 3.
		/// </summary>
		public const int PACKETINFO_HEADERSIZE = 7;

		private PacketHandler[] m_handlers;

		// shared memory
		private byte[] SharedOutBuf = new byte[LanvoTra.VarParser.MAX_PACKETSIZE];

		/// <summary>
		/// Creates nothing. The queues and handler table are built by Init, which Connect runs the
		/// first time it is called.
		/// </summary>
		public CSConnector2()
		{
		}

		/// <summary>
		/// OSXEditor and IPhonePlayer get the blocking TcpClient path in Connect, Close, Send and
		/// ProcessNetwork. Every other platform gets the asynchronous Socket path.
		/// </summary>
		private bool IsUsingSychronousSocket()
		{
			if (Application.platform == RuntimePlatform.OSXEditor ||
			    Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return true;
			}

			return false;
		} 
		
		/// <summary>
		/// Appears only in debug log messages, so subclasses can label their connection.
		/// </summary>
		protected virtual string GetName()
		{
			return "Root";
		} 
		public bool IsConnected()
		{
			return m_connected > 0;
		} 
		
		/// <summary>
		/// Must run before any send or parse, because both queues are null until it does. Connect
		/// guards it with m_isInit so it runs only once per instance.
		/// </summary>
		public virtual void Init()
		{
			m_recvQueue = new PacketQueue2();
			m_recvQueue.Initialize(MAXRECV_BUF_SZ * 2);

			m_sendQueue = new PacketQueue2();
			m_sendQueue.Initialize(MAXRECV_BUF_SZ * 2);

			InitPacketHandler();
		} 
		
		/// <summary>
		/// In asynchronous mode, only the call whose decrement lands exactly on 0 closes the
		/// socket. For example, 1 becomes 0 and the socket closes, while a second call takes 0 to
		/// -1 and skips it. Setting m_closeCalled afterward makes the next ProcessNetwork report
		/// OnDisconnected once.
		/// </summary>
		public void Close()
		{
			if (IsUsingSychronousSocket() == true)
			{
				// The blocking path tears down only when a writer exists and no close has been
				// flagged since the last Connect. This keeps repeated Close calls from closing the
				// stream again.
				if (socket_writer != null && m_closeCalled == false)
				{
					try
					{
						socket_writer.Close();
						client.GetStream().Dispose();
						client.Close();
					}
					catch (Exception e)
					{
						if (CSUtils.IsDebug() == true)
							Debug.Log("Exception Call Close()  " + e);
					}
				}
			}
			else
			{
				// m_connected == true ? 1 : 0
				if (Interlocked.Decrement(ref m_connected) == 0)
				{
					if (CSUtils.IsDebug() == true)
						Debug.Log("Socket close" + GetName());
					m_socket.Close();
				}
			}

			m_connected = 0;
			m_closeCalled = true;
		} 
		
		/// <summary>
		/// The table is indexed directly by the header's first byte, so the slot numbers here are
		/// the wire values of the packet types.
		/// </summary>
		protected void InitPacketHandler()
		{	
			// called once. Executed from Init()
			m_handlers = new PacketHandler[HANDLER_COUNT];

			m_handlers[1]
				= OnDataPacket;     // var-value pair [varType][varValue]

			m_handlers[2]
				= OnCommandPacket;     // command index             

			m_handlers[3]
				= OnVariabelLengthStringPacket; // sending string packet. 

			m_handlers[4]
				= OnCommandPacketWithVariabelLengthString; // Packet with string. Packet Header 

			m_handlers[5] = OnBinaryPacketWithVariableLength;

			m_handlers[6] = OnDataPacket4; // using var-value pair, bitarray

			m_handlers[7] = OnSerializedPacket;  // using serialized
		} 
		
		/// <summary>
		/// Returns whether the connection is up. Only the asynchronous path fills excep. A failed
		/// blocking connect calls Close, which sets m_closeCalled, so the next ProcessNetwork
		/// raises OnDisconnected.
		/// </summary>
		public bool Connect(string ip, int port, out Exception excep)
		{
			if (CSUtils.IsDebug() == true)
				Debug.Log("Connect " + ip + " port:" + port);
			excep = null;

			if (m_isInit == false)
			{
				m_isInit = true;
				Init();
			}

			m_connected = 0;
			m_closeCalled = false;
			if (!Socket.OSSupportsIPv6 && CSUtils.IsDebug() == true)
			{
				Debug.Log("Your system does not support IPv6\r\nCheck you have IPv6 enabled and have changed machine.config");
			}


			if (IsUsingSychronousSocket() == true)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("Using Sychronous Socket");

				try
				{
					// The blocking path picks an IPv6 TcpClient when the OS supports it. The
					// asynchronous path below always creates an IPv4 socket.
					if (Socket.OSSupportsIPv6 == true)
					{
						client = new TcpClient(AddressFamily.InterNetworkV6);
					}
					else
					{
						client = new TcpClient(AddressFamily.InterNetwork);
					}

					client.Connect(ip, port);

					socket_writer = new BinaryWriter(client.GetStream());
					m_connected = 1;
					
					if (CSUtils.IsDebug() == true)
						Debug.Log("aa created TcpClient ");

					return true;
				}
				catch (Exception e)
				{
					Close();
					if (CSUtils.IsDebug() == true)
						Debug.Log("Connect Exception: " + e);
					return false;
				}
			}

			if (CSUtils.IsDebug() == true)
				Debug.Log("Using Asychronous Socket");

			// Discards bytes left in the send queue by an earlier connection, so that a reconnect
			// does not transmit them on the new socket.
			lock (m_sendLock)
			{
				int staleLength = m_sendQueue.GetLength();
				if (staleLength > 0)
				{
					m_sendQueue.Remove(staleLength);
				}
			}

			try
			{
				m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

				m_socket.BeginConnect(ip, port, ConnectCallback, this); // begin Async connection 

				// The boolean timeout result is ignored. Success is judged afterward only by
				// m_connected, which only _ConnectCallback sets to 1.
				m_connectEvent.WaitOne(5000);

				// Resetting the event makes the next Connect wait for its own callback and not
				// return on this one's signal.
				m_connectEvent.Reset();

				if (IsConnected() == true)
				{
					m_socket.Blocking = false;
				}
			}
			catch (Exception ex)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("Connector connect start exception" + GetName() + "ip:" + ip + "port: " + port);
				m_connectException = ex;
				excep = m_connectException;

				if (m_socket != null)
				{
					m_socket.Shutdown(SocketShutdown.Both);
					m_socket.Close();
				}

				return false;
			}

			if (IsConnected())
			{
				try
				{
					if (CSUtils.IsDebug() == true)
						Debug.Log("Try BeginReceive ");

					// Starts the receive loop. Each successful _ReceiveCallback issues the next
					// BeginReceive, so this is the only receive Connect has to start.
					m_socket.BeginReceive(m_recvBuffer, 0, RECV_BUFFER_SIZE, SocketFlags.None, ReceiveCallback, this);
				}
				catch (Exception ex)
				{
					if (CSUtils.IsDebug() == true)
						Debug.Log("Connector connect BeginReceive exception" + ex);

					m_socket.Shutdown(SocketShutdown.Both);
					m_socket.Close();

					m_connected = 0;
				}
			}
			else
			{
				// If the wait timed out or the callback failed, the caller gets whatever exception
				// _ConnectCallback recorded in m_connectException.
				excep = m_connectException;
			}

			return IsConnected();
		} 
		
		/// <summary>
		/// BeginConnect passes this instance as its state, so the static-looking trampoline just
		/// forwards to that instance.
		/// </summary>
		private void ConnectCallback(IAsyncResult ar)
		{
			CSConnector2 server = (CSConnector2) ar.AsyncState;
			server._ConnectCallback(ar);
		}

		/// <summary>
		/// On success it marks the connection up. On a general failure it records the exception and
		/// closes the socket. In every case it sets m_connectEvent so the waiting Connect wakes up.
		/// </summary>
		private void _ConnectCallback(IAsyncResult ar)
		{
			try
			{
				m_socket.EndConnect(ar);
				m_connected = 1; // 
				if (CSUtils.IsDebug() == true)
					Debug.Log("_ConnectCallback m_keySerial" + ar);
			}
			catch (ArgumentException ex)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("_ConnectCallback ArgumentException :" + ex);
			}
			catch (Exception ex)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("_ConnectCallback Exception :" + ex);
				m_connectException = ex;
				try
				{
					m_socket.Shutdown(SocketShutdown.Both);
				}
				catch (SocketException)
				{}
				m_socket.Close();
			}

			if (CSUtils.IsDebug() == true)
				Debug.Log("called _ConnectCallback :");

			m_connectEvent.Set();
		} 
		
		/// <summary>
		/// Checking DataAvailable first keeps Read from blocking the caller when nothing has
		/// arrived. Any exception returns false, and ProcessNetwork then closes the connection.
		/// </summary>
		protected bool ReceiveOnShynchnous()
		{
			try
			{
				if (client.GetStream().DataAvailable == true)
				{
					var bytesRead = client.GetStream().Read(readBuffer, 0, READ_BUFFER_SIZE);

					m_recvQueue.Add(bytesRead, readBuffer);

					ParsingPacket();
				}
			}
			catch (Exception ex)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("ReceiveOnShynchnous Exception :" + ex);
				return false;
			}

			return true;
		} 
		
		private void ReceiveCallback(IAsyncResult ar)
		{
			CSConnector2 server = (CSConnector2) ar.AsyncState;
			server._ReceiveCallback(ar);
		} 
		
		/// <summary>
		/// Returns early after Close, because m_connected is already 0 and the socket may be
		/// disposed.
		/// </summary>
		private void _ReceiveCallback(IAsyncResult ar)
		{
			if (!IsConnected())
			{
				return;
			}

			try
			{
				SocketError _error;
				int bytesRead = m_socket.EndReceive(ar, out _error);

				// A positive count is queued and the receive re-armed. A count of 0 means the peer
				// ended the stream, which closes the connection apart from the aborted case noted
				// below.
				if (bytesRead > 0)
				{
					// A failed Add means the queue is full because ProcessNetwork has not drained
					// it fast enough. The connection is closed and no further receive is issued.
					if (m_recvQueue.Add(bytesRead, m_recvBuffer) == false)
					{
						if (CSUtils.IsDebug() == true)
							Debug.Log("RecvBuffer overflow");
						Close();
						return;
					}

					m_socket.BeginReceive(m_recvBuffer, 0, RECV_BUFFER_SIZE, SocketFlags.None, ReceiveCallback, this);
				}
				else
				{
					if (CSUtils.IsDebug() == true)
						Debug.Log("else _ReceiveCallback " + GetName() + " bytesRead : " + bytesRead + " error code: "
						          + _error);
					// An aborted receive belongs to the socket closed before a reconnect (.NET hands its
					// result to the new socket's EndReceive instead of throwing), not to this connection.
					if (_error != SocketError.OperationAborted)
						Close();
				}
			}
			catch (ArgumentException ex)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("_ReceiveCallback ArgumentException: " + ex);
			}
			catch (SocketException se)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("_ReceiveCallback SocketException " + se);

				// Every branch falls through to Close. The three peer-side codes only skip the
				// extra logging.
				switch (se.SocketErrorCode)
				{
					case SocketError.ConnectionAborted: // close by the other peer 
					case SocketError.ConnectionReset: // close by the other peer 
					case SocketError.ConnectionRefused:
						break;
					default: // 
						if (CSUtils.IsDebug() == true)
							Debug.Log("recv socket exception: " + se.SocketErrorCode);
						if (CSUtils.IsDebug() == true)
							Debug.Log(se);
						break;
				}

				Close();
			}
			catch (Exception ex)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log(ex);
				Close();
			}
		} 
		
		/// <summary>
		/// On the asynchronous path the packet is appended to the queue, and a send starts only
		/// when the queue held nothing else. Otherwise a send is already in flight, and
		/// _SendCallback will carry these bytes out.
		/// </summary>
		public bool Send(int length, byte[] byteData)
		{
			if (IsConnected() == false)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("1 Send  not connected");
				return false;
			}

			if (IsUsingSychronousSocket() == true)
			{
				if (SendOnSynchronous(length, byteData) == false)
				{
					Close();
					return false;
				}

				return true;
			}

			lock (m_sendLock)
			{
				if (m_sendQueue.Add(length, byteData) == false)
				{
					if (CSUtils.IsDebug() == true)
						Debug.Log("SendBuffer overflow");
					Close();
					return false;
				}

				// start send on the first packet
				int sendBufLength = m_sendQueue.GetLength();

				// For example, an empty queue plus a 20-byte packet gives length 20, which is not
				// greater than 20, so the send starts. With 30 bytes still pending, the length is
				// 50, so it returns.
				if (sendBufLength > length) // all in progress
				{
					return true;
				}

				return StartSend(length);
			}
		} 
		
		/// <summary>
		/// The caller must hold m_sendLock. Peek copies the first length bytes without removing
		/// them, because only _SendCallback removes bytes, and only as many as EndSend reports.
		/// </summary>
		private bool StartSend(int length)
		{
			byte[] buf = new byte[length];
			m_sendQueue.Peek(length, buf);

			try
			{
				m_socket.BeginSend(buf, 0, length, SocketFlags.None, SendCallback, this);
			}
			catch (ObjectDisposedException)
			{
				return false;
			}
			catch (Exception)
			{
				Close();
				return false;
			}

			return true;
		} 
		
		/// <summary>
		/// Writes and flushes on the caller's thread, so the call blocks until the stream accepts
		/// the bytes. Failure returns false, and Send then calls Close.
		/// </summary>
		public bool SendOnSynchronous(int length, byte[] buf)
		{
			if (CSUtils.IsDebug() == true)
				Debug.Log("SendOnSynchronous " + length);

			try
			{
				socket_writer.Write(buf, 0, length);
				socket_writer.Flush();

				return true;
			}
			catch (Exception ex)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("SendOnSynchronous Exception : " + ex);
				return false;
			}
		} 
		
		private void SendCallback(IAsyncResult ar)
		{
			CSConnector2 server = (CSConnector2) ar.AsyncState;
			server._SendCallback(ar);
		} 
		
		/// <summary>
		/// Removes what EndSend reports as sent, then sends everything still queued in one call.
		/// For example, with 50 queued and 20 sent, 30 remain and StartSend(30) follows.
		/// </summary>
		private void _SendCallback(IAsyncResult ar)
		{
			if (!IsConnected())
			{
				return;
			}

			try
			{
				int sendBytes = m_socket.EndSend(ar);
				lock (m_sendLock)
				{
					m_sendQueue.Remove(sendBytes);

					int length = m_sendQueue.GetLength();
					if (length == 0)
					{
						return;
					}

					StartSend(length);
				}
			}
			catch (ArgumentException ex)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("_SendCallback ArgumentException: " + ex);
			}
			catch (Exception ex)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log(ex);
				Close();
			}
		} 
		
		/// <summary>
		/// The disconnect notice comes first and its flag is cleared, so OnDisconnected fires once
		/// per Close, on the caller's thread.
		/// </summary>
		public bool ProcessNetwork()
		{
			if (m_closeCalled == true)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("Call OnDisconnected " + GetName());
				OnDisconnected();
				m_closeCalled = false;
			}

			if (IsConnected() == false)
			{
				return false;
			}

			if (IsUsingSychronousSocket() == true)
			{
				if (ReceiveOnShynchnous() == false)
				{
					Close();
					return false;
				}
			}

			// On the blocking path ReceiveOnShynchnous already parsed once, so this second pass
			// only handles anything still left in the queue.
			ParsingPacket();

			return true;
		} 
		
		/// <summary>
		/// Handles at most 500 packets per call to bound the work done in one ProcessNetwork.
		/// Anything left stays queued for the next call.
		/// </summary>
		protected void ParsingPacket()
		{
			for (int i = 0; i < 500; ++i)
			{
				if (m_recvQueue.GetLength() < PACKETINFO_HEADERSIZE)
				{
					break;
				}

				CPacketBasicInfo basicInfo = new CPacketBasicInfo();
				byte[] headByteArray = new byte[PACKETINFO_HEADERSIZE];
				// The header is only peeked, so a packet whose bytes have not all arrived stays
				// whole in the queue.
				m_recvQueue.Peek(PACKETINFO_HEADERSIZE, headByteArray);

				basicInfo.PacketHeader = headByteArray[0];
				// PacketLength counts the whole packet including the 7-byte header, because Get
				// below removes exactly that many bytes. BitConverter reads in host byte order.
				basicInfo.PacketLength = BitConverter.ToInt16(headByteArray, 1);
				basicInfo.PacketCommanderID = BitConverter.ToInt32(headByteArray, 3);

				// 패킷길이보다 큰면 나중에 처리한다.
				// packetLength보다 짧으면 recv buffer에서 꺼내서 처리한다. 
				if (m_recvQueue.GetLength() < basicInfo.PacketLength)
				{
					break;
				}

				// A negative length passes the completeness check above, because the queued length
				// is at least 7, so it is caught here together with zero.
				if (basicInfo.PacketLength <= 0)
				{
					Debug.Log("Arrived PacketLength == . Close" + basicInfo.PacketLength);
					Close();
					break;
				}

				byte[] fetchbyteArray = new byte[basicInfo.PacketLength];
				m_recvQueue.Get(basicInfo.PacketLength, fetchbyteArray);

				// By this point the packet has already been removed from the queue, so breaking
				// drops it. Parsing resumes with the following bytes on the next call.
				if (basicInfo.PacketHeader < 1 ||
				    basicInfo.PacketHeader >= HANDLER_COUNT)
				{
					if (CSUtils.IsDebug() == true)
						Debug.Log("Invalid header type: " + basicInfo.PacketHeader);
					ResourceMgr.WriteStack();
					break;
				}

				// Each handler receives the full packet, header included, together with its total
				// length.
				m_handlers[basicInfo.PacketHeader]
					(basicInfo.PacketCommanderID, basicInfo.PacketLength, fetchbyteArray);
			}
		} 
		
		//send packet
		protected void SendASCIIString(int varType, string str)
		{
			// Any exception from encoding or packet building is swallowed, and Send's result is
			// not returned, so the caller gets no sign of failure.
			try
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("SendASCIIString ");
				// create string packet

				// encoding
				int packetLength;
				byte[] packetBuf = new byte[VarParser.MAX_PACKETSIZE];
				byte[] strBytes;

				strBytes = VarParser.ASCII.GetBytes(str);

				int strLength = strBytes.Length;

				// The owner type and ID are fixed here and not taken from the caller.
				VarOwnerType OwnerType = 0;
				long OwnerID = 10;
				VarParser.MakeVariableLengthStringPacket(varType, strLength, strBytes,
					out packetLength, packetBuf, OwnerType, OwnerID);

				Send(packetLength, packetBuf);
			}
			catch (Exception)
			{}
		} 
		
		/// <summary>
		/// Encodes with VarParser.ASCII and builds the command packet in a fresh MAX_PACKETSIZE
		/// buffer, which is then passed to Send.
		/// </summary>
		public void SendCommandWithVariableASCIIString(VariableStringPacket_Parameter Param, string str, VarOwnerType OwnerType, long OwnerID)
		{
			int packetLength;
			byte[] packetBuf = new byte[VarParser.MAX_PACKETSIZE];
			byte[] strBytes;

			strBytes = VarParser.ASCII.GetBytes(str);
			int strLength = strBytes.Length;

			VarParser.MakeCommandPacketWithVariableLenString(Param, strLength, strBytes, out packetLength, packetBuf, OwnerType, OwnerID);

			Send(packetLength, packetBuf);
		} 
		
		/// <summary>
		/// UnicodeEncoding.Unicode is UTF-16 little-endian, so strLength is a byte count. For
		/// example, "abc" gives 6 bytes.
		/// </summary>
		public void SendCommandWithVariableUnicodeString(VariableStringPacket_Parameter Param, string str, VarOwnerType OwnerType, long OwnerID)
		{
			int packetLength;
			byte[] packetBuf = new byte[VarParser.MAX_PACKETSIZE];
			Array.Clear(packetBuf, 0, VarParser.MAX_PACKETSIZE);

			byte[] strBytes = new byte[VarParser.PACKETSIZE_256];
			Array.Clear(strBytes, 0, VarParser.PACKETSIZE_256);
			// strBytes is replaced by the encoder output, so the cleared 256-byte array is not the
			// one sent. packetBuf is MAX_PACKETSIZE bytes long.
			strBytes = UnicodeEncoding.Unicode.GetBytes(str);

			int strLength = strBytes.Length;

			VarParser.MakeCommandPacketWithVariableLenString(Param, strLength, strBytes, out packetLength, packetBuf, OwnerType, OwnerID);

			Send(packetLength, packetBuf);
		} 
		
		/// <summary>
		/// Builds the binary packet around datalength bytes of Data in a cleared MAX_PACKETSIZE
		/// buffer and passes it to Send.
		/// </summary>
		public void SendBinaryPacket(VariableStringPacket_Parameter Param, int datalength, byte[] Data, VarOwnerType OwnerType, long OwnerID)
		{
			int packetLength;
			byte[] packetBuf = new byte[VarParser.MAX_PACKETSIZE];
			Array.Clear(packetBuf, 0, VarParser.MAX_PACKETSIZE);

			VarParser.MakeBinaryPacket(Param, datalength, Data, out packetLength, packetBuf, OwnerType, OwnerID);

			Send(packetLength, packetBuf);
		} 
		
		// using serialized packet
		public void SendSerialPacket(PacketCommandID PacketHeader, int datalength, byte[] Data)
		{
			// Builds into the instance-wide SharedOutBuf and not into a new buffer.
			// MakeSerialPacket sets packetLength through ref.
			int packetLength = 0;
			VarParser.MakeSerialPacket((int) PacketHeader, datalength, Data, ref packetLength, SharedOutBuf);
			Send(packetLength, SharedOutBuf);
		}
		
		public void SendCommandOne(PacketCommandID commandID, VarOwnerType OwnerType, long OwnerID)
		{
			// Wraps a single command in a one-element list so that MakeCommandPacket can be
			// reused. Only CommandID is set on the pair.
			List<CommandDataPair> command = new List<CommandDataPair>();

			CommandDataPair pair = new CommandDataPair();
			pair.CommandID = commandID;

			command.Add(pair);

			int packetLength;
			byte[] packetBuf = new byte[VarParser.MAX_PACKETSIZE];
			VarParser.MakeCommandPacket(command, out packetLength, packetBuf, OwnerType, OwnerID);
			Send(packetLength, packetBuf);
		} 
		
		public void SendVarOne(long varID, long Value, VarOwnerType OwnerType, long OwnerID)
		{
			// Passes commander1 as 0 to the full overload.
			SendVarOne(varID, Value, OwnerType, OwnerID, 0);
		} 
		
		public void SendVarOne(long varID, long Value, VarOwnerType OwnerType, long OwnerID,
			int commander1) // IntValues, uint32 commander1)
		{
			List<VarDataPair> vardata = new List<VarDataPair>();

			VarDataPair pair = new VarDataPair();

			pair.Var = varID;
			pair.Value = Value;

			vardata.Add(pair);

			int packetLength;

			byte[] packetBuf = new byte[VarParser.MAX_PACKETSIZE];

			VarParser.MakeDataPacket(vardata, out packetLength, packetBuf, OwnerType,
				OwnerID, commander1);

			Send(packetLength, packetBuf);
		} 
		
		public void SendVar(List<VarDataPair> vardataList, VarOwnerType OwnerType, long OwnerID)
		{
			// Passes commander1 as 0 to the full overload.
			SendVar(vardataList, OwnerType, OwnerID, 0);
		} 
		
		public void SendVar(List<VarDataPair> vardataList, VarOwnerType OwnerType, long OwnerID,
			int commander1) // IntValues, uint32 commander1)
		{
			int packetLength;

			byte[] packetBuf = new byte[VarParser.MAX_PACKETSIZE];

			VarParser.MakeDataPacket(vardataList, out packetLength, packetBuf, OwnerType,
				OwnerID, commander1);


			Send(packetLength, packetBuf);
		} 
		
		//</ send part>

		//<! receive packet processing  from processNetwork.... >
		//<! Packet Read..  >
		protected void OnDataPacket(int PacketCommanderID, int length, byte[] buf)
		{
			// Pairs whose header owner type is 3 are logged as errors and not delivered. Any other
			// owner type sends each pair to OnData in list order.
			VarDataPacketHeaderPart HeadPart;
			List<VarDataPair> _VarDataList;

			_VarDataList = VarParser.ParseDataPacket(length, buf, out HeadPart);

			if (HeadPart.OwnerType == 3)
			{
				Debug.LogError("CatagorieDataSet arrived header: " + PacketCommanderID + " length: " + length);
			}
			else
			{
				for (int i = 0; i < _VarDataList.Count; ++i)
				{
					var dataPair = _VarDataList[i];
					OnData(dataPair.Var, dataPair.Value);
				}
			}
		} 
		

		/// <summary>
		/// Reads a base-128 varint with the low 7 bits first, where a set high bit means more bytes
		/// follow. For example, 0xAC 0x02 gives 44 + (2 &lt;&lt; 7) = 300. There is no length
		/// check, so reading past the array's end throws.
		/// </summary>
		public void ReadVarint64(byte[] buf, ref int index, ref ulong result)
		{
			int shift = 0;
			result = 0;
			for (shift = 0; shift < 64; shift += 7)
			{
				byte b = buf[index++];
				result |= (ulong) (b & 0x7F) << shift;
				if ((b & 0x80) == 0)
				{
					return;
				}
			}
		}
		
		/// <summary>
		/// Same decoding as ReadVarint64, but it returns false if limit is reached before the last
		/// byte. After 10 bytes (shifts 0 to 63) it stops and returns true even if the high bit is
		/// still set.
		/// </summary>
		private bool TryReadVarint64(byte[] buf, int limit, ref int index, ref ulong result)
		{
			result = 0;
			for (int shift = 0; shift < 64; shift += 7)
			{
				if (index >= limit)
				{
					return false;
				}

				byte b = buf[index++];
				result |= (ulong) (b & 0x7F) << shift;
				if ((b & 0x80) == 0)
				{
					return true;
				}
			}

			return true;
		}
		
		protected void OnDataPacket4(int PacketCommanderID, int length, byte[] buf)
		{
			VarDataPacketHeaderPart2 headPart = new VarDataPacketHeaderPart2();

			// 41 is the byte count read before the indicator bytes: 7 (header), 8 (owner ID), 1
			// (owner type), 10 (log pair), 10 (user pair), 2 (base ID), 2 (count) and 1 (indicator
			// size).
			const int fixedPartSize = 41;
			int limit = Math.Min(length, buf.Length);
			if (limit < fixedPartSize)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("OnDataPacket4 packet too short: " + limit);
				return;
			}

			int offset = 0;

			headPart.hbasic.PacketHeader = buf[offset];
			offset += 1;

			headPart.hbasic.PacketLength = BitConverter.ToInt16(buf, offset);
			offset += 2;

			headPart.hbasic.PacketCommanderID = BitConverter.ToInt32(buf, offset);
			offset += 4;

			//part2
			long _OwnerID = (long) BitConverter.ToInt64(buf, offset);
			offset += 8;

			//part3
			byte _OwnerType = buf[offset];
			offset += 1;

			//parse data
			List<VarDataPair> _VarDataList = new List<VarDataPair>();

			//log_oid
			VarDataPair PairLogoid = new VarDataPair();
			PairLogoid.Var = BitConverter.ToInt16(buf, offset);
			offset += 2;
			PairLogoid.Value = BitConverter.ToInt64(buf, offset);
			offset += 8;
			_VarDataList.Add(PairLogoid);

			//user_oid
			VarDataPair PairUseroid = new VarDataPair();
			PairUseroid.Var = BitConverter.ToInt16(buf, offset);
			offset += 2;
			PairUseroid.Value = BitConverter.ToInt64(buf, offset);
			offset += 8;
			_VarDataList.Add(PairUseroid);

			//base id
			short BaseID = BitConverter.ToInt16(buf, offset);
			offset += 2;
			ushort nContentsCount = BitConverter.ToUInt16(buf, offset);
			offset += 2;

			// Owner type 1 pre-fills one zero-valued slot for every content index, so the list
			// always holds 2 + nContentsCount entries. The present values then overwrite slot i +
			// 2.
			if (_OwnerType == 1)
			{
				for (int i = 0; i < nContentsCount; i++)
				{
					VarDataPair PairID = new VarDataPair();
					PairID.Var = BaseID + i;
					PairID.Value = 0;
					_VarDataList.Add(PairID);
				}
			}

			byte indicatorSize = buf[offset];
			offset++;

			// Checks that the indicator bytes fit inside the packet before copying them. Each
			// early return drops the packet without calling OnCatagorieData.
			if (indicatorSize > limit - offset)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("OnDataPacket4 invalid indicator size: " + indicatorSize);
				return;
			}

			byte[] indicator = new byte[indicatorSize];
			Array.Copy(buf, offset, indicator, 0, indicatorSize);
			offset += indicatorSize;

			for (int i = 0; i < nContentsCount; i++)
			{
				// Bit i % 8 of indicator byte i / 8, least significant bit first, marks content i
				// as present. For example, with byte 0x05 and a count of 3, entries 0 and 2 each
				// read a varint.
				int idx = i / 8;
				int bitPos = i % 8;

				// If the indicator holds fewer bytes than the count needs, the higher indices are
				// treated as absent.
				if (idx < indicatorSize && (indicator[idx] & (1 << bitPos)) != 0)
				{
					VarDataPair pair = new VarDataPair();
					pair.Var = BaseID + i;
					ulong result = 0;
					if (TryReadVarint64(buf, limit, ref offset, ref result) == false)
					{
						if (CSUtils.IsDebug() == true)
							Debug.Log("OnDataPacket4 truncated value at index: " + i);
						return;
					}
					pair.Value = (long) result;

					if (_OwnerType == 1)
					{
						_VarDataList[i + 2] = pair;
					}
					else
					{
						// For other owner types, only the present values are appended after the
						// two fixed pairs, each tagged with BaseID + i.
						_VarDataList.Add(pair);
					}
				}
			}

			OnCatagorieData(_VarDataList, _OwnerID);
		} 
		
		protected void OnCommandPacket(int PacketCommanderID, int length, byte[] buf)
		{
			CommandPacketHeaderPart headPart;

			List<CommandDataPair> _CommandList = VarParser.ParseCommandPacket(
				length,
				out headPart,
				buf);

			for (int i = 0; i < _CommandList.Count; ++i)
			{
				var dataPair = _CommandList[i];
				// Every command in the packet is reported with the same owner type and ID, taken
				// from the packet header.
				OnCommand(dataPair.CommandID, (VarOwnerType) headPart.OwnerType, headPart.OwnerID);
			}
		} 
		
		protected void OnVariabelLengthStringPacket(int PacketCommanderID, int length, byte[] buf)
		{
			int legnthStr;
			// The string is parsed into a MAX_PACKETSIZE buffer. legnthStr gives the count of
			// valid bytes, and the whole buffer goes to the callback.
			byte[] str = new byte[VarParser.MAX_PACKETSIZE];
			VariableStringPacketHeaderPart HeadPart;
			VarParser.ParseVariableLengthStringPacket(out HeadPart, out legnthStr,
				str, length, buf);

			OnVariableString(HeadPart.varType, legnthStr, (VarOwnerType) HeadPart.OwnerType, HeadPart.OwnerID, str);
		} 
		
		protected void OnCommandPacketWithVariabelLengthString(int PacketCommanderID, int length, byte[] buf)
		{
			int legnthStr;
			byte[] str = new byte[VarParser.MAX_PACKETSIZE];
			CommandPacketWithVariableLenStringHeaderPart HeadPart;

			// The parser fills the header, string length and string buffer. The callback then gets
			// the valid length together with the full buffer.
			VarParser.ParseCommandPacketWithVariableLenString(out HeadPart, out legnthStr, str, length, buf);

			OnCommandWithVariableLengthString(HeadPart, legnthStr, str);
		} 
		
		protected void OnBinaryPacketWithVariableLength(int PacketCommanderID, int length, byte[] buf)
		{
			int dataLength;
			byte[] data = new byte[VarParser.MAX_PACKETSIZE];
			BinaryPacketHeaderPart HeadPart;

			// The parser fills the header, payload length and data buffer. Only the first
			// dataLength bytes of data are payload.
			VarParser.ParseBinaryPacket(out HeadPart, out dataLength, data, length, buf);

			OnBinaryPacketArrived(HeadPart, dataLength, data);
		} 
		
		protected void OnSerializedPacket(int PacketCommanderID, int length, byte[] arrivedBuf)
		{
			// Strips the serial header. For example, a packet exactly as long as the header gives
			// dataLength 0 and a 1-byte Data array, so the callback never gets an empty array.
			int serialHeaderPartSize = SerialPacketHeaderPart.GetLength();
			int dataLength = length - serialHeaderPartSize;
			int socketBufferSize = dataLength;

			if (socketBufferSize <= 0)
				socketBufferSize = 1;

			byte[] Data = new byte[socketBufferSize];

			if (length >= serialHeaderPartSize)
			{
				if (dataLength > 0)
				{
					Array.Copy(arrivedBuf, SerialPacketHeaderPart.GetLength(), Data, 0, dataLength);
				}

				OnSerializedPacketArrived(PacketCommanderID, dataLength, Data);
			}
			else
			{
				Debug.LogError("Sericalized Packet Error");
			}
		} 
		
		// main callback

		protected virtual void OnData(long Var, long Value)
		{}

		protected virtual void OnIntDataList(long var, List<CommandDataPair> DataList)
		{}
		

		/// <summary>
		/// Gets the list built by OnDataPacket4, whose first two entries are the log and user
		/// pairs, along with the owner ID from that packet.
		/// </summary>
		protected virtual void OnCatagorieData(List<VarDataPair> DataList, long OwnerID)
		{}
		

		/// <summary>
		/// Called once for each command in a command packet.
		/// </summary>
		protected virtual void OnCommand(PacketCommandID CommandID, VarOwnerType type, long OwnerID)
		{}
		

		/// <summary>
		/// buf is the MAX_PACKETSIZE parse buffer, and only its first length bytes are the string.
		/// </summary>
		protected virtual void OnVariableString(int varType, int length, VarOwnerType type, long OwnerID, params byte[] buf)
		{}
		

		protected virtual void OnCommandWithVariableLengthString(CommandPacketWithVariableLenStringHeaderPart
			                                                         HeaderPartPacket, int strLength,
			params byte[] strContents)
		{}
		

		protected virtual void OnBinaryPacketArrived(BinaryPacketHeaderPart HeaderPartPacket, int strLength,
			params byte[] strContents)
		{}
		
		
		/// <summary>
		/// DataBuf always has at least one element, so overrides should rely on dataLength, which
		/// can be 0.
		/// </summary>
		protected virtual void OnSerializedPacketArrived(int a_PacketCommanderID, int dataLength, params byte[] DataBuf)
		{}		

		/// <summary>
		/// The OnDisconnected callback does not fire here. It arrives on the next ProcessNetwork
		/// call.
		/// </summary>
		public virtual void Disconnect()
		{
			Close();
		} 
		
		/// <summary>
		/// Invoked only from ProcessNetwork, after Close has set m_closeCalled, and not from the
		/// socket callbacks.
		/// </summary>
		public virtual void OnDisconnected()
		{}

		/// <summary>
		/// bufLength is the total packet length, including the 7-byte header that buf starts with.
		/// </summary>
		private delegate void PacketHandler(int PacketCommanderID, int bufLength, byte[] buf);
	}
}
