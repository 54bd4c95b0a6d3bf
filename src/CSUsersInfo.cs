/*
 * Caches per-account profile fields in a Hashtable keyed by AID. Separate update calls fill the
 * name, level, guild, office and online fields, and an entry is created on first update. A name
 * lookup with the "USER_NAME" selector returns the cached name. If the name is not cached, it asks
 * CSGameConnector for the user info and returns an empty string until an update stores it. Level
 * and notice lookups skip this cache and read CSPlayer's player info instead.
 */
using System;
using System.Collections;

using LanvoTra;
using LanvoTra.PlayerData;

public class CSUsersInfo 
{
	/// <summary>
	/// Numeric fields start at 0 and PlayerName stays null until a name update sets it. An entry
	/// created only by UpdateGuildInfoAndPublicOffice therefore has a null name.
	/// </summary>
	public  class USER_INFO : InventoryBase
	{
		private string _playerName;
		private long _playerLevel;
		private long _publicOffice;
		private long _provinceID;
		private long _castleFloorIndex;
		private long _guildID ;
        private long _onlineType;
        /// <summary>
        /// Stays at the default DateTime value until LastConnectedTimeUpdated sets it.
        /// </summary>
        private DateTime _lastConnectedTime = new DateTime();

		public USER_INFO()
		{
            PlayerLevel = 0;
            PublicOffice = 0;
            CastleFloorIndex = 0;
            ProvinceID = 0;
            GuildID = 0;
            OnlineType = 0;
		}
		
		public string PlayerName
		{
			get{ return _playerName; }
			set{ _playerName=value; }
		}
		
		public long PlayerLevel
		{
			get{ return _playerLevel; }
			set{ _playerLevel=value; }
		}
		
		public long PublicOffice
		{
			get{ return _publicOffice; }
			set{ _publicOffice=value; }
		}
		
		public long ProvinceID
		{
			get{ return _provinceID; }
			set{ _provinceID=value; }
		}

		public long CastleFloorIndex
		{
			get{ return _castleFloorIndex; }
			set{ _castleFloorIndex=value; }
		}
		
		public long GuildID
		{
			get{ return _guildID; }
			set{ _guildID=value; }
		}

        public long OnlineType
        {
            get { return _onlineType; }
            set { _onlineType = value; }
        }

        public DateTime LastConnectedTime
        {
            get { return _lastConnectedTime; }
            set { _lastConnectedTime = value; }
        }
	}
	
    static CSUsersInfo instance = null;
		
    public static CSUsersInfo Instance
    {
        get
        {
            if (instance == null)
                instance = new CSUsersInfo();
            return instance;
        }
    }

    /// <summary>
    /// Keys are long AIDs and values are USER_INFO entries.
    /// </summary>
    private Hashtable m_UserList = new Hashtable();

    /// <summary>
    /// Updates only accounts that are already cached, and ignores unknown AIDs. The length and
    /// bytes are handed to CSTimeManager to convert.
    /// </summary>
    public void LastConnectedTimeUpdated(long OwnerAID, long len, params byte[] inputBuf)
    {
        USER_INFO info = GetUserInfo(OwnerAID);

        if(info!=null)
        info.LastConnectedTime = TSingleton<CSTimeManager>.Instance.GetConvertedDateTime( len, inputBuf);
    }

    public CSUsersInfo()
    {

    }
	
	/// <summary>
	/// Empties the whole cache.
	/// </summary>
	public void Init()
	{
		m_UserList.Clear();
	}

    /// <summary>
    /// A miss is logged in debug builds before false is returned.
    /// </summary>
    public bool IsHavingUserInfo(long AID)
	{
		if(m_UserList.Contains(AID))
		{
            return true; 
		}
        if (CSUtils.IsDebug())
			UnityEngine.Debug.Log( "IsHavingUserInfo false " + AID );
		return false; 
	}
	
	
	public string GetPlayerName(long AID)
	{
        return GetPlayerName("USER_NAME", AID);
	}

	/// <summary>
	/// AID 0 returns a fixed name from the string table before the selector is checked. For
	/// "USER_NAME", a cache miss returns "" and sends a user info request, except in auto-login
	/// tests, which return "" without a request. Any other selector returns the AID as decimal
	/// text.
	/// </summary>
	public string GetPlayerName(string var, long AID )
	{
        if (AID == 0)
        {
            return LanvoTra.StringManager.Instance.GetOriginStringFromStringTable((int)StringDefine.STATIC_STRING_NAME_ZERO);
        }

		if(var == "USER_NAME")
		{
			if(m_UserList.Contains(AID))
			{
				USER_INFO info = m_UserList[AID] as USER_INFO; 
				return info.PlayerName; 
			}
            if (GlobalConfig.Instance.IsAutoLoginTest)
            {
                return "";
            }
            if (CSUtils.IsDebug())
                UnityEngine.Debug.Log("nothavuserinfo   " + AID);
			CSGameConnector.Instance.RequestUserInfo(AID);
			return "";
		}
        return AID.ToString();
	}


