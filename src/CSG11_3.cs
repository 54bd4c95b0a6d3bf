/*
 * Builds the server-selection window. It shows a row of tabs: one tab for the player's own
 * servers, then one tab for each started block of ten servers. A grid lists the servers of the
 * chosen tab. Switching on a tab toggle asks UIPrefabManager to update g11_3_3_1_Grid with the
 * tab's key, and the grid branch of UpdateGridControls reads that key as 0 for own servers or as a
 * page number. Switching on a server toggle opens g11_2 with that server ID and deletes this
 * window. Row labels and sprites come from handlers registered by control name, and these handlers
 * look up server data in CSGlobalGameServerInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
/////////////////////////////////////////////////////////////////////////////////////////////////////
//------------------------------------------------------------------------------------
//@ 서버를 선택하는 UI
//------------------------------------------------------------------------------------
public class CSG11_3 : UIManager2
{
	private long mRecommandedServerID = 0;
	/// <summary>
	/// These two values are compared with UIToggle.group in ToggleEventHandlerOnlyGrid. They must
	/// differ so that tab toggles and server toggles reach different branches.
	/// </summary>
	private int m_TGServerGroup = 1;	//toggle group for function (myServer button, AllServer button)
	private int m_TGServerList = 2;	//toggle group for server list button

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		// Each entry maps a control name to a handler that returns either a text or a sprite name,
		// with a ScriptNameType saying which one it is. The server-row handlers read keyValue as a
		// server ID.
		SpecialControlHandler.Add("g11_3_1_2_1_Name", new ProcessSpecialControlFn(Onxxx_g11_3_1_2_1_Name));
		SpecialControlHandler.Add("g11_3_2_1_1_0_1_Label", new ProcessSpecialControlFn(Onxxx_g11_3_2_1_1_0_1_Label));
		SpecialControlHandler.Add("g11_3_2_1_1_1_1_Label", new ProcessSpecialControlFn(Onxxx_g11_3_2_1_1_1_1_Label));
		SpecialControlHandler.Add("g11_3_3_1_1_0_0_Name", new ProcessSpecialControlFn(Onxxx_g11_3_3_1_1_0_0_Name));
		SpecialControlHandler.Add("g11_3_3_1_1_0_1_State", new ProcessSpecialControlFn(Onxxx_ServerState));
		SpecialControlHandler.Add("g11_3_3_1_1_0_3_Level", new ProcessSpecialControlFn(Onxxx_ServerLevel));
		SpecialControlHandler.Add("g11_3_3_1_1_0_4_New", new ProcessSpecialControlFn(Onxxx_ServerNewIcon));
		SpecialControlHandler.Add("g11_3_3_1_1_0_4_0_Label", new ProcessSpecialControlFn(Onxxx_ServerNewLabel));
		
		SpecialControlHandler.Add("g11_3_4_2_Name", new ProcessSpecialControlFn(Onxxx_g11_3_4_2_Name));
		// The legend icons use the same three sprite names that GetServerUserState picks for a
		// server row, so the legend matches the row markers.
		SpecialControlHandler.Add("g11_3_3_2_0_0_Sprite", new ProcessSpecialControlFn(Onxxx_SymbolIcon0));
		SpecialControlHandler.Add("g11_3_3_2_1_0_Sprite", new ProcessSpecialControlFn(Onxxx_SymbolIcon1));
		SpecialControlHandler.Add("g11_3_3_2_2_0_Sprite", new ProcessSpecialControlFn(Onxxx_SymbolIcon2));
		SpecialControlHandler.Add("g11_3_3_2_0_1_Label", new ProcessSpecialControlFn(Onxxx_SymbolLabel0));
		SpecialControlHandler.Add("g11_3_3_2_1_1_Label", new ProcessSpecialControlFn(Onxxx_SymbolLabel1));
		SpecialControlHandler.Add("g11_3_3_2_2_1_Label", new ProcessSpecialControlFn(Onxxx_SymbolLabel2));

		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g11_3_4_3_CloseBtn", "OnTouch_g11_3_4_3_CloseBtn");
	}

	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_go);

		// Only a toggle that is switched on acts here; a toggle being switched off passes through
		// both branches without effect.
		if (a_go != null)
		{
			UIToggle a = a_go.GetComponent<UIToggle>();
			if (a != null)
			{
				// UpdateGridControls sets this key. For a tab it is the page number, or 0 for own
				// servers; for a server row it is the server ID.
				long keyValue = a_go.GetComponent<UIContents>().GetKeyValue();
				if (a.group == m_TGServerGroup)	//function choice
				{
					if (a.value == true)
					{
						//update server list
						UIPrefabManager.Instance.UpdateGrid("g11_3", "g11_3_3_1_Grid", keyValue);
					}
				}
				else if (a.group == m_TGServerList)	//server number
				{
					// Opens g11_2 with the chosen server ID first, then removes this window by its
					// GameObject name.
					if (a.value == true)
					{
						//Script g11_2 open
						UIPrefabManager.Instance.UIValOpen("g11_2", 0, keyValue, false);

						//g11_3 delete
						UIPrefabManager.Instance.UIDelete(gameObject.name);
					}
				}
			}
		}
	}

	public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long keyValue)
	{
		if (uigo.name == "g11_3_2_1_Toggles")
		{
			// Old tabs are destroyed first, so rebuilding does not stack duplicate entries.
			gridBuilder.ClearAndDestroy(this);

			//SortingData2
			#region MyServer, AllServer repeat button
			SortingData2 sd = new SortingData2();
			// Tab 0 is the own-server tab. Its KeyValue 0 and VarName 1 are the values
			// Onxxx_g11_3_ServerListRange checks before giving it a label.
			sd.KeyValue = 0;
			sd.VarName = 1;
			gridBuilder.AddData(0, sd);
			#endregion //MyServer, AllServer repeat button
			
			List<long> serverListRaw = new List<long>();
			
			//g11_3 start opened
			serverListRaw = CSGlobalGameServerInfo.Instance.GetGameServerList();
			
			if (serverListRaw != null)
			{
				int remainder = 0;
				int quotient = 0;
				int count = serverListRaw.Count;
				bool hasMod = false;
				if (count > 0)
				{
					// There is one tab for each started block of ten. With 23 servers the
					// remainder is 3 and quotient is 2 + 1 = 3, so tabs 1 to 3 are added. With 20
					// servers exactly 2 are added, and with 0 servers none.
					remainder = count % 10;
					hasMod = (remainder > 0);
					
					quotient = count / 10 + ((hasMod == true) ? 1 : 0);
					int i = 0;
					int endIndex = quotient;
					//@AllServer Repeat Button
					
					for (i = 1; i <= endIndex; i++)
					{
						sd = new SortingData2();
						sd.KeyValue = i;
						gridBuilder.AddData(i, sd);
					}
					
				}
			}
			
			gridBuilder.ReMakeTable(this);

			// After the tabs are built, tab index 0 (own servers) is selected when the player has
			// any servers; otherwise index 1, the first page, is selected.
			List<long> myServerList = CSGlobalGameServerInfo.Instance.GetMyGameServerList();
			if (myServerList.Count > 0)
			{
				gridBuilder.SelectToggleByIndex(this, 0, true);
			}
			else
			{
				gridBuilder.SelectToggleByIndex(this, 1, true);
			}
		}
		else if (uigo.name == "g11_3_3_1_Grid")
		{
			List<long> serverList = new List<long>();
			int startIndex = 0;

			//0: my server - treat my server list separately
			if(0 == keyValue)
			{
				serverList = CSGlobalGameServerInfo.Instance.GetMyGameServerList();
			}
			else
			{
				serverList = CSGlobalGameServerInfo.Instance.GetGameServerList();
				startIndex = (int)(keyValue - 1) * 10;
			}

			gridBuilder.ClearAndDestroy(this);

			// A page that starts past the end of the list adds no rows, and the grid is remade
			// empty.
			if (serverList.Count > startIndex)
			{
				// List.Reverse runs in place before slicing, so page 1 holds the last ten entries
				// in the returned order. With 23 servers and key 3, end is min(30, 23) = 23, so
				// reversed indices 20 to 22 are shown.
				serverList.Reverse();
				int end = Math.Min(startIndex + 10, serverList.Count);
				
				int i = 0;
				for (i = startIndex; i < end; ++i)
				{
					long serverId = serverList[i];
					
					// IDs of zero or below are skipped, but i is still used as the grid index, so
					// the remaining rows can have gaps in their indices.
					if (serverId > 0) //0InValid Server ID
					{
						SortingData2 sd = new SortingData2();
						sd.KeyValue = serverId;
						gridBuilder.AddData(i, sd);
					}
				}
			}
			gridBuilder.ReMakeTable(this, false);
		}
	}

	private void OnTouch_g11_3_4_3_CloseBtn()
	{
		// Closes the window the same way as picking a server, deleting it by its GameObject name.
		UIPrefabManager.Instance.UIDelete(gameObject.name);
	}

	/*------------------------------------------------------------
	SpecialControl, GridControl
	------------------------------------------------------------*/

	string Onxxx_g11_3_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_3__4");
	}
	
	/// <summary>
	/// Both tab label controls share one range handler.
	/// </summary>
	string Onxxx_g11_3_2_1_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_g11_3_ServerListRange(cgo, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g11_3_2_1_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_g11_3_ServerListRange(cgo, KeyVar, keyValue, out resultType, xxxPar);
	}

	/**
	 * in order to show 1 - 10, 11 - 20 on the toggle
	 */
	string Onxxx_g11_3_ServerListRange(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retStr = string.Empty;

		if (keyValue > 0)	//server range
		{
			// The range is built by joining strings. Key 3 gives "2" + "1~" + "3" + "0 Server",
			// which is "21~30 Server"; key 1 gives "01~10 Server" with a leading zero.
			retStr = (keyValue - 1).ToString() + "1~" + keyValue.ToString() + "0 Server";
		}
		else if(keyValue == 0 && KeyVar == 1)	//my server
		{
			// Text here goes only to the own-server tab, built with KeyValue 0 and VarName 1. Key
			// 0 with any other KeyVar, or a negative key, returns an empty string.
			retStr = CSUtils.GetLocalString("CSG11_3__9");
		}

		return retStr;
	}

	
	string Onxxx_g11_3_3_1_1_2_New(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		return string.Empty;
	}
	
	string Onxxx_g11_3_3_1_1_4_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		return string.Empty;
	}
	
	string Onxxx_g11_3_3_1_1_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retStr = string.Empty;

		if (keyValue > 0)
		{
			var myself = cgo.transform.parent.GetComponentInChildren<UIToggle>();
			if(myself != null)
			{
				UILabel ul = cgo.GetComponent<UILabel>();
				if(ul != null)
				{
				}
			}

			// Gives an empty string for an unknown server ID.
			retStr = GetServerName(keyValue);
		}
		
		return retStr;
	}
	
	string Onxxx_ServerState(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string retStr = string.Empty;
		
		if (keyValue > 0)
		{
			// An empty sprite name is returned for key 0 or below, and for any case where
			// GetServerUserState picks no sprite.
			retStr = GetServerUserState(keyValue);
		}
		
		return retStr;
	}
	
	string Onxxx_ServerLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		System.Text.StringBuilder retStr = new System.Text.StringBuilder();
		
		if (keyValue > 0)
		{
			CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.GetGameServerData(keyValue);
			// The level text is shown only for a known server with a player level above zero, as
			// in "Lv.35"; otherwise it is empty.
			if (serverData != null && serverData.playerLv > 0)
			{
				retStr.Append("Lv.");
				retStr.Append(serverData.playerLv);
			}
		}

		return retStr.ToString();
	}
	
	string Onxxx_ServerNewIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns no content and only shows or hides the sprite through its alpha.
		resultType = ScriptNameType.None;
		
		string retStr = string.Empty;
		
		if (keyValue > 0)
		{
			CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.GetGameServerData(keyValue);
			if (serverData != null)
			{
				// A ServerFlag2 of 2 makes the marker opaque, and any other value makes it
				// transparent. With no server data or a key of 0, the alpha is left as it was.
				if (serverData.ServerFlag2 == 2)
				{
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 1f);
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetSpriteAlpha(cgo, 0f);
				}
			}
		}
		
		return retStr;
	}
	
	string Onxxx_ServerNewLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string retStr = string.Empty;
		
		if (keyValue > 0)
		{
			CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.GetGameServerData(keyValue);
			if (serverData != null)
			{
				// Uses the same ServerFlag2 == 2 rule as Onxxx_ServerNewIcon, so the marker and
				// its text appear together.
				if (serverData.ServerFlag2 == 2)
				{
					retStr = CSUtils.GetLocalString("CSG11_3__10");
				}
			}
		}
		return retStr;
	}

	string Onxxx_g11_3_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_3__5");
	}

	string Onxxx_SymbolIcon0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		return "ServerSelect_1006";
	}
	
	string Onxxx_SymbolIcon1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		return "ServerSelect_1005";
	}
	
	string Onxxx_SymbolIcon2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		return "ServerSelect_1004";
	}

	string Onxxx_SymbolLabel0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_3__6");
	}
	
	string Onxxx_SymbolLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_3__7");
	}
	
	string Onxxx_SymbolLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG11_3__8");
	}




	/**
	 * \brief get the server name
	 * 
	 */
	string GetServerName(long a_ServerID)
	{
		string retStr = string.Empty;
		CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.GetGameServerData(a_ServerID);
		if(serverData != null)
		{
			retStr = serverData.ServerName;
		}
		
		return retStr;
	}

	/**
	 * \brief get the image name of the state box
	 * 
	 */
	string GetServerUserState(long a_ServerID)
	{
		string retStr = string.Empty;
		CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.GetGameServerData(a_ServerID);
		
		if (serverData != null)
		{
			// Flag 1 chooses between two sprites by comparing the user count with
			// SERVER_USER_COUNT_USUAL. Flag 4 reuses the sprite chosen when the count is at or
			// above that limit. Flag 3 and any unlisted flag give an empty name.
			switch (serverData.ServerFlag)	//server flag include Maintenance
			{
				case 1:
					if (serverData.ServerUserCount < CSReadOnly.SERVER_USER_COUNT_USUAL)
					{
						retStr = "ServerSelect_1006";
					}
					else
					{
						retStr = "ServerSelect_1005";
					}
					break;
				case 2:
					retStr = "ServerSelect_1004";
					break;
				case 3:
					break;
				case 4:
					retStr = "ServerSelect_1005";
					break;
			}
		}
		
		return retStr;
	}

	string GetServerState(long a_ServerID)
	{
		string retStr = string.Empty;
		CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.GetGameServerData(a_ServerID);

		if (serverData != null)
		{
			// Sorts the count into three bands: below SERVER_USER_COUNT_LIGHT is "light", below
			// SERVER_USER_COUNT_USUAL is "usual", and anything higher is "heavy". An unknown
			// server gives an empty string.
			if (serverData.ServerUserCount < CSReadOnly.SERVER_USER_COUNT_LIGHT)
			{
				retStr = "light";
			}
			else if (serverData.ServerUserCount < CSReadOnly.SERVER_USER_COUNT_USUAL)
			{
				retStr = "usual";
			}
			else
			{
				retStr = "heavy";
			}
		}
		
		return retStr;
	}
}
