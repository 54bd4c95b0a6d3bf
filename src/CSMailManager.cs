using System;
using System.Collections.Generic;
using DralaTec;

/// <summary>
/// The mailbox: the letters of GC_ACKLOAD_MAIL_BIN_VAR, which are unread, and which attachment
/// kinds were taken in the last "take all".
/// </summary>
public class CSMailManager
{
	/// <summary>
	/// GMB_MoneyType of a letter.
	/// </summary>
	public enum Mail_Money_Type_ID
	{
		MAIL_MONEY_AMA = 1,
		MAIL_MONEY_GOLD = 2,
		MAIL_MONEY_MAGIC_DIAMOND = 3,
		MAIL_MONEY_AP = 4,
		MAIL_MONEY_AMARA_DIAMOND = 5,
		MAIL_MONEY_CERT = 6,
		MAIL_MONEY_CMD = 7,
	}

	public class MailBasic_INFO
	{
		public long GMB_EID;
		public long GMB_Type;
		public long GMB_SrcAID;
		public long GMB_Read;
		public long GMB_MoneyType;
		public long GMB_MoneyAmount;
		public long GMB_itemTID;
		public long GMB_itemCount;
		public long GMB_commanderTID;
		public DateTime GMB_GetTime;
		public DateTime GMB_ExpiredTime;
		public long GMB_Par1;
		public long GMB_Par2;
		public long GMB_Par3;
		public long GMB_Par4;
		public string GMB_Contents;

		public bool IsHavingAttatched()
		{
			return GMB_MoneyType > 0 || GMB_itemTID > 0 || GMB_commanderTID > 0;
		}
	}

	private static CSMailManager _instance;

	public static CSMailManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new CSMailManager();
			return _instance;
		}
	}

	public Dictionary<long, MailBasic_INFO> MailBasicList = new Dictionary<long, MailBasic_INFO>();
	private Dictionary<long, MailBasic_INFO> m_UnreadMailDic = new Dictionary<long, MailBasic_INFO>();
	private Dictionary<AttatchedType, long> m_SaveElement = new Dictionary<AttatchedType, long>();

	// Attachments chosen for a letter being written.
	public List<long> CmdAttatchedList = new List<long>();
	public List<long> ItemAttatchedList = new List<long>();

	public bool IsUpdateAlarm { get; set; }
	public bool IsHavingNewMail { get; set; }

	public bool IsHavingUnreadMail
	{
		get { return m_UnreadMailDic.Count > 0; }
	}

	/// <summary>
	/// One record per letter, all varints unless noted: EID, type, sender AID, read (0/1), money
	/// type, money amount, item TID, item count, commander TID, received and expiry time (ticks),
	/// par1-par4, contents (unicode string).
	/// </summary>
	public void OnArrivedMailBasicInfo2(int a_Length, byte[] a_Buffer)
	{
		int offset = 0;
		while (a_Length > 0)
		{
			CInputBuffer ib = new CInputBuffer(a_Buffer, offset);
			MailBasic_INFO info = new MailBasic_INFO();
			info.GMB_EID = ib.ReadVarint64();
			info.GMB_Type = ib.ReadVarint64();
			info.GMB_SrcAID = ib.ReadVarint64();
			info.GMB_Read = ib.ReadVarint64();
			info.GMB_MoneyType = ib.ReadVarint64();
			info.GMB_MoneyAmount = ib.ReadVarint64();
			info.GMB_itemTID = ib.ReadVarint64();
			info.GMB_itemCount = ib.ReadVarint64();
			info.GMB_commanderTID = ib.ReadVarint64();
			info.GMB_GetTime = new DateTime(ib.ReadVarint64());
			info.GMB_ExpiredTime = new DateTime(ib.ReadVarint64());
			info.GMB_Par1 = ib.ReadVarint64();
			info.GMB_Par2 = ib.ReadVarint64();
			info.GMB_Par3 = ib.ReadVarint64();
			info.GMB_Par4 = ib.ReadVarint64();
			info.GMB_Contents = ib.ReadUnicodeString();

			MailBasicList[info.GMB_EID] = info;
			UpdateUnreadMailDic(info);

			offset += ib.Length();
			a_Length -= ib.Length();
		}
	}

	/// <summary>
	/// The list is complete: unread letters count as new until the mailbox is opened.
	/// </summary>
	public void InitMailInven()
	{
		IsHavingNewMail = IsHavingUnreadMail;
		IsUpdateAlarm = true;
	}

	public void UpdateUnreadMailDic(MailBasic_INFO a_Info)
	{
		if (a_Info.GMB_Read == 0)
			m_UnreadMailDic[a_Info.GMB_EID] = a_Info;
		else
			m_UnreadMailDic.Remove(a_Info.GMB_EID);
	}

	public MailBasic_INFO GetMailBasicInfo(long a_MailID)
	{
		MailBasic_INFO info;
		MailBasicList.TryGetValue(a_MailID, out info);
		return info;
	}

	public List<long> GetMailBasicInfoAllList()
	{
		return new List<long>(MailBasicList.Keys);
	}

	/// <summary>
	/// The letters that still carry something to take.
	/// </summary>
	public List<long> GetMailBasicInfoList()
	{
		List<long> list = new List<long>();
		foreach (MailBasic_INFO info in MailBasicList.Values)
		{
			if (info.IsHavingAttatched())
				list.Add(info.GMB_EID);
		}
		return list;
	}

	public void DeleteMail(long a_MailID)
	{
		MailBasicList.Remove(a_MailID);
		m_UnreadMailDic.Remove(a_MailID);
	}

	public void SetSaveMailElement(AttatchedType a_Type, long a_TID)
	{
		m_SaveElement[a_Type] = a_TID;
	}

	public bool IsUpdateElement(AttatchedType a_Type)
	{
		return m_SaveElement.ContainsKey(a_Type);
	}

	public void OnResetSaveMailElement()
	{
		m_SaveElement.Clear();
	}

	public void ResetMailBasicInfo()
	{
		MailBasicList.Clear();
		m_UnreadMailDic.Clear();
	}

	public void Reset()
	{
		ResetMailBasicInfo();
		OnResetSaveMailElement();
		CmdAttatchedList.Clear();
		ItemAttatchedList.Clear();
		IsUpdateAlarm = false;
		IsHavingNewMail = false;
	}
}
