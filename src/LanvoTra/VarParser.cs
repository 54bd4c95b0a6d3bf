using System;
using System.Collections.Generic;
using System.Text;
using DralaTec;

namespace LanvoTra
{
	/// <summary>
	/// Makes and parses packets. Each starts with the 7-byte header CSConnector2 reads: [u8 type]
	/// [i16 length with header][i32 command id], little-endian. Types 1-5 go on with [i64 OwnerID]
	/// [u8 OwnerType] (as type 6 does) and then:
	/// 1 data: [i32 commander1], then (varint var, varint value) pairs to the end;
	/// 2 commands: an i32 command id each, to the end;
	/// 3 string: [i32 varType], then the string bytes to the end;
	/// 4 command with string, 5 binary: the parameter as 6 i64 (commandID, par1..par5), then the
	/// bytes to the end.
	/// Type 6 is laid out as CSConnector2.OnDataPacket4 reads it; type 7 is the header and the body.
	/// </summary>
	public static class VarParser
	{
		public const int MAX_PACKETSIZE = short.MaxValue;
		public const int PACKETSIZE_64 = 64, PACKETSIZE_128 = 128, PACKETSIZE_256 = 256, PACKETSIZE_1024 = 1024;
		// GlobalVar key of the auth code the login server sends; guild member var of the guild-war score.
		public const int VARIANT_USERAUTHCODE = 10, GM_GWAR_SCORE = 18116;
		public static readonly Encoding ASCII = Encoding.ASCII;

		public static void MakeSerialPacket(int PacketHeader, int datalength, byte[] Data, ref int packetLength, byte[] packetBuf)
		{
			if (datalength > 0)
				Array.Copy(Data, 0, packetBuf, 7, datalength);
			packetLength = Header(packetBuf, 7, PacketHeader, 7 + datalength);
		}

		public static void MakeDataPacket(List<VarDataPair> DataList, out int packetLength, byte[] packetBuf, VarOwnerType OwnerType, long OwnerID, int commander1)
		{
			Owner(packetBuf, OwnerType, OwnerID);
			BitConverter.GetBytes(commander1).CopyTo(packetBuf, 16);
			COutputBuffer op = new COutputBuffer(packetBuf, 20);
			foreach (VarDataPair pair in DataList)
			{
				op.WriteVariant64(pair.Var);
				op.WriteVariant64(pair.Value);
			}
			packetLength = Header(packetBuf, 1, 0, 20 + op.Length());
		}

		public static List<VarDataPair> ParseDataPacket(int length, byte[] buf, out VarDataPacketHeaderPart HeadPart)
		{
			HeadPart = new VarDataPacketHeaderPart();
			HeadPart.OwnerID = BitConverter.ToInt64(buf, 7);
			HeadPart.OwnerType = buf[15];
			HeadPart.commander1 = BitConverter.ToInt32(buf, 16);
			List<VarDataPair> list = new List<VarDataPair>();
			CInputBuffer ip = new CInputBuffer(buf, 20);
			while (20 + ip.Length() < length)
			{
				VarDataPair pair = new VarDataPair();
				pair.Var = ip.ReadVarint64();
				pair.Value = ip.ReadVarint64();
				list.Add(pair);
			}
			return list;
		}

		public static void MakeCommandPacket(List<CommandDataPair> CommandList, out int packetLength, byte[] packetBuf, VarOwnerType OwnerType, long OwnerID)
		{
			Owner(packetBuf, OwnerType, OwnerID);
			int offset = 16;
			foreach (CommandDataPair pair in CommandList)
			{
				BitConverter.GetBytes((int)pair.CommandID).CopyTo(packetBuf, offset);
				offset += 4;
			}
			packetLength = Header(packetBuf, 2, 0, offset);
		}

		public static List<CommandDataPair> ParseCommandPacket(int length, out CommandPacketHeaderPart headPart, byte[] buf)
		{
			headPart = new CommandPacketHeaderPart();
			headPart.OwnerID = BitConverter.ToInt64(buf, 7);
			headPart.OwnerType = buf[15];
			List<CommandDataPair> list = new List<CommandDataPair>();
			for (int offset = 16; offset + 4 <= length; offset += 4)
			{
				CommandDataPair pair = new CommandDataPair();
				pair.CommandID = (PacketCommandID)BitConverter.ToInt32(buf, offset);
				list.Add(pair);
			}
			return list;
		}

		public static void MakeVariableLengthStringPacket(int varType, int strLength, byte[] strBytes, out int packetLength, byte[] packetBuf, VarOwnerType OwnerType, long OwnerID)
		{
			Owner(packetBuf, OwnerType, OwnerID);
			BitConverter.GetBytes(varType).CopyTo(packetBuf, 16);
			Array.Copy(strBytes, 0, packetBuf, 20, strLength);
			packetLength = Header(packetBuf, 3, varType, 20 + strLength);
		}

		public static void ParseVariableLengthStringPacket(out VariableStringPacketHeaderPart HeadPart, out int strLength, byte[] str, int length, byte[] buf)
		{
			HeadPart = new VariableStringPacketHeaderPart();
			HeadPart.OwnerID = BitConverter.ToInt64(buf, 7);
			HeadPart.OwnerType = buf[15];
			HeadPart.varType = BitConverter.ToInt32(buf, 16);
			strLength = length - 20;
			Array.Copy(buf, 20, str, 0, strLength);
		}

