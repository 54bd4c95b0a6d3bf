/*
 * Runs a popup that lists the star effects available to one squad in a grid, turns on the toggle
 * of the squad's current effect, and sends a change request when the apply button is pressed.
 * OnMsg2 stores the squad TID and replaces the incoming key value with that squad's current star
 * effect TID, so the base class binds the detail labels to the effect. It also seeds
 * m_StarEffectTID with that effect. After that, any grid toggle that is switched on overwrites
 * m_StarEffectTID. The apply button then reads both fields, so OnMsg2 must have run first or no
 * request is sent.
 */
using System.Collections.Generic;
using UnityEngine;

using DralaTec;
using LanvoTra;

public class CSG10_10 : UIManager2
{
	//----------------------------------------------
	// 멤버 변수들
	//----------------------------------------------

	private long m_SquadTID;
	private long m_StarEffectTID;

	/// <summary>
	/// 생성자
	/// </summary>
	public CSG10_10()
	{
	}

	/// <summary>
	/// 파괴자
	/// </summary>
	protected override void OnDestroy()
	{
		// Releases the base UI resources when Unity destroys this object.
		Release();
	}

	protected override void InitUIManager()
	{
		//------------------------------------------
		// UIControlHandler를 통해 SpecialControl
		// 핸들러를 등록한다.
		//------------------------------------------
		SpecialControlHandler.Add("g10_10_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g10_10_1_1_1_Title));
		// Each entry maps a control name to the callback that supplies its text or image for the
		// current key value.
		SpecialControlHandler.Add("g10_10_1_2_1_1_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g10_10_1_2_1_1_1_1_Icon));
		SpecialControlHandler.Add("g10_10_1_3_1_Name", new ProcessSpecialControlFn(Onxxx_g10_10_1_3_1_Name));
		SpecialControlHandler.Add("g10_10_1_3_2_Ability", new ProcessSpecialControlFn(Onxxx_g10_10_1_3_2_Ability));
		SpecialControlHandler.Add("g10_10_1_3_3_1_Name", new ProcessSpecialControlFn(Onxxx_g10_10_1_3_3_1_Name));

		InitButtonHandler();
	}

	public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		// Kept only for the apply button, because the key value passed on to the base below is the
		// star effect TID rather than the squad TID.
		m_SquadTID = VarKeyValue;
		m_StarEffectTID = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetStarEffectTID(VarKeyValue);

		base.OnMsg2(uiObjectName, msgID, VarKeyName, m_StarEffectTID, a_strPar);
	}

	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

		// Toggles also fire when they switch off. Only a toggle that is now on and has a positive
		// key changes the selection, so the last chosen effect survives deselection events.
		if (a_GO != null)
		{
			UIToggle a_Toggle = a_GO.GetComponent<UIToggle>();
			if (a_Toggle != null && a_Toggle.value == true)
			{
				long a_KeyValue = a_GO.GetComponent<UIContents>().GetKeyValue();

				if (a_KeyValue > 0)
				{
					m_StarEffectTID = a_KeyValue;
				}
			}


		}
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		// 스타 이펙트 GRID
		if (a_GO.name == "g10_10_1_2_1_1_Grid" && a_GridBuilder != null)
		{
			// Existing rows are destroyed first, so refreshing the grid for the same or another
			// squad does not stack duplicate rows.
			a_GridBuilder.ClearAndDestroy(this);

			long a_SquadTID = a_KeyValue;

			List<long> lstStarEffecTID = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetStarEffectListTIDBySquadID(a_SquadTID);


			for (int i = 0; i < lstStarEffecTID.Count; i++)
			{
				SortingData2 _data = new SortingData2();
				// Each row's key value is a star effect TID. The row index is its position in the
				// list returned for the squad.
				_data.KeyValue = lstStarEffecTID[i];

				a_GridBuilder.AddData(i, _data);
			}
			// The table must be rebuilt before the default toggle is set, because that step finds
			// rows by key value through GetChildByKeyValue.
			a_GridBuilder.ReMakeTable(this, false);

			//기본 장착 표시 별 효과에 대해 표시한다.
			OnActiveDefaultStartEffect(a_GridBuilder, a_SquadTID);
		
		}
	}

	/// <summary>
	/// 부대의 기본 장착 별 효과를 표시해준다.
	/// </summary>
	private void OnActiveDefaultStartEffect(NGUIGridBuilder a_GridBuilder, long a_SquadTID)
	{
		long a_SquadID = a_SquadTID;

		// The current effect and the list are read again here. Only a row whose key equals the
		// current effect is toggled on, so if the current effect is not in the list, no row starts
		// selected.
		long a_DefaultEffectID = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetStarEffectTID(a_SquadID);

		List<long> lstStarEffecTID = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetStarEffectListTIDBySquadID(a_SquadID);

		if (lstStarEffecTID != null)
		{
			for (int i = 0; i < lstStarEffecTID.Count; i++)
			{
				if (lstStarEffecTID[i] == a_DefaultEffectID)
				{
					GameObject a_GO = a_GridBuilder.GetChildByKeyValue(lstStarEffecTID[i]);
					if (a_GO != null)
					{
						// Searches children rather than the row itself for the toggle, so a toggle
						// nested below the row object is still found.
						UIToggle a_Toggle = a_GO.GetComponentInChildren<UIToggle>();

						if (a_Toggle != null)
						{
							a_Toggle.value = true;
						}
					}
				}
			}
		}
	}


