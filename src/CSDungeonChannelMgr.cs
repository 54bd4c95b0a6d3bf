using System.Collections.Generic;
using LanvoTra;

/// <summary>
/// Dungeon party channels announced by the server, with their members in order of entry.
/// </summary>
public class CSDungeonChannelMgr
{
	public class DunChannelInfo
	{
		public long channelID;
		public long LeaderAID;
		public long password;
		public long dungeonID;
		public string channelName;
		public List<long> UserList = new List<long>();
	}

	private static CSDungeonChannelMgr _instance;

	public static CSDungeonChannelMgr Instance
	{
		get
		{
			if (_instance == null)
				_instance = new CSDungeonChannelMgr();
			return _instance;
		}
	}

	private Dictionary<long, DunChannelInfo> m_DicChannel = new Dictionary<long, DunChannelInfo>();

	public bool FindChannelInfo_Dun(long a_ChannelID, out DunChannelInfo a_Info)
	{
		return m_DicChannel.TryGetValue(a_ChannelID, out a_Info);
	}

	/// <summary>
	/// A channel announced again replaces the old entry but keeps its members.
	/// </summary>
	public void AddChannelInfo_Dun(DunChannelInfo a_Info)
	{
		DunChannelInfo old;
		if (m_DicChannel.TryGetValue(a_Info.channelID, out old))
			a_Info.UserList = old.UserList;
		m_DicChannel[a_Info.channelID] = a_Info;
	}

	public void DeleteChannelInfo_Dun(DunChannelInfo a_Info)
	{
		m_DicChannel.Remove(a_Info.channelID);
	}

	/// <summary>
	/// The channel's member list as the server sends it: the AIDs are the values of the pairs.
	/// </summary>
	public void UpdateDunUserList(List<VarDataPair> a_DataList, long a_ChannelID)
	{
		DunChannelInfo info;
		if (!m_DicChannel.TryGetValue(a_ChannelID, out info))
		{
			info = new DunChannelInfo();
			info.channelID = a_ChannelID;
			m_DicChannel.Add(a_ChannelID, info);
		}

		info.UserList.Clear();
		for (int i = 0; i < a_DataList.Count; i++)
		{
			if (a_DataList[i].Value > 0 && !info.UserList.Contains(a_DataList[i].Value))
				info.UserList.Add(a_DataList[i].Value);
		}
	}
}