		public static void MakeCommandPacketWithVariableLenString(VariableStringPacket_Parameter Param, int strLength, byte[] strBytes, out int packetLength, byte[] packetBuf, VarOwnerType OwnerType, long OwnerID)
		{
			packetLength = MakeParamPacket(4, Param, strLength, strBytes, packetBuf, OwnerType, OwnerID);
		}

		public static void ParseCommandPacketWithVariableLenString(out CommandPacketWithVariableLenStringHeaderPart HeadPart, out int strLength, byte[] str, int length, byte[] buf)
		{
			HeadPart = new CommandPacketWithVariableLenStringHeaderPart();
			HeadPart.OwnerID = BitConverter.ToInt64(buf, 7);
			HeadPart.OwnerType = buf[15];
			HeadPart.Param = ParseParam(buf);
			strLength = length - 64;
			Array.Copy(buf, 64, str, 0, strLength);
		}

		public static void MakeBinaryPacket(VariableStringPacket_Parameter Param, int datalength, byte[] Data, out int packetLength, byte[] packetBuf, VarOwnerType OwnerType, long OwnerID)
		{
			packetLength = MakeParamPacket(5, Param, datalength, Data, packetBuf, OwnerType, OwnerID);
		}

		public static void ParseBinaryPacket(out BinaryPacketHeaderPart HeadPart, out int dataLength, byte[] data, int length, byte[] buf)
		{
			HeadPart = new BinaryPacketHeaderPart();
			HeadPart.OwnerID = BitConverter.ToInt64(buf, 7);
			HeadPart.OwnerType = buf[15];
			HeadPart.Param = ParseParam(buf);
			dataLength = length - 64;
			Array.Copy(buf, 64, data, 0, dataLength);
		}

		/// <summary>
		/// Type 6: DataList[0] and [1] are the category pairs, sent as (i16 var, i64 value). The other
		/// pairs go as [i16 BaseID][u16 count][u8 bitmap size][bitmap], bit i (low bit first) set for
		/// each var BaseID + i present, then one varint value per set bit in var order.
		/// </summary>
		public static void MakeDataPacket4(List<VarDataPair> DataList, out int packetLength, byte[] packetBuf, VarOwnerType OwnerType, long OwnerID)
		{
			Owner(packetBuf, OwnerType, OwnerID);
			for (int i = 0; i < 2; i++)
			{
				BitConverter.GetBytes((short)DataList[i].Var).CopyTo(packetBuf, 16 + i * 10);
				BitConverter.GetBytes(DataList[i].Value).CopyTo(packetBuf, 18 + i * 10);
			}
			SortedDictionary<long, long> values = new SortedDictionary<long, long>();
			for (int i = 2; i < DataList.Count; i++)
				values[DataList[i].Var] = DataList[i].Value;
			long baseID = 0;
			int count = 0;
			foreach (long id in values.Keys)
			{
				if (count == 0)
					baseID = id;
				count = (int)(id - baseID + 1);
			}
			int indicatorSize = (count + 7) / 8;
			BitConverter.GetBytes((short)baseID).CopyTo(packetBuf, 36);
			BitConverter.GetBytes((ushort)count).CopyTo(packetBuf, 38);
			packetBuf[40] = (byte)indicatorSize;
			Array.Clear(packetBuf, 41, indicatorSize);
			COutputBuffer op = new COutputBuffer(packetBuf, 41 + indicatorSize);
			foreach (KeyValuePair<long, long> pair in values)
			{
				int i = (int)(pair.Key - baseID);
				packetBuf[41 + i / 8] |= (byte)(1 << (i % 8));
				op.WriteVariant64(pair.Value);
			}
			packetLength = Header(packetBuf, 6, 0, 41 + indicatorSize + op.Length());
		}

		private static int MakeParamPacket(int type, VariableStringPacket_Parameter Param, int dataLength, byte[] data, byte[] buf, VarOwnerType OwnerType, long OwnerID)
		{
			Owner(buf, OwnerType, OwnerID);
			long[] pars = { Param.commandID, Param.par1, Param.par2, Param.par3, Param.par4, Param.par5 };
			for (int i = 0; i < pars.Length; i++)
				BitConverter.GetBytes(pars[i]).CopyTo(buf, 16 + i * 8);
			Array.Copy(data, 0, buf, 64, dataLength);
			return Header(buf, type, (int)Param.commandID, 64 + dataLength);
		}

		private static VariableStringPacket_Parameter ParseParam(byte[] buf)
		{
			VariableStringPacket_Parameter Param = new VariableStringPacket_Parameter();
			Param.commandID = BitConverter.ToInt64(buf, 16);
			Param.par1 = BitConverter.ToInt64(buf, 24);
			Param.par2 = BitConverter.ToInt64(buf, 32);
			Param.par3 = BitConverter.ToInt64(buf, 40);
			Param.par4 = BitConverter.ToInt64(buf, 48);
			Param.par5 = BitConverter.ToInt64(buf, 56);
			return Param;
		}

		private static void Owner(byte[] buf, VarOwnerType OwnerType, long OwnerID)
		{
			BitConverter.GetBytes(OwnerID).CopyTo(buf, 7);
			buf[15] = (byte)OwnerType;
		}

		// Writes the 7-byte header; returns the packet length.
		private static int Header(byte[] buf, int type, int commandID, int length)
		{
			buf[0] = (byte)type;
			BitConverter.GetBytes((short)length).CopyTo(buf, 1);
			BitConverter.GetBytes(commandID).CopyTo(buf, 3);
			return length;
		}
	}
}
