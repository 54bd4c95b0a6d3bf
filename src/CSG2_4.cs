/*
 * Shows a popup for one scenario quest. OpenQuestUI stores the first id from the list, fills the
 * title and description labels, then shows the window. Clicking the background looks up the
 * scenario's start-message troops position and opens the world map there. The reward button opens
 * g2_5 with the stored id, RefreshUI reapplies that id, and the back button opens g2_12.
 */
using System.Collections.Generic;
using UnityEngine;
[AddComponentMenu("Scripts/UIManager2/CSG2_4")]
public class CSG2_4 : UIManager2
{
    // Component
    private Transform m_Popup = null;
    private UILabel m_Text = null;
    private UILabel m_DescText = null;
    private UIButton m_ExecuteBtn = null;
    private UIButton m_RewardBtn = null;
    /// <summary>
    /// Id of the scenario on screen. Zero means none has been set, and SetData ignores ids that are
    /// not positive, so a refresh keeps the last valid id.
    /// </summary>
    private long m_ScenarioTID = 0;

    protected override void OnDestroy() 
    {
        Release();
    }

	public override void OnBackButton()
	{
        TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
	}

    public override void RefreshUI()
    {
        SetData(m_ScenarioTID);
    }

    public void Awake()
    {
        m_Popup = UtilHelper.Find<Transform>(this.transform, "g2_4_0_Window");
        m_Text = UtilHelper.Find<UILabel>(this.transform, "g2_4_0_Window/g2_4_1_1_Label");
        m_DescText = UtilHelper.Find<UILabel>(this.transform, "g2_4_0_Window/g2_4_1_2_Label");
        m_RewardBtn = UtilHelper.Find<UIButton>(this.transform, "g2_4_0_Window/g2_4_1_3_RewardBtn");
        m_ExecuteBtn = UtilHelper.Find<UIButton>(this.transform, "g2_4_0_Window/g2_4_1_0_BG");
        EventDelegate.Add(m_ExecuteBtn.onClick, new EventDelegate.Callback(this.OnClickExecuteBtn));
        EventDelegate.Add(m_RewardBtn.onClick, new EventDelegate.Callback(this.OnClickRewardBtn));
        m_ScenarioTID = 0;
        // Awake clears the UI stack, so opening this screen starts a fresh navigation history.
        TSingleton<UIPrefabManager>.Instance.ResetUIStack();
    }

    private void OnClickExecuteBtn()
    {
        long currentQID = GetCurQuestID();
        // With no stored scenario (zero), the click does nothing.
        if(currentQID > 0)
        {
            // The scenario row gives a troops position id. That row's TPOS_NAT column is passed
            // with it to the world map.
            long nExecuteMessageTPOSID = CSVDataParser.Instance.GetCSVIntData("Scenario", "SCENARIO_START_MESSAGE_TPOSID", currentQID);
            long nTPOS_NAT = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", nExecuteMessageTPOSID);
            TSingleton<CSOpenUIManager>.Instance.OnOpenUI_WorldMap(nTPOS_NAT, nExecuteMessageTPOSID);
        }
    }

    private long GetCurQuestID()
    {
        return m_ScenarioTID;
    }

    private void OnClickRewardBtn()
    {
        // The reward screen gets the stored scenario id as its value.
        TSingleton<UIPrefabManager>.Instance.UIValOpen("g2_5", 0, m_ScenarioTID, false);
    }

    public void OpenQuestUI(List<long> a_QuestList)
    {
        // A null or empty list leaves the window closed. Only the first element is used, so [7, 9]
        // shows scenario 7.
        if (a_QuestList != null && a_QuestList.Count > 0)
        {
            SetData(a_QuestList[0]);
            OpenWindowUI();
        }
    }
    
    public void CloseQuestUI()
    {
        CloseWindowUI();
    }

    private void SetData( long a_ScenarioTID )
    {
        // A zero or negative id leaves the stored id and both labels unchanged.
        if( a_ScenarioTID > 0 )
        {
            m_ScenarioTID = a_ScenarioTID;

            m_Text.text = CSUtils.GetLocalString("CSG2_4__2");
            m_DescText.text = CSVDataParser.Instance.GetKoreanName("Scenario", "SCENARIO_STRING_DESC", a_ScenarioTID);
        }
    }

    private void OpenWindowUI()
    {
        this.m_Popup.gameObject.SetActive( true );
    }

    private void CloseWindowUI()
    {
        this.m_Popup.gameObject.SetActive( false );
    }

    public void Update()
    {
    }

}
