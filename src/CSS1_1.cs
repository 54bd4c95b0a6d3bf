/*
 * Chat window that caches its scroll view, input field and chat controller in Awake. InitUIManager
 * binds control names to label-text callbacks and to button handlers. Tab clicks ask CSChatManager
 * whether the output view may change. The public OnUpdateChatting…TypeUI methods record the
 * current input or output type and refresh the name label or the highlighted tab. Update_Text
 * forwards text to the controller and switches the scroll bar between a disabled and an active
 * look. Pausing or disabling moves the three shared UI roots and this window back to the origin.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSS1_1 : UIManager2
{
    private UIScrollView m_ScrollView;
    private UIInput m_Input_01;

    private CSChatController m_ChatController;

    /// <summary>
    /// Holds the enum's default value until OnUpdateInputUI first runs. The type button and the
    /// name label both read it.
    /// </summary>
    private CSEnum.CHAT.INPUT_TYPE m_InputType;
    /// <summary>
    /// Currently highlighted tab; OnUpdateOutputTabUI compares against it to know which tab to fade
    /// out.
    /// </summary>
    private CSEnum.CHAT.OUTPUT_TYPE m_OutputType;
    /// <summary>
    /// Both flags are cleared together whenever the UI roots are moved back to the origin.
    /// </summary>
    private bool isSlide = false;
    private bool isHUDSlide = false;

    private void Awake()
    {
        // These child paths must exist, or GetComponent on a null Transform throws during Awake.
        m_ScrollView = transform.Find("s1_1_1_Output" + "/" + "s1_1_1_1_ScrollView").GetComponent<UIScrollView>();
        m_Input_01 = transform.Find("s1_1_2_Input" + "/" + "s1_1_2_2_Group").GetComponent<UIInput>();
        // The true argument also finds the controller on inactive children.
        m_ChatController = transform.GetComponentInChildren<CSChatController>(true);
    }

    /// <summary>
    /// Releases this window first, then the manager's shared chat state.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
        CSChatManager.Instance.Release();
    }

    /// <summary>
    /// Each tab has two labels, and both resolve to the same localized string.
    /// </summary>
    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("s1_1_4_1_Label", Onxxx_TitleLabel);
        SpecialControlHandler.Add("s1_1_2_3_1_Name", Onxxx_s1_1_2_3_1_Name);
        
        SpecialControlHandler.Add("s1_1_3_1_1_1_Label", Onxxx_AllTabLabel);
        SpecialControlHandler.Add("s1_1_3_1_2_1_Label", Onxxx_AllTabLabel);

        SpecialControlHandler.Add("s1_1_3_2_1_1_Label", Onxxx_GuildTabLabel);
        SpecialControlHandler.Add("s1_1_3_2_2_1_Label", Onxxx_GuildTabLabel);

        SpecialControlHandler.Add("s1_1_3_3_1_1_Label", Onxxx_NormalTabLabel);
        SpecialControlHandler.Add("s1_1_3_3_2_1_Label", Onxxx_NormalTabLabel);

        SpecialControlHandler.Add("s1_1_3_4_1_1_Label", Onxxx_SystemTabLabel);
        SpecialControlHandler.Add("s1_1_3_4_2_1_Label", Onxxx_SystemTabLabel);

        SpecialControlHandler.Add("s1_1_3_5_1_1_Label", Onxxx_BattleTabLabel);
        SpecialControlHandler.Add("s1_1_3_5_2_1_Label", Onxxx_BattleTabLabel);

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("s1_1_0_BG", "OnClick_BG");
        EventButtonAdder("s1_1_1_0_BG", "OnClick_BG");

        // The integer is the parameter later cast to OUTPUT_TYPE in OnClick_s1_1_3_Group_BG, so
        // each button selects one output type.
        EventButtonAdder("s1_1_3_1_1_BG", "OnClick_s1_1_3_Group_BG", 7);
        EventButtonAdder("s1_1_3_2_1_BG", "OnClick_s1_1_3_Group_BG", 2);
        EventButtonAdder("s1_1_3_3_1_BG", "OnClick_s1_1_3_Group_BG", 1);
        EventButtonAdder("s1_1_3_4_1_BG", "OnClick_s1_1_3_Group_BG", 4);
        EventButtonAdder("s1_1_3_5_1_BG", "OnClick_s1_1_3_Group_BG", 6);

        EventButtonAdder("s1_1_2_3_TypeBtn", "OnClick_s1_1_2_3_TypeBtn");
        EventButtonAdder("s1_1_4_0_ExitBtn", "OnClick_s1_1_4_0_ExitBtn");
    }

    public void OnClick_s1_1_4_0_ExitBtn()
    {
        Set_Active(false);
    }

    void OnClick_BG()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("BG Touch");
        }
    }

    /// <summary>
    /// Closes by this object's name through the prefab manager rather than through Set_Active.
    /// </summary>
    public override void OnBackButton()
    {
        TSingleton<UIPrefabManager>.Instance.UIClose(name);
    }

    void OnClick_s1_1_2_3_TypeBtn()
    {
        // Opens the s1_9 UI with the current input type passed as an int.
        TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_9", 0, (int)m_InputType);
    }

    /// <summary>
    /// If the manager allows the change, the manager performs the update. Otherwise
    /// OnUpdateOutputConditionUI decides whether to show an error.
    /// </summary>
    void OnClick_s1_1_3_Group_BG(int a_Param)
    {
        if (CSChatManager.Instance.IsUpdateChattingOutputUI((CSEnum.CHAT.OUTPUT_TYPE)a_Param))
        {
            CSChatManager.Instance.OnUpdateChattingOutputTypeUI((CSEnum.CHAT.OUTPUT_TYPE)a_Param);
        }
        else
        {
            OnUpdateOutputConditionUI((CSEnum.CHAT.OUTPUT_TYPE)a_Param);
        }
    }

    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_1__1");

     }

    /// <summary>
    /// In whisper mode the label shows the target user's name; every other type shows its localized
    /// type name.
    /// </summary>
    private string Onxxx_s1_1_2_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string sResult = string.Empty;
        if (m_InputType == CSEnum.CHAT.INPUT_TYPE.WHISPER)
        {
            sResult = CSChatManager.Instance.WhisperUserName;
        }
        else
        {
            sResult = TSingleton<CSUIManagerUtils>.Instance.GetChattingInputTypeName(m_InputType);
        }
        return sResult;
     }

    private string Onxxx_AllTabLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_1__2");
     }

    private string Onxxx_GuildTabLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_1__3");
     }

    private string Onxxx_NormalTabLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_1__4");
     }

    private string Onxxx_SystemTabLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_1__5");
     }

    private string Onxxx_BattleTabLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSS1_1__12");
     }

    /// <summary>
    /// Resets the window to NORMAL input and ALL output through the manager.
    /// </summary>
    public void OnInitialize()
	{   
		CSChatManager.Instance.OnUpdateChattingInputTypeUI (CSEnum.CHAT.INPUT_TYPE.NORMAL);
		CSChatManager.Instance.OnUpdateChattingOutputTypeUI (CSEnum.CHAT.OUTPUT_TYPE.ALL);
	}

	//현재 아웃풋 타입 얻기
	public CSEnum.CHAT.OUTPUT_TYPE GetCurrentOutputType()
	{
		return m_OutputType;
	}

    //입력 타입 갱신
    public void OnUpdateChattingInputTypeUI(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        OnUpdateInputUI(a_Type);
    }

    //출력 타입 갱신
    public void OnUpdateChattingOutputTypeUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        OnUpdateOutputUI(a_Type);
    }

    // 채팅 입력 타입 갱신
    private void OnUpdateInputUI(CSEnum.CHAT.INPUT_TYPE a_Type)
    {
        m_InputType = a_Type;

        // Asks the root to refresh children named s1_1_2_3_1_Name, so the callback bound to that
        // name in InitUIManager can redraw with the new m_InputType.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", gameObject.name, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "s1_1_2_3_1_Name");
    }

    // 채팅 출력 타입 갱신
    private void OnUpdateOutputUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        OnUpdateOutputTabUI(a_Type);
    }

    // 출력 탭 UI 갱신
    private void OnUpdateOutputTabUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        // Selecting the current tab again does nothing. Switching from NORMAL to GUILD fades
        // s1_1_3_3_2_FG to alpha 0 and s1_1_3_2_2_FG to 1. DEFAULT, WHISPER, GM and ALL share
        // s1_1_3_1_2_FG, so switching from ALL to WHISPER hides and then reshows the same object,
        // and it stays visible.
        if (m_OutputType != a_Type)
        {
            GameObject goOld = GetOutputTabGO(m_OutputType);
            if (goOld != null)
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(goOld, 0.0f);
            }
            GameObject goNew = GetOutputTabGO(a_Type);
            if (goNew != null)
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(goNew,1.0f);
            }
            m_OutputType = a_Type;
        }
    }

    // 출력 탭 UI 갱신 전 검증
    private void OnUpdateOutputConditionUI(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        // Of the listed cases, only GUILD produces a message; the other cases leave the UI
        // unchanged.
        switch (a_Type)
        {
            case CSEnum.CHAT.OUTPUT_TYPE.DEFAULT:
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                MsgSystem2.Instance.OnMessage("GSYS_CHAT_ERROR", 0, 0, null, null, null);
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.WHISPER:
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.SYSTEM:
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.ALL:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Types without a case return null, and both callers skip a null tab.
    /// </summary>
    private GameObject GetOutputTabGO(CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        GameObject goRet = null;

        switch (a_Type)
        {
            case CSEnum.CHAT.OUTPUT_TYPE.DEFAULT:
                goRet = GetGameObject("s1_1_3_1_2_FG");
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.NORMAL:
                goRet = GetGameObject("s1_1_3_3_2_FG");
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.GUILD:
                goRet = GetGameObject("s1_1_3_2_2_FG");
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.WHISPER:
                goRet = GetGameObject("s1_1_3_1_2_FG");
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.SYSTEM:
                goRet = GetGameObject("s1_1_3_4_2_FG");
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.GM:
                goRet = GetGameObject("s1_1_3_1_2_FG");
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.BATTLE:
                goRet = GetGameObject("s1_1_3_5_2_FG");
                break;
            case CSEnum.CHAT.OUTPUT_TYPE.ALL:
                goRet = GetGameObject("s1_1_3_1_2_FG");
                break;
            default:
                break;
        }

        return goRet;
    }

    /// <summary>
    /// Empty input is ignored. After sending, the field is cleared and deselected so the next
    /// message starts fresh.
    /// </summary>
    public void Request_Chat()
    {
        if (!string.IsNullOrEmpty(m_Input_01.value))
        {
            CSChatManager.Instance.Request_Chat(m_Input_01.value);
            m_Input_01.value = string.Empty;
            m_Input_01.isSelected = false;
        }
    }

    /// <summary>
    /// The early return keeps repeat calls from registering the depth twice or clearing the input.
    /// Closing also deletes the s1_9 UI. The input is cleared on both open and close.
    /// </summary>
    public void Set_Active(bool flag)
    {
        if (gameObject.activeSelf == flag) return;
        gameObject.SetActive(flag);
        if (flag)
        {
            TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(gameObject);
        }
        else
        {
            TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(gameObject);
            TSingleton<UIPrefabManager>.Instance.UIDelete("s1_9");
        }
        m_Input_01.value = string.Empty;
    }

    public UIInput GetInput()
    {
        return m_Input_01;
    }

    /// <summary>
    /// Text updates are dropped while the window is hidden. The scroll bar must be a UIScrollBar
    /// whose foreground is a UISprite, or the casts throw.
    /// </summary>
    public void Update_Text(string text)
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }

        if (m_ChatController != null)
        {
            m_ChatController.Update_Text(text);
        }

        // Positions are refreshed before shouldMoveVertically is read, so the check reflects the
        // new text length.
        m_ScrollView.UpdatePosition();
        
        UIScrollBar scrollBar = (UIScrollBar)m_ScrollView.verticalScrollBar;
        
        bool a_MoveVertically = m_ScrollView.shouldMoveVertically;

        // When the content fits, the view snaps back and the bar is disabled and shown with
        // UI_1251. Otherwise the bar is enabled, force-updated to the new size and shown with
        // UI_1038.
        if (!a_MoveVertically)
        {
            //스크롤뷰를 초기 위치로 리셋
            m_ScrollView.ResetPosition();
            
            scrollBar.enabled = false;

            UISprite scrollBar_FG = (UISprite)scrollBar.foregroundWidget;
            scrollBar_FG.atlas = TSingleton<ResourceMgr>.Instance.GetAtlas("UI_1251");
            scrollBar_FG.spriteName = "UI_1251";

        }
        else
        {
            scrollBar.enabled = true;
            scrollBar.ForceUpdate();

            UISprite scrollBar_FG = (UISprite)scrollBar.foregroundWidget;
            scrollBar_FG.atlas = TSingleton<ResourceMgr>.Instance.GetAtlas("UI_1038");
            scrollBar_FG.spriteName = "UI_1038";
        }
    }

	void LateUpdate()
	{
	}

	/// <summary>
	/// Only pausing resets the roots and slide flags; resuming leaves positions as they are.
	/// </summary>
	public void OnApplicationPause(bool pause)
	{
		if (CSUtils.IsDebug ())
		{
			Debug.Log("ApplicationPause " + pause);
		}
		Transform baseRoot = TSingleton<CS2DAssetManager>.Instance.UIBaseRoot.transform;
		Transform secondRoot = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
		Transform assistRoot = TSingleton<CS2DAssetManager>.Instance.AssistRoot.transform;

		if (pause)
		{
			baseRoot.localPosition = new Vector3 (0, 0, 0);
			secondRoot.localPosition = new Vector3 (0, 0, 0);
			assistRoot.localPosition = new Vector3 (0, 0, 0);
			transform.localPosition = new Vector3 (0, 0, 0);
			isSlide = false;
			isHUDSlide = false;
		}
	}

	public void OnApplicationFocus(bool focusStatus)
	{
		if (CSUtils.IsDebug ())
		{
			Debug.Log("ApplicationFocus " + focusStatus);
		}
	}

	public void OnEnable()
	{
	}

	/// <summary>
	/// The same reset as on pause runs every time this window is disabled, whatever the pause
	/// state.
	/// </summary>
	public void OnDisable()
	{
		Transform baseRoot = TSingleton<CS2DAssetManager>.Instance.UIBaseRoot.transform;
		Transform secondRoot = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
		Transform assistRoot = TSingleton<CS2DAssetManager>.Instance.AssistRoot.transform;

		baseRoot.localPosition = new Vector3 (0, 0, 0);
		secondRoot.localPosition = new Vector3 (0, 0, 0);
		assistRoot.localPosition = new Vector3 (0, 0, 0);
		transform.localPosition = new Vector3 (0, 0, 0);

		isSlide = false;
		isHUDSlide = false;
	}
}