    /// <summary>
    /// Reads the level from CSPlayer's player info and raises negative values to 0. It returns 0
    /// when no player info is found.
    /// </summary>
    public long GetPlayerLevel(long AID = 0)
    {
        LanvoTra.PlayerData.PlayerInfoManager pPlayerInfo = CSPlayer.Instance.GetPlayerInfo(AID) as LanvoTra.PlayerData.PlayerInfoManager;

        if (pPlayerInfo != null)
        {
            long result = pPlayerInfo.GetPlayerData(0, (long)ePLAYERDATA.LEVEL);
            if (result < 0)
            {
                result = 0;
            }
            return result;
        }
        
        return 0;
    }

	public string GetUserPlayerNotice(long AID )
	{
		return GetUserPlayerNotice("USER_NOTICE",AID);
	}

	/// <summary>
	/// For "USER_NOTICE", returns "no notice" when the player info or its notice is missing. Any
	/// other selector returns the AID as text.
	/// </summary>
	public string GetUserPlayerNotice(string var , long AID)
	{
		if( CSUtils.IsDebug() )
			UnityEngine.Debug.Log("GetUserPlayerNotice "+ AID );

		if(var == "USER_NOTICE")
		{
			LanvoTra.PlayerData.PlayerInfoManager pPlayerInfo = CSPlayer.Instance.GetPlayerInfo(AID) as LanvoTra.PlayerData.PlayerInfoManager;

            if(pPlayerInfo != null && pPlayerInfo.NoticeStr != null)
			{
                return pPlayerInfo.NoticeStr;
			}
			return "no notice";
		}
		return AID.ToString();
	}

    /// <summary>
    /// Sets the name and level, and creates the entry if needed. The other fields of a new entry
    /// keep their constructor zeros.
    /// </summary>
    public void UpdateUserPlayerNameInfo(string userName , long AID, long UserLevel)
    {
        if (m_UserList.Contains(AID))
        {
            USER_INFO info = m_UserList[AID] as USER_INFO;
            info.PlayerName = userName;
            info.PlayerLevel = UserLevel;
        }
        else
        {
            USER_INFO newInfo = new USER_INFO();
            newInfo.PlayerName = userName;
            newInfo.PlayerLevel = UserLevel;
            m_UserList.Add(AID, newInfo);
        }
    }

    /// <summary>
    /// Sets only the name, so an existing entry keeps its level.
    /// </summary>
    public void UpdateUserPlayerNameInfo(string  userName , long userAID)
    {
        if(m_UserList.Contains(userAID))
        {
            USER_INFO info = m_UserList[userAID] as USER_INFO; 
            info.PlayerName = userName; 
        }
        else
        {
            USER_INFO newInfo = new USER_INFO(); 
            newInfo.PlayerName = userName; 
            m_UserList.Add(userAID, newInfo ); 
        }

    }

    /// <summary>
    /// Returns null when the account is not cached.
    /// </summary>
    public USER_INFO GetUserInfo(long AID)
    {
        if(m_UserList.Contains(AID))
		{
			USER_INFO info = m_UserList[AID] as USER_INFO; 
			return info; 
		}
        return null; 
    }

    /// <summary>
    /// Sets office, province, floor, guild and online type, and creates the entry if needed. A new
    /// entry created here has no name.
    /// </summary>
    public void UpdateGuildInfoAndPublicOffice(long AID, long PublicOffice, long ProvinceID, long CastleFloorIndex, long GuildID, long IsOnlineType)
    {
        if (m_UserList.Contains(AID))
        {
            USER_INFO info = m_UserList[AID] as USER_INFO;
            info.PublicOffice = PublicOffice;
            info.CastleFloorIndex = CastleFloorIndex;
            info.ProvinceID = ProvinceID;
            info.GuildID = GuildID;
            info.OnlineType = IsOnlineType; 
        }
        else
        {
            USER_INFO newInfo = new USER_INFO();
            newInfo.PublicOffice = PublicOffice;
            newInfo.CastleFloorIndex = CastleFloorIndex;
            newInfo.ProvinceID = ProvinceID;
            newInfo.GuildID = GuildID;
            newInfo.OnlineType = IsOnlineType;
            m_UserList.Add(AID, newInfo);
        }
    
    }
};
