/*
 * Runs the server-entry screen. It keeps the server ID from each incoming message and shows that
 * server's name, status image, player level and the client version. Touching the background
 * connects to the server unless it is flagged for maintenance, and GM players skip that check. The
 * select controls open the server list g11_3. Logout disconnects, clears account data and social
 * sessions, and returns to g11_1.
 */
using LanvoTra;
using System.Collections.Generic;
using UnityEngine;

public class CSG11_2 : UIManager2
{
	/// <summary>
	/// Overwritten by every OnMsg2 call; a value of 0 or less means no server is chosen, and then
	/// start only logs.
	/// </summary>
	private long m_ServerID;

	#region Public - Called Functions.
	public CSG11_2()
		: base()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}
	#endregion
	
	#region Private - UIManager Virtual Functions..
	protected override void InitUIManager()
	{
		// Set Style Type.
		SpecialControlHandler.Add("g11_2_0_Version", new ProcessSpecialControlFn(Onxxx_ClientVersion));
		SpecialControlHandler.Add("g11_2_2_0_Label", new ProcessSpecialControlFn(Onxxx_g11_2_2_0_Label));
		
		SpecialControlHandler.Add("g11_2_2_1_0_Name", new ProcessSpecialControlFn(Onxxx_SelectedServerName));
		SpecialControlHandler.Add("g11_2_2_1_1_State", new ProcessSpecialControlFn(Onxxx_SelectedServerState));
		SpecialControlHandler.Add("g11_2_2_1_2_Level", new ProcessSpecialControlFn(Onxxx_SelectedServerLevel));
		SpecialControlHandler.Add("g11_2_3_0_Label", new ProcessSpecialControlFn(Onxxx_g11_2_3_0_Label));

		SpecialControlHandler.Add("g11_2_4_LogoutBtn", new ProcessSpecialControlFn(Onxxx_g11_2_4_LogoutBtn));
		SpecialControlHandler.Add("g11_2_4_0_Label", new ProcessSpecialControlFn(Onxxx_g11_2_4_0_Label));
		
		// OnClick Event Register On EventButton Component.
		InitButtonHandler();

		// The flag is cleared at once, so the server list opens automatically only on the first
		// initialisation after it was set, 0.2 seconds later through LeanTween.
		if(GlobalConfig.Instance.IsServerListOpen)
		{
			GlobalConfig.Instance.IsServerListOpen = false;
			
			LeanTween.delayedCall(0.2f, () =>
			{
				OnTouch_g11_2_1_4_1_SelectBtn();
			});
		}
	}

	/// <summary>
	/// Two controls open the server list; the background acts as the start button.
	/// </summary>
	protected void InitButtonHandler()
	{
		EventButtonAdder("g11_2_2_1_Selected", "OnTouch_g11_2_1_4_1_SelectBtn");
		EventButtonAdder("g11_2_3_SelectBtn", "OnTouch_g11_2_1_4_1_SelectBtn");
		EventButtonAdder("g11_2_1_BG", "OnTouch_g11_2_1_4_2_StartBtn");
		EventButtonAdder("g11_2_4_LogoutBtn", "OnTouch_LogoutBtn");
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		// Every message stores VarKeyValue as the server ID, whatever msgID is, before the base
		// class handles it.
		m_ServerID = VarKeyValue;
		base.OnMsg2 (uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	public override void OnBackButton()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
	}
	#endregion

	void OnTouch_g11_2_1_4_1_SelectBtn()
	{
		// Opens the server list, then refreshes both its server grid and its toggles with 0.
		TSingleton<UIPrefabManager>.Instance.UIOpen("g11_3");
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g11_3", "g11_3_3_1_Grid", 0);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g11_3", "g11_3_2_1_Toggles", 0);
	}

	void OnTouch_g11_2_1_4_2_StartBtn()
	{
        //로딩이미지를 세팅하십시오
        TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.RandomImg);

        // 사설 GS Send Packet.
        if (m_ServerID > 0)
		{
			// The item may be null; the GM path below ignores it, and the non-GM path then skips
			// the maintenance check.
			var item = CSGlobalGameServerInfo.Instance.GetGameServerData(m_ServerID);
			// GM Player.
			if (CSPlayer.Instance.IsGM())
			{
				// The screen is removed only when the connect call reports success; on failure it
				// stays open.
				if (CSPlayer.Instance.ConnectGameServer(m_ServerID))
				{
					TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
				}
			}
			else
			{
				// Not GM.
				if (item != null && item.ServerFlag == 2)
				{
					// 점검 중.
					MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_SERVER_CHECK", 0, 0);
				}
				else
				{
					// Non-GM players reach this only when the server is not flagged 2, which is
					// maintenance.
					if (CSPlayer.Instance.ConnectGameServer(m_ServerID))
					{
						TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
					}
				}
			}
		}
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Can Not Connect GameServer : [ ID : " + m_ServerID + " ]");
			}
		}
	}

	/// <summary>
	/// Logout order is: disconnect, reset login type, social logouts, account data reset, then swap
	/// screens.
	/// </summary>
	void OnTouch_LogoutBtn()
	{
		// Disconnect Login Server.
		if(CSLoginConnector.Instance.IsConnected())
		{
			CSLoginConnector.Instance.Disconnect();
		}

		// Set Account Type.
		PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.NONE);

		// Logout SB.
		TSingleton<SGGoogleManager>.Instance.LogOut();
		// All social providers are logged out, whichever one was used.
		TSingleton<SGFaceBookManager>.Instance.LogOut();
		TSingleton<SGTwitterManager>.Instance.LogOut();

		// 계정관련 데이터 초기화.
		CSLoginConnector.Instance.ResetGuestUserInfo();
		CSLoginConnector.Instance.ResetRecentUserInfo();

		// UIClear.
		TSingleton<UIPrefabManager>.Instance.UIDelete ("g11_2");

		// 메인화면으로~
		TSingleton <UIPrefabManager>.Instance.UIOpen ("g11_1");

		// 로그인 유무 체크.
		var userKind = PlayerPrefsInfo.Instance.GetUserLoginType();
		if (userKind != UserLoginType.NONE)
		{
		}
		else
		{
			// 게스트 로그인 패널 띄우기.
			if(TSingleton<UIPrefabManager>.Instance.IsUIActivate("g11_6") == false)
			{
				// The guest login panel opens only if it is not already active, to avoid a second
				// instance.
				TSingleton<UIPrefabManager>.Instance.UIOpen("g11_6", true, false);
			}
		}
	}

	#region Function - End Callback Function.

	/// <summary>
	/// Returns an empty name when the ID is 0 or less or the server is unknown.
	/// </summary>
	string Onxxx_SelectedServerName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List < long > xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string ret = string.Empty;
		if(keyValue > 0)
		{
			var item = CSGlobalGameServerInfo.Instance.GetGameServerData(keyValue);
			if(item != null)
			{
				ret = item.ServerName;
			}
		}

		return ret;
	}

	/// <summary>
	/// Maps the server flag to a status image: flag 1 below the usual user count gives LogIn_1011
	/// and at or above it gives LogIn_1010; flag 2 gives LogIn_1009; flag 4 gives LogIn_1010; flag
	/// 3 and any other value give an empty name.
	/// </summary>
	string Onxxx_SelectedServerState(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string ret = string.Empty;
		// -1 marks "no server"; the ID is read from the first lookup and then looked up again
		// below.
		long serverID = -1;

		if(keyValue > 0)
		{
			var item = CSGlobalGameServerInfo.Instance.GetGameServerData(keyValue);
			if(item != null)
			{
				serverID = item.ServerID;
			}
		}

		if(serverID > 0)
		{
			var item = CSGlobalGameServerInfo.Instance.GetGameServerData(serverID);
			if(item != null)
			{
				if(item.ServerFlag == 1)
				{
					// 원활.
					if(item.ServerUserCount < CSReadOnly.SERVER_USER_COUNT_USUAL)
					{
						ret = "LogIn_1011";
					}
					// Max.
					else 
					{
						ret = "LogIn_1010";
					}
				}
				// 점검..
				else if(item.ServerFlag == 2)
				{
					ret = "LogIn_1009";
				}
				// 초기화..
				else if(item.ServerFlag == 3)
				{
					
				}
				// 폭주.
				else if(item.ServerFlag == 4)
				{
					ret = "LogIn_1010";
				}
			}
		}

		return ret;
	}

	/// <summary>
	/// Builds "(Lv.N)" only for a known server with a level above 0: level 35 gives "(Lv.35)", and
	/// level 0 gives an empty string.
	/// </summary>
	string Onxxx_SelectedServerLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List < long > xxxPar)
	{
		resultType = ScriptNameType.StringName;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string ret = string.Empty;

		if (keyValue > 0)
		{
			var item = CSGlobalGameServerInfo.Instance.GetGameServerData(keyValue);
			if (item != null && item.playerLv > 0)
			{
				sb.Append("(Lv.");
				sb.Append(item.playerLv);
				sb.Append(")");

				ret = sb.ToString();
			}
		}

		return ret;
	}

	/// <summary>
	/// Same rule as the login screen: version text appears only after version info is loaded.
	/// </summary>
	string Onxxx_ClientVersion(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List < long > xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string ret = string.Empty;
		AppVersionInfo myAppVersion = TSingleton<CSBundleManager>.Instance._AppVersionInfo;
		if (myAppVersion != null)
		{
			ret = "Ver." + Application.version;
		}
		return ret;
	}

	string Onxxx_g11_2_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_2__3");
	}

	/// <summary>
	/// The logout button is enabled for REVOLTEST and disabled for REVOLLIVE; for any other server
	/// type, its state is left unchanged.
	/// </summary>
	string Onxxx_g11_2_4_LogoutBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		ServerType type = GlobalConfig.Instance.GetServerType();
		if (type == ServerType.SGH2_REVOLTEST)
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 1f, true);
		}
		else if (type == ServerType.SGH2_REVOLLIVE)
		{
			TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, 0f, false);
		}

		return null;
	}

	string Onxxx_g11_2_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_2__6");
	}

	string Onxxx_g11_2_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_2__4");
	}

	#endregion
}
