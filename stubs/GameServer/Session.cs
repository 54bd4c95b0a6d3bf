// Stand-in for the game's servers: one client connection (login or game), its requests and the
// helpers handlers answer with, all through the client's own codec (VarParser, COutputBuffer, CInputBuffer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using DralaTec;
using LanvoTra;

public sealed class Session
{
	public readonly StandInServer Server;
	readonly NetworkStream m_Stream;
	readonly string m_Name;
	// The player of this connection, set by the game login.
	public long Aid;
	// The request answered before the one in hand.
	public Request Previous;

	internal Session(StandInServer server, TcpClient client, string kind)
	{
		Server = server;
		m_Stream = client.GetStream();
		// Each packet leaves at once, as a game server's do: no wait for the last one's acknowledgement.
		client.NoDelay = true;
		m_Name = "[" + kind + " " + client.Client.RemoteEndPoint + "]";
	}

	public JsonObject Player => Server.Player(Aid);
	public override string ToString() => m_Name;

	// Reads packets ([u8 type][i16 length][i32 id] ...) until the client closes the connection.
	internal void Run()
	{
		byte[] buf = new byte[4 * VarParser.MAX_PACKETSIZE];
		int have = 0, n;
		while ((n = m_Stream.Read(buf, have, buf.Length - have)) > 0)
		{
			have += n;
			int off = 0;
			while (have - off >= 7)
			{
				int length = BitConverter.ToInt16(buf, off + 1);
				if (length < 7)
				{
					Console.WriteLine(this + " bad packet length " + length + ", input dropped");
					off = have;
					break;
				}
				if (have - off < length)
					break;
				byte[] packet = new byte[length];
				Array.Copy(buf, off, packet, 0, length);
				off += length;
				Request r = new Request(packet);
				Server.Dispatch(this, r);
				Previous = r;
			}
			Array.Copy(buf, off, buf, 0, have - off);
			have -= off;
		}
	}

	void Send(byte[] packet, int length, string what)
	{
		lock (m_Stream)
			m_Stream.Write(packet, 0, length);
		Console.WriteLine(this + " -> " + what);
	}

	// What send sends, after delay, as a request is answered (under the server's lock); a connection closed meanwhile
	// gets nothing.
	public void Later(TimeSpan delay, Action send) => Task.Delay(delay).ContinueWith(t =>
	{
		lock (Server)
		{
			try { send(); }
			catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
		}
	});

	// Type 7: the id and a body written by write.
	public void SendSerial(PacketCommandID id, Action<COutputBuffer> write = null)
	{
		byte[] body = new byte[VarParser.MAX_PACKETSIZE], packet = new byte[VarParser.MAX_PACKETSIZE];
		COutputBuffer op = new COutputBuffer(body);
		write?.Invoke(op);
		int length = 0;
		VarParser.MakeSerialPacket((int)id, op.Length(), body, ref length, packet);
		Send(packet, length, Request.Name(id));
	}

	// Type 1: var/value pairs, which the client keeps in GlobalVar.
	public void SendData(params (long Var, long Value)[] pairs)
	{
		byte[] packet = new byte[VarParser.MAX_PACKETSIZE];
		VarParser.MakeDataPacket(Pairs(pairs), out int length, packet, VarOwnerType.Character, Aid, 0);
		Send(packet, length, "data " + string.Join(" ", pairs.Select(p => p.Var + "=" + p.Value)));
	}

	// Type 2: a command; its arguments go first as data in GlobalVar slots 17, 18, ... where OnCommand pops them.
	public void SendCommand(PacketCommandID id, params long[] args)
	{
		if (args.Length > 0)
			SendData(args.Select((a, i) => ((long)17 + i, a)).ToArray());
		byte[] packet = new byte[VarParser.MAX_PACKETSIZE];
		VarParser.MakeCommandPacket(new List<CommandDataPair> { new CommandDataPair { CommandID = id } }, out int length, packet, VarOwnerType.Character, Aid);
		Send(packet, length, "command " + Request.Name(id));
	}

	// Type 5: binary data under a numeric command id (41 server time, 126 server list, ...).
	public void SendBinary(long commandID, byte[] data, long par1 = 0, long par2 = 0)
	{
		byte[] packet = new byte[VarParser.MAX_PACKETSIZE];
		VariableStringPacket_Parameter param = new VariableStringPacket_Parameter { commandID = commandID, par1 = par1, par2 = par2 };
		VarParser.MakeBinaryPacket(param, data.Length, data, out int length, packet, VarOwnerType.Character, Aid);
		Send(packet, length, "binary " + commandID + " (" + data.Length + " bytes)");
	}

