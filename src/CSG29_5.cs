/*
 * Holds the selected special mission for the detail page and wires the page up. InitUIManager
 * registers the control callbacks by name. OnMsg2 stores the group ID from the message and
 * resolves its first mission TID before passing the message on. The gain button either requests
 * the reward or opens the cash store. The two fields set in OnMsg2 are the shared state read by
 * the column callbacks, the press handler and the button.
 */
using UnityEngine;

/// <summary>
/// 특수 미션 상세 보기
/// </summary>
public partial class CSG29_5 : UIManager2
{
	/// <summary>
	/// Group ID from the last message; stays DEF_INIT_VALUE until OnMsg2 runs.
	/// </summary>
	private long m_SelectGID = CSReadOnly.DEF_INIT_VALUE;
	/// <summary>
	/// First mission TID of that group, resolved by GetSMTID; DEF_INIT_VALUE means no selection and
	/// blanks the reward columns.
	/// </summary>
	private long m_SelectTID = CSReadOnly.DEF_INIT_VALUE;

	public CSG29_5()
	{
	}

	//==================================================================================================
	// Release
	//==================================================================================================
	//**************************************************************************************************
	/// <summary>
	/// 삭제될 때
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}


	//==================================================================================================
	// Init
	//==================================================================================================
	//**************************************************************************************************
	/// <summary>
	/// 처음 초기화
	/// </summary>
	protected override void InitUIManager()
	{
		// Maps each control name to its callback: five header controls, then six per reward column
		// for columns 1 to 4, for 29 entries in all.
		this.SpecialControlHandler.Add("g29_5_1_1_0_BG", new ProcessSpecialControlFn(this.Onxxx_g29_5_1_1_0_BG));
		this.SpecialControlHandler.Add("g29_5_1_1_2_GainBtn", new ProcessSpecialControlFn(this.Onxxx_g29_5_1_1_2_GainBtn));
		this.SpecialControlHandler.Add("g29_5_1_1_2_1_Name", new ProcessSpecialControlFn(this.Onxxx_g29_5_1_1_2_1_Name));
		this.SpecialControlHandler.Add("g29_5_1_1_3_Desc", new ProcessSpecialControlFn(this.Onxxx_g29_5_1_1_3_Desc));
		this.SpecialControlHandler.Add("g29_5_1_1_4_Date", new ProcessSpecialControlFn(this.Onxxx_g29_5_1_1_4_Date));
		this.SpecialControlHandler.Add("g29_5_2_1_1_1_0_BG", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_1_0_BG));
		this.SpecialControlHandler.Add("g29_5_2_1_1_1_0_1_RarityBG", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_1_0_1_RarityBG));
		this.SpecialControlHandler.Add("g29_5_2_1_1_1_0_2_Icon", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_1_0_2_Icon));
		this.SpecialControlHandler.Add("g29_5_2_1_1_1_0_3_Amount", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_1_0_3_Amount));
		this.SpecialControlHandler.Add("g29_5_2_1_1_1_0_4_Name", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_1_0_4_Name));
		this.SpecialControlHandler.Add("g29_5_2_1_1_1_0_5_Grade", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_1_0_5_Grade));
		this.SpecialControlHandler.Add("g29_5_2_1_1_2_0_BG", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_2_0_BG));
		this.SpecialControlHandler.Add("g29_5_2_1_1_2_0_1_RarityBG", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_2_0_1_RarityBG));
		this.SpecialControlHandler.Add("g29_5_2_1_1_2_0_2_Icon", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_2_0_2_Icon));
		this.SpecialControlHandler.Add("g29_5_2_1_1_2_0_3_Amount", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_2_0_3_Amount));
		this.SpecialControlHandler.Add("g29_5_2_1_1_2_0_4_Name", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_2_0_4_Name));
		this.SpecialControlHandler.Add("g29_5_2_1_1_2_0_5_Grade", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_2_0_5_Grade));
		this.SpecialControlHandler.Add("g29_5_2_1_1_3_0_BG", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_3_0_BG));
		this.SpecialControlHandler.Add("g29_5_2_1_1_3_0_1_RarityBG", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_3_0_1_RarityBG));
		this.SpecialControlHandler.Add("g29_5_2_1_1_3_0_2_Icon", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_3_0_2_Icon));
		this.SpecialControlHandler.Add("g29_5_2_1_1_3_0_3_Amount", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_3_0_3_Amount));
		this.SpecialControlHandler.Add("g29_5_2_1_1_3_0_4_Name", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_3_0_4_Name));
		this.SpecialControlHandler.Add("g29_5_2_1_1_3_0_5_Grade", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_3_0_5_Grade));
		this.SpecialControlHandler.Add("g29_5_2_1_1_4_0_BG", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_4_0_BG));		
		this.SpecialControlHandler.Add("g29_5_2_1_1_4_0_1_RarityBG", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_4_0_1_RarityBG));
		this.SpecialControlHandler.Add("g29_5_2_1_1_4_0_2_Icon", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_4_0_2_Icon));
		this.SpecialControlHandler.Add("g29_5_2_1_1_4_0_3_Amount", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_4_0_3_Amount));
		this.SpecialControlHandler.Add("g29_5_2_1_1_4_0_4_Name", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_4_0_4_Name));
		this.SpecialControlHandler.Add("g29_5_2_1_1_4_0_5_Grade", new ProcessSpecialControlFn(this.Onxxx_g29_5_2_1_1_4_0_5_Grade));

		InitButtonHandler();
	}

	/// <summary>
	/// 메세지 처리
	/// </summary>
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// Both fields are updated before the base call, so anything the base call triggers already
		// reads the new mission rather than the previous one.
		m_SelectGID = a_KeyValue;
		m_SelectTID = GetSMTID(a_KeyValue);

		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}


	//==================================================================================================
	// 명령어 처리
	//==================================================================================================
	//**************************************************************************************************
	/// <summary>
	/// 뒤로가기
	/// </summary>
	public override void OnBackButton()
	{
		// Deletes the g29_1 page before the base back handling runs.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g29_1");

		base.OnBackButton();
	}
	
	//**************************************************************************************************
	/// <summary>
	/// 버튼 이벤트 등록
	/// </summary>
	protected void InitButtonHandler()
	{
		// The click target is given as a method-name string, so it must stay in step with
		// OnClick_g29_5_1_1_2_GainBtn.
		EventButtonAdder_ParamGameObject("g29_5_1_1_2_GainBtn", "OnClick_g29_5_1_1_2_GainBtn");
	}

	/// <summary>
	/// 상점 버튼처리
	/// </summary>
	/// <param name="a_GO"></param>
	private void OnClick_g29_5_1_1_2_GainBtn(GameObject a_GO)
	{
		// 가능하면
		if (CSPlayer.Instance.GetPlayerNation().IsRewardGainCondition(m_SelectGID, m_SelectTID))
		{
			// The request is sent only when a TID was resolved, so a passing gain check with no
			// TID does nothing. A failing check opens the cash store instead.
			if(m_SelectTID > CSReadOnly.DEF_INIT_VALUE)
			{
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(m_SelectTID);
			}
		}
		else // 불가능하면
		{
			TSingleton<CSUIManagerUtils>.Instance.OpenStore(
				BillingShopType.CASH, ShopListType.DEFAULT, false);
		}
	}
}
