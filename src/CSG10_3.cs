/*
 * Shows one nation group as a paged grid of its grass-mode nations, lets the player step between
 * groups with left and right buttons, and opens a picked nation in the g10_1 screen. OnMsg2 stores
 * the group ID passed as VarKeyValue in m_NationGID. UpdateGridControls then filters that group's
 * nation TIDs and loads them into the grid builder, keeping the builder in m_GridBuilder. Each
 * cell callback receives the row index as keyValue and turns it back into a nation TID through
 * GetSortData_Par1, so the callbacks return empty or default results until a grid has been built.
 * The paging buttons reopen this same UI with a neighbouring group ID and rebuild the grid.
 */
using LanvoTra;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Scripting;

[UIControl("g10_3_1_1_Title", typeof(UILabel), "Onxxx_g10_3_1_1_Title")]
[UIControl("g10_3_2_1_Title", typeof(UILabel), "Onxxx_g10_3_2_1_Title")]
[UIControl("g10_3_2_2_1_Label", typeof(UILabel), "Onxxx_g10_3_2_2_1_Label")]
[UIControl("g10_3_2_3_1_1_Icon", typeof(UISprite), "Onxxx_g10_3_2_3_1_1_Icon")]
[UIControl("g10_3_2_3_1_3_Title", typeof(UILabel), "Onxxx_g10_3_2_3_1_3_Title")]
[UIControl("g10_3_2_3_1_4_Name", typeof(UILabel), "Onxxx_g10_3_2_3_1_4_Name")]
[UIControl("g10_3_2_3_1_5_Mask", typeof(UISprite), "Onxxx_g10_3_2_3_1_5_Mask")]
[UIControl("g10_3_2_3_1_6_Lock", typeof(UISprite), "Onxxx_g10_3_2_3_1_6_Lock")]
[UIControl("g10_3_2_3_1_7_1_Star", typeof(UISprite), "Onxxx_g10_3_2_3_1_7_1_Star")]
[UIControl("g10_3_2_3_1_7_2_Star", typeof(UISprite), "Onxxx_g10_3_2_3_1_7_2_Star")]
[UIControl("g10_3_2_3_1_7_3_Star", typeof(UISprite), "Onxxx_g10_3_2_3_1_7_3_Star")]
[UIControl("g10_3_2_4_LeftBtn", typeof(UISprite), "Onxxx_g10_3_2_4_LeftBtn")]
[UIControl("g10_3_2_5_RightBtn", typeof(UISprite), "Onxxx_g10_3_2_5_RightBtn")]
[UIControl("g10_3_2_6_1_Name", typeof(UILabel), "Onxxx_g10_3_2_6_1_Name")]
public class CSG10_3 : UIManager2
{
	/// <summary>
	/// Nation group ID received through OnMsg2; while it is zero or less the grid is not built and
	/// the paging clicks do nothing.
	/// </summary>
	private long m_NationGID;
	/// <summary>
	/// Grid builder handed in by the last UpdateGridControls call for the nation grid. Its sort
	/// data maps each row index to a nation TID, and the cell callbacks test it for null before
	/// use.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder;

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		base.InitUIManager();
		// Each name here matches a UIControl attribute on the class. The registered callback
		// supplies that control's text or sprite name, and resultType tells the caller which of
		// the two it is.
		SpecialControlHandler.Add("g10_3_1_1_Title", new ProcessSpecialControlFn(Onxxx_g10_3_1_1_Title));
		SpecialControlHandler.Add("g10_3_2_1_Title", new ProcessSpecialControlFn(Onxxx_g10_3_2_1_Title));
		SpecialControlHandler.Add("g10_3_2_2_1_Label", new ProcessSpecialControlFn(Onxxx_g10_3_2_2_1_Label));
		SpecialControlHandler.Add("g10_3_2_3_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g10_3_2_3_1_1_Icon));
		SpecialControlHandler.Add("g10_3_2_3_1_3_Title", new ProcessSpecialControlFn(Onxxx_g10_3_2_3_1_3_Title));
		SpecialControlHandler.Add("g10_3_2_3_1_4_Name", new ProcessSpecialControlFn(Onxxx_g10_3_2_3_1_4_Name));
		SpecialControlHandler.Add("g10_3_2_3_1_5_Mask", new ProcessSpecialControlFn(Onxxx_g10_3_2_3_1_5_Mask));
		SpecialControlHandler.Add("g10_3_2_3_1_6_Lock", new ProcessSpecialControlFn(Onxxx_g10_3_2_3_1_6_Lock));
		SpecialControlHandler.Add("g10_3_2_3_1_7_1_Star", new ProcessSpecialControlFn(Onxxx_g10_3_2_3_1_7_1_Star));
		SpecialControlHandler.Add("g10_3_2_3_1_7_2_Star", new ProcessSpecialControlFn(Onxxx_g10_3_2_3_1_7_2_Star));
		SpecialControlHandler.Add("g10_3_2_3_1_7_3_Star", new ProcessSpecialControlFn(Onxxx_g10_3_2_3_1_7_3_Star));
		SpecialControlHandler.Add("g10_3_2_4_LeftBtn", new ProcessSpecialControlFn(Onxxx_g10_3_2_4_LeftBtn));
		SpecialControlHandler.Add("g10_3_2_5_RightBtn", new ProcessSpecialControlFn(Onxxx_g10_3_2_5_RightBtn));
		SpecialControlHandler.Add("g10_3_2_6_1_Name", new ProcessSpecialControlFn(Onxxx_g10_3_2_6_1_Name));
		InitButtonHandler();
		InitToggleHandler();
	}

