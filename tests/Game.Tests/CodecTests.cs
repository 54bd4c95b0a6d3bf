/*
 * Round-trip tests for the packet codec. Each test builds a packet with VarParser's Make methods,
 * or a COutputBuffer body for serialized packets, and hands the bytes to a fresh Probe. Probe
 * pushes them onto CSConnector2's private receive queue and calls ParsingPacket. The overridden
 * callbacks record each arrival in Got, so a single Assert.Equal checks both the decoded values
 * and their order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using DralaTec;
using LanvoTra;
using Xunit;

namespace Game.Tests
{
	// Packets made with the game's VarParser and COutputBuffer are fed to CSConnector2's own receive
	// queue and parsed by its ParsingPacket and packet handlers; the callbacks must see what was sent.
	public class CodecTests
	{
		/// <summary>
		/// Turns every connector callback into one object[] in Got, in the order the callbacks
		/// fire.
		/// </summary>
		class Probe : CSConnector2
		{
			/// <summary>
			/// Element types follow each callback's parameters, so expected arrays must use the
			/// same boxed types: OnData stores longs, which is why the tests write 9L rather than
			/// 9.
			/// </summary>
			public readonly List<object[]> Got = new List<object[]>();

			public Probe()
			{
				// Runs once per Probe, so each test starts from a freshly initialised connector
				// and an empty Got.
				Init();
			}

			public void Receive(byte[] buf, int length)
			{
				// The queue field is non-public, so it is reached by reflection. If the name stops
				// matching, GetField returns null and the next line throws.
				FieldInfo queue = typeof(CSConnector2).GetField("m_recvQueue", BindingFlags.NonPublic | BindingFlags.Instance);
				((PacketQueue2)queue.GetValue(this)).Add(length, buf);
				// The tests read Got as soon as Receive returns, so the parsed packets must have
				// been dispatched to the overrides by then.
				ParsingPacket();
			}

			static byte[] Part(byte[] buf, int length)
			{
				// Handlers may get a buffer longer than the payload. Copying exactly length bytes
				// gives an array that xUnit compares element by element with the sent bytes.
				return buf.AsSpan(0, length).ToArray();
			}

			protected override void OnData(long Var, long Value) { Got.Add(new object[] { Var, Value }); }
			protected override void OnCommand(PacketCommandID CommandID, VarOwnerType type, long OwnerID) { Got.Add(new object[] { CommandID, type, OwnerID }); }
			protected override void OnVariableString(int varType, int length, VarOwnerType type, long OwnerID, params byte[] buf) { Got.Add(new object[] { varType, type, OwnerID, Part(buf, length) }); }
			/// <summary>
			/// The leading 4 here and 5 below tell the two header-carrying handlers apart; they
			/// match ParameterPacket's type argument.
			/// </summary>
			protected override void OnCommandWithVariableLengthString(CommandPacketWithVariableLenStringHeaderPart head, int length, params byte[] buf) { Got.Add(new object[] { 4, head.Param, (VarOwnerType)head.OwnerType, head.OwnerID, Part(buf, length) }); }
			protected override void OnBinaryPacketArrived(BinaryPacketHeaderPart head, int length, params byte[] buf) { Got.Add(new object[] { 5, head.Param, (VarOwnerType)head.OwnerType, head.OwnerID, Part(buf, length) }); }
			protected override void OnSerializedPacketArrived(int id, int length, params byte[] buf) { Got.Add(new object[] { id, Part(buf, length) }); }
			/// <summary>
			/// The expected order in CategoryPacket differs from the order its list was built in,
			/// so entries follow the order of the list as the parser delivers it.
			/// </summary>
			protected override void OnCatagorieData(List<VarDataPair> DataList, long OwnerID)
			{
				foreach (VarDataPair pair in DataList)
					Got.Add(new object[] { pair.Var, pair.Value, OwnerID });
			}
		}

		static VarDataPair Pair(long var, long value)
		{
			return new VarDataPair { Var = var, Value = value };
		}

		static Probe Receive(byte[] buf, int length)
		{
			// A new Probe for each packet keeps callbacks from other tests out of Got.
			Probe probe = new Probe();
			probe.Receive(buf, length);
			return probe;
		}

		[Fact]
		public void DataPacket()
		{
			byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
			VarParser.MakeDataPacket(new List<VarDataPair> { Pair(CommanderVariable.PUBILC_AID, 123456789012L), Pair(VarParser.VARIANT_USERAUTHCODE, -7) }, out int length, buf, VarOwnerType.Character, 42, 3);
			// OnData reports only Var and Value, so the owner type, 42 and 3 passed to
			// MakeDataPacket are not checked here.
			Assert.Equal(new[] { new object[] { 9L, 123456789012L }, new object[] { 10L, -7L } }, Receive(buf, length).Got);
		}

		[Fact]
		public void CommandPacket()
		{
			byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
			List<CommandDataPair> commands = new List<CommandDataPair> { new CommandDataPair { CommandID = PacketCommandID.PCCOMMAND_GC_LOAD }, new CommandDataPair { CommandID = PacketCommandID.PCCOMMAND_CG_REQ_HARVEST_BIN } };
			VarParser.MakeCommandPacket(commands, out int length, buf, VarOwnerType.THING, 42);
			Assert.Equal(new[] { new object[] { PacketCommandID.PCCOMMAND_GC_LOAD, VarOwnerType.THING, 42L }, new object[] { (PacketCommandID)313, VarOwnerType.THING, 42L } }, Receive(buf, length).Got);
		}

		[Fact]
		public void VariableLengthStringPacket()
		{
			byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
			byte[] str = VarParser.ASCII.GetBytes("notice");
			VarParser.MakeVariableLengthStringPacket(7, str.Length, str, out int length, buf, VarOwnerType.Character, -1);
			Assert.Equal(new[] { new object[] { 7, VarOwnerType.Character, -1L, str } }, Receive(buf, length).Got);
		}

		[Theory]
		[InlineData(4)]
		[InlineData(5)]
		public void ParameterPacket(int type)
		{
			byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
			byte[] data = Encoding.Unicode.GetBytes("채널 1");
			// The whole parameter object is compared with head.Param, so every field set here,
			// including long.MaxValue and -2, must survive the header round trip.
			VariableStringPacket_Parameter param = new VariableStringPacket_Parameter { commandID = 126, par1 = 1, par3 = long.MaxValue, par5 = -2 };
			int length;
			if (type == 4)
				VarParser.MakeCommandPacketWithVariableLenString(param, data.Length, data, out length, buf, VarOwnerType.THING, 5);
			else
				VarParser.MakeBinaryPacket(param, data.Length, data, out length, buf, VarOwnerType.THING, 5);
			Assert.Equal(new[] { new object[] { type, param, VarOwnerType.THING, 5L, data } }, Receive(buf, length).Got);
		}

		[Fact]
		public void CategoryPacket()
		{
			byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
			List<VarDataPair> list = new List<VarDataPair> { Pair(NationVariable.NATION_EID, 1), Pair(CommanderVariable.COMMANDER_EID, 77), Pair(120, 300), Pair(103, 5), Pair(109, -1) };
			VarParser.MakeDataPacket4(list, out int length, buf, VarOwnerType.THING, 42);
			Assert.Equal(new[] { new object[] { 302L, 1L, 42L }, new object[] { 102L, 77L, 42L }, new object[] { 103L, 5L, 42L }, new object[] { 109L, -1L, 42L }, new object[] { 120L, 300L, 42L } }, Receive(buf, length).Got);
		}

		[Fact]
		public void SerialPacket()
		{
			byte[] data = new byte[VarParser.PACKETSIZE_256];
			COutputBuffer op = new COutputBuffer(data);
			op.WriteVariant64(-3);
			op.WriteVariant32(300);
			op.WriteASCIIString("id");
			op.WriteUnicodeString("이름");
			op.WriteFloat(1.5f);
			byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
			int length = 0;
			// op.Length() is the count of bytes written, so only that prefix of data goes into the
			// packet.
			VarParser.MakeSerialPacket((int)PacketCommandID.PCOMMAND_LC_REQUEST_LOGIN_OK, op.Length(), data, ref length, buf);
			object[] got = Assert.Single(Receive(buf, length).Got);
			Assert.Equal((int)PacketCommandID.PCOMMAND_LC_REQUEST_LOGIN_OK, got[0]);
			byte[] body = (byte[])got[1];
			CInputBuffer ip = new CInputBuffer(body, 0);
			Assert.Equal(-3L, ip.ReadVarint64());
			Assert.Equal(300, ip.ReadVarint32());
			Assert.Equal("id", ip.ReadAsciiString());
			Assert.Equal("이름", ip.ReadUnicodeString());
			Assert.Equal(1.5f, ip.Readfloat());
			// Reading ends exactly at the body's end, so the body holds no bytes beyond the five
			// written values.
			Assert.Equal(body.Length, ip.Length());
		}

		[Fact]
		public void NegativeVarint()
		{
			byte[] buf = new byte[16];
			COutputBuffer op = new COutputBuffer(buf);
			op.WriteVariant64(-2);
			// -2 is sign-extended to 64 bits. At 7 bits per varint byte that needs ceil(64/7) = 10
			// bytes.
			Assert.Equal(10, op.Length());
			Assert.Equal(-2L, new CInputBuffer(buf, 0).ReadVarint64());
			int index = 0;
			ulong result = 0;
			// The connector's own reader must agree with CInputBuffer: the ulong cast back to long
			// gives -2, and index moves past all 10 bytes.
			new Probe().ReadVarint64(buf, ref index, ref result);
			Assert.Equal(-2L, (long)result);
			Assert.Equal(10, index);
		}

		[Fact]
		public void PacketAtSizeLimit()
		{
			// The payload is sized so that header plus payload fills VarParser.MAX_PACKETSIZE. The
			// seeded Random(1) makes the bytes the same on every run.
			byte[] data = new byte[VarParser.MAX_PACKETSIZE - SerialPacketHeaderPart.GetLength()];
			new Random(1).NextBytes(data);
			byte[] buf = new byte[VarParser.MAX_PACKETSIZE];
			int length = 0;
			VarParser.MakeSerialPacket(1000, data.Length, data, ref length, buf);
			// The packet's length is expected to reach short.MaxValue, the largest value a signed
			// 16-bit length can hold.
			Assert.Equal(short.MaxValue, length);
			Assert.Equal(new[] { new object[] { 1000, data } }, Receive(buf, length).Got);
		}
	}
}