	protected void InitButtonHandler()
	{
		EventButtonAdder_ParamGameObject("g10_10_1_1_2_ExitBtn", "OnClick_g10_10_1_1_2_ExitBtn");
		EventButtonAdder_ParamGameObject("g10_10_1_3_3_EnterBtn", "OnClick_g10_10_1_3_3_EnterBtn");
	}

	private void OnClick_g10_10_1_1_2_ExitBtn(GameObject a_GO)
	{
		// Exit deletes the popup without sending anything, so any toggled choice is discarded.
		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}

	//적용 버튼 클릭
	private void OnClick_g10_10_1_3_3_EnterBtn(GameObject a_GO)
	{
		// Sends the last selection, which is the squad's current effect from OnMsg2 unless a
		// toggle changed it. The popup is deleted right afterwards whether or not a packet went
		// out.
		OnChangeStarEffect(m_SquadTID, m_StarEffectTID);

		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}


	//----------------------------------------------
	// Callback 함수들
	//----------------------------------------------

	// <Label Cage="g10_10_1_1_1_Title">
	private string Onxxx_g10_10_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		//인덱스 스트링 테이블에서 가져옴
		return CSUtils.GetLocalString("CSG10_10__1");
	} // Onxxx_g10_10_1_1_1_Title ()

	// <Image Cage="g10_10_1_2_1_1_1_1_Icon">
	private string Onxxx_g10_10_1_2_1_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;

		string ImageWork = string.Empty;

		// A key of zero or less yields an empty image name, so no icon is looked up.
		if (keyValue > 0)
		{
			ImageWork = CSVDataParser.Instance.GetCSVData("StarEffect", "STAR_EFFECT_ICON", keyValue);
		}


		return ImageWork;
	}

	// <Label Cage="g10_10_1_3_1_Name">
	private string Onxxx_g10_10_1_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string szName = string.Empty;

		if (keyValue > 0)
		{
			// The name and the description are both read from the AE_Commander table, using the
			// key value bound to the control.
			szName = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", keyValue);
		}

		return szName;
	}

	// <Label Cage="g10_10_1_3_2_Ability">
	private string Onxxx_g10_10_1_3_2_Ability(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string szAbility = string.Empty;

		if (keyValue > 0)
		{
			szAbility = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", keyValue);
			// The table text marks line breaks with {N}, and these become real newlines for the
			// label.
			szAbility = szAbility.Replace("{N}", "\n");
		}

		return szAbility;
	}

	// <Label Cage="g10_10_1_3_3_1_Name">
	private string Onxxx_g10_10_1_3_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;

		//인덱스 스트링 테이블에서 가져옴
		return CSUtils.GetLocalString("CSG10_10__2");           //적용
	}



	/// <summary>
	/// 별 효과 변경하기
	/// </summary>
	private void OnChangeStarEffect(long a_SquadTID, long a_StarEffectTID)
	{
		if (a_SquadTID > 0)
		{
			// The request is addressed by the formation TID, which is read from the squad's
			// SQUAD_SY_GID column and widened from int to long.
			long a_FormationTID = (long)CSVDataParser.Instance.GetIntData("Squad", "SQUAD_SY_GID", a_SquadTID);
			long a_Star_EffectTID = a_StarEffectTID;

			OnSend_StarEffectChangePacket(a_FormationTID, a_Star_EffectTID);
		}
	}


	/// <summary>
	/// 별 효과 변경 패킷 보내기
	/// </summary>
	private void OnSend_StarEffectChangePacket(long a_FormationTID, long a_StarEffectTID)
	{
		// Nothing is sent unless both IDs are positive, so an unresolved formation or an empty
		// selection silently produces no request.
		if (a_FormationTID > 0 && a_StarEffectTID > 0)
		{
			byte[] SendBuffer = new byte[VarParser.PACKETSIZE_64];

			COutputBuffer SendBuff = new COutputBuffer(SendBuffer);

			// The formation TID is written before the star effect TID as variable-length 64-bit
			// values into the 64-byte buffer.
			SendBuff.WriteVariant64(a_FormationTID);
			SendBuff.WriteVariant64(a_StarEffectTID);


			// Only the bytes actually written, as reported by Length(), are sent rather than the
			// whole buffer.
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.STARNAMESET_REQ, SendBuff.Length(), SendBuffer);
		}
	}
}