	protected void InitButtonHandler()
	{
		EventButtonAdder("g10_3_1_2_ExitBtn", "OnClick_g10_3_1_2_ExitBtn");
		// The cell background uses the GameObject-parameter variant so the click handler can read
		// the clicked cell's UIContents key.
		EventButtonAdder_ParamGameObject("g10_3_2_3_1_0_BG", "OnClick_g10_3_2_3_1_0_BG");
		EventButtonAdder("g10_3_2_4_LeftBtn", "OnClick_g10_3_2_4_LeftBtn");
		EventButtonAdder("g10_3_2_5_RightBtn", "OnClick_g10_3_2_5_RightBtn");
		EventButtonAdder("g10_3_2_6_0_BG", "OnClick_g10_3_2_6_0_BG");
	}

	protected void InitToggleHandler()
	{
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		// Stored before the base call so any refresh triggered by the base call already sees the
		// new group ID.
		m_NationGID = VarKeyValue;
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	public override void UpdateGridControls(GameObject uigo, NGUIGridBuilder gridBuilder, long keyValue)
	{
		// Only the nation grid is built here, and only once a group ID has arrived.
		if (uigo.name == "g10_3_2_3_Grid" && m_NationGID > 0)
		{
			List<long> nationTIDList = GetNationTIDList(m_NationGID);
			if (nationTIDList != null)
			{
				m_GridBuilder = gridBuilder;
				// Existing rows are destroyed first so that switching groups does not leave the
				// previous group's cells behind.
				m_GridBuilder.ClearAndDestroy(this);

				for (int i = 0; i < nationTIDList.Count; i++)
				{
					long tid = nationTIDList[i];
					// Non-positive TIDs are skipped but i still advances, so each row keeps its
					// index in the filtered list as both its key and its KeyValue; for [11, 0, 13]
					// the rows are 0→11 and 2→13.
					if (tid > 0)
					{
						SortingData2 sortData = new SortingData2();
						sortData.KeyValue = i;
						sortData.par1 = tid;
						m_GridBuilder.AddData(i, sortData);
					}
				}

				m_GridBuilder.ReMakeTable(this, false);
			}
		}
	}

	/// <summary>
	/// Returns the group's nation TIDs whose NAT_MODE_CLASS in the Nation table is the grass mode,
	/// in dictionary order. An unknown or non-positive group gives an empty list rather than null.
	/// </summary>
	private List<long> GetNationTIDList(long a_NationGID)
	{
		List<long> retNationTIDList = new List<long>();

		if (a_NationGID > 0)
		{
			List<long> allNationTIDList = TSingleton<CSDicDataManager>.Instance.GetNationTIDListByGID(a_NationGID);
			if (allNationTIDList != null)
			{
				for (int i = 0; i < allNationTIDList.Count; i++)
				{
					long tid = allNationTIDList[i];
					long mode = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", tid);

					if (mode == (long)eMapMode.MM_ModeGrass)
					{
						retNationTIDList.Add(tid);
					}
				}
			}
		}

		return retNationTIDList;
	}

	private void OnClick_g10_3_1_2_ExitBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}

