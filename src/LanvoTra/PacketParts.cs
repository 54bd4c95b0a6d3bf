namespace LanvoTra
{
	// Owner of the data in a packet; type-6 packets of owner 1 carry every slot of their range.
	public enum VarOwnerType
	{
		Character = 1,
		THING = 2
	}

	public class VarDataPair
	{
		public long Var;
		public long Value;
	}

	public class CommandDataPair
	{
		public PacketCommandID CommandID;
	}

	// Command id and parameters sent before the string or data of packet types 4 and 5.
	public struct VariableStringPacket_Parameter
	{
		public long commandID;
		public long par1, par2, par3, par4, par5;
	}

	// The 7-byte header of every packet: [u8 type][i16 length with header][i32 command id].
	public struct CPacketBasicInfo
	{
		public byte PacketHeader;
		public short PacketLength;
		public int PacketCommanderID;
	}

	// Types 1-5 follow the header with [i64 OwnerID][u8 OwnerType], as type 6 does.
	public struct VarDataPacketHeaderPart
	{
		public long OwnerID;
		public byte OwnerType;
		public int commander1;
	}

	public struct VarDataPacketHeaderPart2
	{
		public CPacketBasicInfo hbasic;
	}

	public struct CommandPacketHeaderPart
	{
		public long OwnerID;
		public byte OwnerType;
	}

	public struct VariableStringPacketHeaderPart
	{
		public long OwnerID;
		public byte OwnerType;
		public int varType;
	}

	public struct CommandPacketWithVariableLenStringHeaderPart
	{
		public long OwnerID;
		public byte OwnerType;
		public VariableStringPacket_Parameter Param;
	}

	public struct BinaryPacketHeaderPart
	{
		public long OwnerID;
		public byte OwnerType;
		public VariableStringPacket_Parameter Param;
	}

	// Type 7 has the basic header only; its body follows at once.
	public struct SerialPacketHeaderPart
	{
		public static int GetLength()
		{
			return 7;
		}
	}
}
