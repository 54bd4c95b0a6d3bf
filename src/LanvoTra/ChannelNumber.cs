namespace LanvoTra
{
	// Sent as the channel id: whispers go on 999 (CSGameConnector.SendChattingNew), the own guild's
	// chat comes back as 1000000 (CSChatManager.OnReceiveChat).
	public enum ChannelNumber
	{
		NORMAL,
		GUILD = 1000000,
		WHISPER = 999,
		NATION,
		AREA,
		DUNGEON,
		GM,
		WORLD,
		SYSTEM,
		ALL
	}
}