	/// <summary>
	/// Opens the clicked nation in g10_1 and closes this screen. For a base TID t it tries t +
	/// Con_H_DefaultStartID first, then t + Con_N_DefaultStartID, and sends the first variant that
	/// has a player Nation record and passes IsOpenableNationTID. If neither qualifies, t itself is
	/// sent.
	/// </summary>
	private void OnClick_g10_3_2_3_1_0_BG(GameObject a_GO)
	{
		UIContents comp = a_GO.GetComponent<UIContents>();
		if (comp != null)
		{
			// The cell's key is the row index set in UpdateGridControls, converted back to the
			// nation TID stored as par1.
			long nationTID = m_GridBuilder.GetSortData_Par1((int)comp.GetKeyValue());
			if (nationTID > 0)
			{
				long difHigh = nationTID + CSReadOnly.Con_H_DefaultStartID;
				LanvoTra.PlayerData.Nation n1 = CSPlayer.Instance.myPlayerInfoManager.GetNation(difHigh);
				if (n1 != null && TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(difHigh))
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_1",
									UIMessage.UI_UPDATE_IN_CHILDRENS, 0, difHigh, "g10_1");
					TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
					return;
				}

				long difNormal = nationTID + CSReadOnly.Con_N_DefaultStartID;
				LanvoTra.PlayerData.Nation n2 = CSPlayer.Instance.myPlayerInfoManager.GetNation(difNormal);
				if (n2 != null && TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(difNormal))
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_1",
									UIMessage.UI_UPDATE_IN_CHILDRENS, 0, difNormal, "g10_1");
					TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
					return;
				}

				// Fallback: sent without checking the player's Nation record or openability.
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g10_1",
								UIMessage.UI_UPDATE_IN_CHILDRENS, 0, nationTID, "g10_1");
				TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
			}
		}
	}

	/// <summary>
	/// Moves to the group whose NATG_NUM is one less than the current group's. NATG_NUM acts as a
	/// 1-based page number, so page 1 has no left neighbour: page 3 looks up page 2, while page 1
	/// gives 0 and nothing happens.
	/// </summary>
	private void OnClick_g10_3_2_4_LeftBtn()
	{
		long selectNationGID = m_NationGID;
		if (m_NationGID > 0)
		{
			long pageNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", selectNationGID);
			long leftPageNum = pageNum - 1;

			if (leftPageNum > 0)
			{
				long leftNationTID = GetSelectNationGID(leftPageNum);
				if (leftNationTID > 0)
				{
					// Reopens this UI keyed by the found group ID, then asks for the nation grid
					// to be rebuilt.
					TSingleton<UIPrefabManager>.Instance.UIValOpen(gameObject.name, 0L, leftNationTID, false);
					TSingleton<UIPrefabManager>.Instance.UpdateGrid(gameObject.name, "g10_3_2_3_Grid", 0);
				}
			}
		}
	}

	/// <summary>
	/// Moves to the group whose NATG_NUM is one more than the current one. No upper bound is
	/// checked here; the move happens only if GetSelectNationGID finds a group with that number, so
	/// on the last page the lookup returns 0 and the click does nothing.
	/// </summary>
	private void OnClick_g10_3_2_5_RightBtn()
	{
		long selectNationGID = m_NationGID;
		if (selectNationGID > 0)
		{
			long pageNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", selectNationGID);
			long rightPageNum = pageNum + 1;

			if (pageNum > 0)
			{
				long rightNationTID = GetSelectNationGID(rightPageNum);
				if (rightNationTID > 0)
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen(gameObject.name, 0L, rightNationTID, false);
					TSingleton<UIPrefabManager>.Instance.UpdateGrid(gameObject.name, "g10_3_2_3_Grid", 0);
				}
			}
		}
	}

	private void OnClick_g10_3_2_6_0_BG()
	{
	}

	[Preserve]
	private string Onxxx_g10_3_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string retstr = CSUtils.GetLocalString("CSG10_3__1");
		return retstr;
	}

	[Preserve]
	private string Onxxx_g10_3_2_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retstr = string.Empty;

		if (keyValue > 0)
		{
			long pageNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", keyValue);
			if (pageNum > 0)
			{
				retstr = pageNum.ToString() + CSUtils.GetLocalString("CSG10_3__2");
			}
		}

		return retstr;
	}

	[Preserve]
	private string Onxxx_g10_3_2_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retstr = string.Empty;

		if (keyValue > 0)
		{
			long nationGID = keyValue;
			if (nationGID > 0)
			{
				retstr = CSVDataParser.Instance.GetKoreanName("NationGroup", "NATG_NAME", nationGID);
				retstr += CSUtils.GetLocalString("CSG10_3__3");
			}
		}

		return retstr;
	}

	[Preserve]
	private string Onxxx_g10_3_2_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retstr = string.Empty;

		if (m_GridBuilder != null)
		{
			long nationTID = m_GridBuilder.GetSortData_Par1((int)keyValue);
			if (nationTID > 0)
			{
				retstr = CSVDataParser.Instance.GetCSVData("Nation", "NAT_MAP_BG", nationTID);

				if (TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(nationTID))
				{
					retstr += "_A";
				}
				else
				{
					retstr += "_D";
				}
			}
		}

		return retstr;
	}

	[Preserve]
	private string Onxxx_g10_3_2_3_1_3_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		string retString = string.Empty;

		if (m_GridBuilder != null)
		{
			long nationTID = m_GridBuilder.GetSortData_Par1((int)keyValue);
			if (nationTID > 0)
			{
				long nationPageNum = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MAP_NUM", nationTID);
				if (nationPageNum > 0)
				{
					retString = nationPageNum.ToString() + CSUtils.GetLocalString("CSG10_3__4");
				}
			}
		}

		return retString;
	}

	[Preserve]
	private string Onxxx_g10_3_2_3_1_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		StringBuilder retString = new StringBuilder();

		if (m_GridBuilder != null)
		{
			long nationTID = m_GridBuilder.GetSortData_Par1((int)keyValue);
			if (nationTID > 0)
			{
				string fullName = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", nationTID);
				char[] ar = fullName.ToCharArray();
				for (int i = 0; i < ar.Length; i++)
				{
					retString.Append(ar[i]);

					if (ar.Length != i + 1)
					{
						retString.Append("\n");
					}
				}
			}
		}

		return retString.ToString();
	}

	[Preserve]
	private string Onxxx_g10_3_2_3_1_5_Mask(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retString = string.Empty;

		if (m_GridBuilder != null)
		{
			BoxCollider cd = cgo.GetComponent<BoxCollider>();
			if (cd != null)
			{
				long nationTID = m_GridBuilder.GetSortData_Par1((int)keyValue);
				if (nationTID > 0)
				{
					if (TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(nationTID))
					{
						if (TSingleton<CSClientCaching>.Instance.m_NationTID == nationTID ||
							TSingleton<CSClientCaching>.Instance.m_NationTID == nationTID + CSReadOnly.Con_N_DefaultStartID ||
							TSingleton<CSClientCaching>.Instance.m_NationTID == nationTID + CSReadOnly.Con_H_DefaultStartID)
						{
							cd.enabled = false;
							retString = CSReadOnly.DEF_NAME_UI_1126;
						}
						else
						{
							cd.enabled = false;
						}
					}
					else
					{
						cd.enabled = true;
						retString = CSReadOnly.DEF_NAME_UI_1070;
					}
				}
			}
		}

		return retString;
	}

	[Preserve]
	private string Onxxx_g10_3_2_3_1_6_Lock(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retString = string.Empty;

		if (m_GridBuilder != null)
		{
			long nationTID = m_GridBuilder.GetSortData_Par1((int)keyValue);
			if (TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(nationTID) == false)
			{
				retString = CSReadOnly.DEF_NAME_UI_1272;
			}
		}

		return retString;
	}

	[Preserve]
	private string Onxxx_g10_3_2_3_1_7_1_Star(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retString = CSReadOnly.DEF_NAME_UI_1204;

		if (m_GridBuilder != null)
		{
			long nationTID = m_GridBuilder.GetSortData_Par1((int)keyValue);
			if (nationTID > 0)
			{
				LanvoTra.PlayerData.Nation n1 = CSPlayer.Instance.myPlayerInfoManager.GetNation(nationTID);
				if (n1 != null)
				{
					long first = n1.GetVarValue((long)NationAbilityType.NAT_FIRST_OCCUPATION);
					if (first == 1)
					{
						retString = CSReadOnly.DEF_NAME_UI_1201;
					}
				}
			}
		}

		return retString;
	}

	[Preserve]
	private string Onxxx_g10_3_2_3_1_7_2_Star(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retString = CSReadOnly.DEF_NAME_UI_1204;

		if (m_GridBuilder != null)
		{
			long nationTID = m_GridBuilder.GetSortData_Par1((int)keyValue);
			if (nationTID > 0)
			{
				nationTID = nationTID + CSReadOnly.Con_N_DefaultStartID;
				LanvoTra.PlayerData.Nation n1 = CSPlayer.Instance.myPlayerInfoManager.GetNation(nationTID);
				if (n1 != null)
				{
					long first = n1.GetVarValue((long)NationAbilityType.NAT_FIRST_OCCUPATION);
					if (first == 1)
					{
						retString = CSReadOnly.DEF_NAME_UI_1201;
					}
				}
			}
		}

		return retString;
	}

	[Preserve]
	private string Onxxx_g10_3_2_3_1_7_3_Star(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retString = CSReadOnly.DEF_NAME_UI_1204;

		if (m_GridBuilder != null)
		{
			long nationTID = m_GridBuilder.GetSortData_Par1((int)keyValue);
			if (nationTID > 0)
			{
				nationTID = nationTID + CSReadOnly.Con_H_DefaultStartID;
				LanvoTra.PlayerData.Nation n1 = CSPlayer.Instance.myPlayerInfoManager.GetNation(nationTID);
				if (n1 != null)
				{
					long first = n1.GetVarValue((long)NationAbilityType.NAT_FIRST_OCCUPATION);
					if (first == 1)
					{
						retString = CSReadOnly.DEF_NAME_UI_1201;
					}
				}
			}
		}

		return retString;
	}

	[Preserve]
	private string Onxxx_g10_3_2_4_LeftBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retString = string.Empty;

		if (keyValue > 0)
		{
			UIButton componet = cgo.GetComponent<UIButton>();
			BoxCollider boxCollider = cgo.GetComponent<BoxCollider>();
			if (boxCollider != null && componet != null)
			{
				long nationGID = keyValue;
				if (nationGID > 0)
				{
					long pageNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", nationGID);
					long leftPageNum = pageNum - 1;

					if (leftPageNum > 0)
					{
						boxCollider.enabled = true;
						retString = CSReadOnly.DEF_NAME_UI_1197;
						componet.normalSprite = retString;
					}
					else
					{
						boxCollider.enabled = false;
					}
				}
			}
		}

		return retString;
	}

	[Preserve]
	private string Onxxx_g10_3_2_5_RightBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retString = string.Empty;

		if (keyValue > 0)
		{
			UIButton componet = cgo.GetComponent<UIButton>();
			BoxCollider boxCollider = cgo.GetComponent<BoxCollider>();
			if (boxCollider != null && componet != null)
			{
				long nationGID = keyValue;
				if (nationGID > 0)
				{
					long pageNum = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_NUM", nationGID);
					long rightPageNum = pageNum + 1;

					if (pageNum > 0)
					{
						long rightNationTID = GetSelectNationGID(rightPageNum);
						if (rightNationTID > 0)
						{
							boxCollider.enabled = true;
							retString = CSReadOnly.DEF_NAME_UI_1197;
							componet.normalSprite = retString;
						}
						else
						{
							boxCollider.enabled = false;
						}
					}
				}
			}
		}

		return retString;
	}

	[Preserve]
	private string Onxxx_g10_3_2_6_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string retString = string.Empty;

		return retString;
	}

	/// <summary>
	/// Maps a page number to the NationGroup row key whose NATG_NUM equals it, via
	/// GetColumnSameKey. It returns 0 for a non-positive index or when no row matches, and callers
	/// treat 0 as no page.
	/// </summary>
	private long GetSelectNationGID(long a_NationIndex)
	{
		long retNationTID = 0;

		if (a_NationIndex > 0)
		{
			long cNationTID = CSVDataParser.Instance.GetColumnSameKey("NationGroup", "NATG_NUM", a_NationIndex);
			if (cNationTID > 0)
			{
				retNationTID = cNationTID;
			}
		}

		return retNationTID;
	}
}