	// Type 4: a command with a byte string under a numeric command id (218 a battle action, ...).
	public void SendCommandString(long commandID, byte[] data, long par1 = 0, long par2 = 0)
	{
		byte[] packet = new byte[VarParser.MAX_PACKETSIZE];
		VariableStringPacket_Parameter param = new VariableStringPacket_Parameter { commandID = commandID, par1 = par1, par2 = par2 };
		VarParser.MakeCommandPacketWithVariableLenString(param, data.Length, data, out int length, packet, VarOwnerType.Character, Aid);
		Send(packet, length, "command string " + commandID + " (" + data.Length + " bytes)");
	}

	// Type 6: a category (two pairs naming what the data belongs to) and its data, for the player Aid
	// (or owner: another player's data, which the client keeps apart).
	public void SendCategory((long Var, long Value) first, (long Var, long Value) second, IEnumerable<(long Var, long Value)> data, long owner = 0)
	{
		byte[] packet = new byte[VarParser.MAX_PACKETSIZE];
		List<VarDataPair> list = Pairs(new[] { first, second }.Concat(data));
		VarParser.MakeDataPacket4(list, out int length, packet, VarOwnerType.THING, owner != 0 ? owner : Aid);
		Send(packet, length, "category " + first.Var + "=" + first.Value + " " + second.Var + "=" + second.Value + " (" + (list.Count - 2) + " vars)");
	}

	// A record of the nation ({"id", "vars"}) under its kind's id var (CommanderVariable.COMMANDER_EID, ...).
	public void SendNationRecord(int eid, JsonNode record, JsonNode player = null)
	{
		long id = (long)record["id"];
		player ??= Player;
		SendCategory((NationVariable.NATION_EID, (long)player["nation"]["id"]), (eid, id), new[] { ((long)eid, id) }.Concat(Vars(record)), (long)player["aid"]);
	}

	public void SendError(string text, long value1 = 0, long value2 = 0) =>
		SendSerial(PacketCommandID.PCCOMMAND_GC_ERROR_MESSAGE_PAR3, o => { o.WriteASCIIString(text); o.WriteVariant64(value1); o.WriteVariant64(value2); });

	// Type 5 id 41 (server time) or 42 (standard time): the time now as 8 little-endian i16
	// (year, month, day of week, day, hour, minute, second, milliseconds).
	public void SendTime(long commandID)
	{
		DateTime t = DateTime.Now;
		byte[] data = new[] { t.Year, t.Month, (int)t.DayOfWeek, t.Day, t.Hour, t.Minute, t.Second, t.Millisecond }.SelectMany(v => BitConverter.GetBytes((short)v)).ToArray();
		SendBinary(commandID, data);
	}

	// The "vars" of a record of the player data file as (var, value) pairs.
	public static IEnumerable<(long Var, long Value)> Vars(JsonNode record) =>
		((JsonObject)record["vars"] ?? new JsonObject()).Select(kv => (long.Parse(kv.Key), (long)kv.Value));

	static List<VarDataPair> Pairs(IEnumerable<(long Var, long Value)> pairs) =>
		pairs.Select(p => new VarDataPair { Var = p.Var, Value = p.Value }).ToList();
}

// One request as the client sent it: type, id, and the body the codec parsed out of it.
public sealed class Request
{
	public readonly int Type;
	public readonly long Id;
	public readonly byte[] Body;
	public readonly List<VarDataPair> Pairs;
	public readonly VariableStringPacket_Parameter Param;
	public readonly long OwnerID;
	// Reads the body's fields in order.
	public readonly CInputBuffer In;

	internal Request(byte[] p)
	{
		Type = p[0];
		Id = BitConverter.ToInt32(p, 3);
		int length = p.Length, n = length - 7;
		Body = new byte[VarParser.MAX_PACKETSIZE];
		switch (Type)
		{
			case 1:
				Pairs = VarParser.ParseDataPacket(length, p, out VarDataPacketHeaderPart h1);
				OwnerID = h1.OwnerID;
				Id = Pairs.Count > 0 ? Pairs[0].Var : 0;
				n = 0;
				break;
			case 4:
				VarParser.ParseCommandPacketWithVariableLenString(out CommandPacketWithVariableLenStringHeaderPart h4, out n, Body, length, p);
				Param = h4.Param;
				OwnerID = h4.OwnerID;
				break;
			case 5:
				VarParser.ParseBinaryPacket(out BinaryPacketHeaderPart h5, out n, Body, length, p);
				Param = h5.Param;
				OwnerID = h5.OwnerID;
				break;
			default:
				Array.Copy(p, 7, Body, 0, n);
				break;
		}
		Array.Resize(ref Body, n);
		In = new CInputBuffer(Body, 0);
	}

	public long Key => MakeKey(Type, Id);
	internal static long MakeKey(int type, long id) => (long)type << 32 | (uint)id;
	internal static string Name(PacketCommandID id) => Enum.IsDefined(id) ? id + "(" + (int)id + ")" : ((int)id).ToString();
	public override string ToString() => (Type == 7 ? Name((PacketCommandID)Id) : "type " + Type + " id " + Id) + " (" + Body.Length + " bytes)";
}
