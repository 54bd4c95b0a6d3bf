/*
 * Runs the battle screen's HUD as a partial of a UIManager2 subclass. InitUIManager calls the base
 * setup, then registers display handlers keyed by control name, then button and toggle events
 * whose strings match methods of this class, such as OnTouch_8201_2_1_5_Chat. User input flows
 * from those events into CSBattleObjectMgr requests, PlayerPrefsInfo settings and popups opened
 * through UIPrefabManager. The selected tactic and helper slot are shared with CSBattleUIUpdator.
 * The speed and auto buttons each clear their own effect children before they may replay an
 * effect, so effects do not pile up across presses.
 */
using System;
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

public partial class CSBattle_UIManager : UIManager2
{
  
    List<Int64> cmdList;

    /// <summary>
    /// Starts at 10 because the helper toggles registered in InitToggleHandler pass 10, 11 and 12
    /// as their parameters, so the default matches the first helper slot.
    /// </summary>
    private long m_SelectHelperIndex = 10;

    private GameObject hpbar;

    private Transform tr;

    private Transform labeltr;

    /// <summary>
    /// Tactic toggle that OnTouch_TacticsCancelBtn turns off when it is set and on; null means no
    /// tactic toggle is held.
    /// </summary>
    private UIToggle m_SelectedTactics;

    /// <summary>
    /// Maps an Int64 key to a list of Int64 values; the code here only creates the empty
    /// dictionary.
    /// </summary>
    private Dictionary<Int64, List<Int64>> m_DicSaveCMDNameUID = new Dictionary<Int64, List<Int64>>();

    private Dictionary<Int64, string> m_DicConvertCMDName = new Dictionary<Int64, string>();

    private NGUIGridBuilder m_centerLeftBattleIconGridBuilder;

    private NGUIGridBuilder m_centerRightBattleIconGridBuilder;

    private NGUIGridBuilder m_leftBattleIconGridBuilder;

    private NGUIGridBuilder m_rightBattleIconGridBuilder;

    private NGUIGridBuilder m_SkillIconGridBuilder;

    private NGUIGridBuilder m_LeftBufIconGridBuilder;

    private NGUIGridBuilder m_RightBufIconGridBuilder;

    private bool isMoving;

    #region CheckCoolTime

    private Int64 _lastUpdate_ASPE = -1;

    /// <summary>
    /// Starts at 10; the code here does not change it.
    /// </summary>
    private int m_TimerCount = 10;
       
    #endregion

    #region ToolTip

    /// <summary>
    /// Starts true, meaning the tactics tooltip begins closed.
    /// </summary>
    private bool isClosedTacticsTip = true;

    #endregion
    #region Override Function

    /// <summary>
    /// Sets up every control handler for the battle HUD; the base setup runs first, then the
    /// special display handlers, then the button and toggle events.
    /// </summary>
    protected override void InitUIManager()
    {
        // The base class is set up before this class adds handlers, so the additions below are
        // layered on top of whatever the base registers.
        base.InitUIManager();
        
        #region LeftHUD
        // Each entry ties a HUD control name to the method that fills or updates that control; the
        // keys are exact control names, so a renamed control silently loses its handler.
        SpecialControlHandler.Add("8201_1_2_1_Name", Onxxx_8201_1_2_1_Name);
        SpecialControlHandler.Add("8201_1_2_3_Level", Onxxx_8201_1_2_3_Level);

        SpecialControlHandler.Add("8201_1_2_3_1_Label", Onxxx_8201_1_2_3_1_Label);
        SpecialControlHandler.Add("8201_1_2_3_2_Label", Onxxx_8201_1_2_3_2_Label);

        SpecialControlHandler.Add("8201_1_2_2_1_0_BG", Onxxx_8201_1_2_2_1_0_BG);
        SpecialControlHandler.Add("8201_1_2_2_1_1_FG", Onxxx_8201_1_2_2_1_1_FG);

        SpecialControlHandler.Add("8201_1_2_2_1_2_Label", Onxxx_8201_1_2_2_1_2_Label);

        // The 8201_1_3_2 bar controls reuse the 8201_1_2_2 handlers, so one handler serves both
        // sides; any side-specific output has to come from inside those handlers.
        SpecialControlHandler.Add("8201_1_3_2_1_0_BG", Onxxx_8201_1_2_2_1_0_BG);
        SpecialControlHandler.Add("8201_1_3_2_1_1_FG", Onxxx_8201_1_2_2_1_1_FG);
        SpecialControlHandler.Add("8201_1_3_2_1_2_Label", Onxxx_8201_1_2_2_1_2_Label);
        #endregion

        #region CenterRightHUD
        SpecialControlHandler.Add("8201_1_3_1_Name", Onxxx_8201_1_3_1_Name);
        SpecialControlHandler.Add("8201_1_3_3_Level", Onxxx_8201_1_3_3_Level);

        SpecialControlHandler.Add("8201_1_3_3_1_Label", Onxxx_8201_1_3_3_1_Label);
        SpecialControlHandler.Add("8201_1_3_3_2_Label", Onxxx_8201_1_3_3_2_Label);

        SpecialControlHandler.Add("8201_1_4_AI", Onxxx_8201_1_4_AI);
        #endregion

        // From here the keys come in 8201_2_2 and 8201_2_3 pairs, many of which share one handler,
        // for example the two portraits, skill names, Mos and Enchant controls.
        SpecialControlHandler.Add("8201_2_1_3_1_2_Name", Onxxx_8201_2_1_3_1_2_Name);
        SpecialControlHandler.Add("8201_2_1_3_2_2_Name", Onxxx_8201_2_1_3_2_2_Name);

        SpecialControlHandler.Add("8201_2_2_1_2_Level", Onxxx_8201_2_2_1_2_Level);
        SpecialControlHandler.Add("8201_2_2_1_3_Name", Onxxx_8201_2_2_1_3_Name);

        SpecialControlHandler.Add("8201_2_2_1_5_0_Portrait", Onxxx_8201_2_2_1_5_Portrait);

        SpecialControlHandler.Add("8201_2_3_1_2_Level", Onxxx_8201_2_3_1_2_Level);
        SpecialControlHandler.Add("8201_2_3_1_3_Name", Onxxx_8201_2_3_1_3_Name);

        // The second portrait uses the same handler as the first portrait.
        SpecialControlHandler.Add("8201_2_3_1_5_0_Portrait", Onxxx_8201_2_2_1_5_Portrait);

        SpecialControlHandler.Add("8201_2_2_1_1_ProgressBar", Onxxx_8201_2_2_1_1_ProgressBar);
        SpecialControlHandler.Add("8201_2_3_1_1_ProgressBar", Onxxx_8201_2_3_1_1_ProgressBar);

        SpecialControlHandler.Add("8201_2_1_4_1_Label", Onxxx_8201_2_1_4_1_Label);
        SpecialControlHandler.Add("8201_4_1_1_SkillName", Onxxx_8201_4_1_1_SkillName);
        SpecialControlHandler.Add("8201_4_1_1_0_BG", Onxxx_8201_4_1_1_0_BG);
        SpecialControlHandler.Add("8201_4_1_2_SkillName", Onxxx_8201_4_1_2_SkillName);

        SpecialControlHandler.Add("8201_2_2_2_9_SkillName", Onxxx_8201_2_2_2_9_SkillName);
        SpecialControlHandler.Add("8201_2_3_2_9_SkillName", Onxxx_8201_2_2_2_9_SkillName);

        SpecialControlHandler.Add("8201_2_2_2_6_Mos", Onxxx_8201_2_2_2_6_Mos);
        SpecialControlHandler.Add("8201_2_3_2_6_Mos", Onxxx_8201_2_2_2_6_Mos);

        SpecialControlHandler.Add("8201_2_2_2_11_Grade", Onxxx_8201_2_2_2_11_Grade);
        SpecialControlHandler.Add("8201_2_3_2_11_Grade", Onxxx_8201_2_3_2_11_Grade);

        SpecialControlHandler.Add("8201_2_2_2_12_Enchant", Onxxx_8201_2_2_2_12_Enchant);
        SpecialControlHandler.Add("8201_2_3_2_12_Enchant", Onxxx_8201_2_2_2_12_Enchant);

        SpecialControlHandler.Add("8201_2_2_2_4_Name", Onxxx_8201_2_2_2_4_Name);
        SpecialControlHandler.Add("8201_2_3_2_4_Name", Onxxx_8201_2_3_2_4_Name);

        SpecialControlHandler.Add("8201_2_2_2_2_HP", Onxxx_8201_2_2_2_2_HP);
        SpecialControlHandler.Add("8201_2_3_2_2_HP", Onxxx_8201_2_3_2_2_HP);

        // Three tactic slots, 0 to 2, each with its own Tactics and Icon handler on both the
        // 8201_2_2 and 8201_2_3 branches.
        SpecialControlHandler.Add("8201_2_2_2_16_0_Tactics", Onxxx_8201_2_2_2_16_0_Tactics);
        SpecialControlHandler.Add("8201_2_2_2_16_1_Tactics", Onxxx_8201_2_2_2_16_1_Tactics);
        SpecialControlHandler.Add("8201_2_2_2_16_2_Tactics", Onxxx_8201_2_2_2_16_2_Tactics);

        SpecialControlHandler.Add("8201_2_2_2_16_0_1_Icon", Onxxx_8201_2_2_2_16_0_1_Icon);
        SpecialControlHandler.Add("8201_2_2_2_16_1_1_Icon", Onxxx_8201_2_2_2_16_1_1_Icon);
        SpecialControlHandler.Add("8201_2_2_2_16_2_1_Icon", Onxxx_8201_2_2_2_16_2_1_Icon);

        SpecialControlHandler.Add("8201_2_3_2_16_0_Tactics", Onxxx_8201_2_3_2_16_0_Tactics);
        SpecialControlHandler.Add("8201_2_3_2_16_1_Tactics", Onxxx_8201_2_3_2_16_1_Tactics);
        SpecialControlHandler.Add("8201_2_3_2_16_2_Tactics", Onxxx_8201_2_3_2_16_2_Tactics);

        SpecialControlHandler.Add("8201_2_3_2_16_0_1_Icon", Onxxx_8201_2_3_2_16_0_1_Icon);
        SpecialControlHandler.Add("8201_2_3_2_16_1_1_Icon", Onxxx_8201_2_3_2_16_1_1_Icon);
        SpecialControlHandler.Add("8201_2_3_2_16_2_1_Icon", Onxxx_8201_2_3_2_16_2_1_Icon);

        // Three helper slots, each with an Icon, a BG and a Mask handler; the BG controls are also
        // the toggles passed 10 to 12 in InitToggleHandler.
        SpecialControlHandler.Add("8201_3_1_1_1_1_Icon", Onxxx_8201_3_1_1_1_1_Icon);
        SpecialControlHandler.Add("8201_3_1_1_2_1_Icon", Onxxx_8201_3_1_1_2_1_Icon);
        SpecialControlHandler.Add("8201_3_1_1_3_1_Icon", Onxxx_8201_3_1_1_3_1_Icon);

        SpecialControlHandler.Add("8201_3_1_1_1_0_BG", Onxxx_8201_3_1_1_1_0_BG);
        SpecialControlHandler.Add("8201_3_1_1_2_0_BG", Onxxx_8201_3_1_1_2_0_BG);
        SpecialControlHandler.Add("8201_3_1_1_3_0_BG", Onxxx_8201_3_1_1_3_0_BG);

        SpecialControlHandler.Add("8201_3_1_1_1_2_Mask", Onxxx_8201_3_1_1_1_2_Mask);
        SpecialControlHandler.Add("8201_3_1_1_2_2_Mask", Onxxx_8201_3_1_1_2_2_Mask);
        SpecialControlHandler.Add("8201_3_1_1_3_2_Mask", Onxxx_8201_3_1_1_3_2_Mask);

        SpecialControlHandler.Add("8201_3_2_1_1_1_Icon", Onxxx_8201_3_2_1_1_1_Icon);
        SpecialControlHandler.Add("8201_3_2_1_2_1_Icon", Onxxx_8201_3_2_1_2_1_Icon);
        SpecialControlHandler.Add("8201_3_2_1_3_1_Icon", Onxxx_8201_3_2_1_3_1_Icon);

        SpecialControlHandler.Add("8201_3_2_1_1_0_BG", Onxxx_8201_3_2_1_1_0_BG);
        SpecialControlHandler.Add("8201_3_2_1_2_0_BG", Onxxx_8201_3_2_1_2_0_BG);
        SpecialControlHandler.Add("8201_3_2_1_3_0_BG", Onxxx_8201_3_2_1_3_0_BG);

        SpecialControlHandler.Add("8201_3_2_1_1_2_Mask", Onxxx_8201_3_2_1_1_2_Mask);
        SpecialControlHandler.Add("8201_3_2_1_2_2_Mask", Onxxx_8201_3_2_1_2_2_Mask);
        SpecialControlHandler.Add("8201_3_2_1_3_2_Mask", Onxxx_8201_3_2_1_3_2_Mask);

        SpecialControlHandler.Add("8201_1_2_5_0_1_Icon", Onxxx_8201_1_2_5_0_1_Icon);

        SpecialControlHandler.Add("8201_1_3_5_0_1_Icon", Onxxx_8201_1_3_5_0_1_Icon);

        SpecialControlHandler.Add("8201_3_1_2_TacticsGroup", Onxxx_8201_3_1_2_TacticsGroup);

        // These BG controls are also the tactic toggles that InitToggleHandler wires to
        // OnChange_TacticsGroup with indexes 0 to 2.
        SpecialControlHandler.Add("8201_3_1_2_0_0_BG", Onxxx_8201_3_1_2_0_0_BG);
        SpecialControlHandler.Add("8201_3_1_2_1_0_BG", Onxxx_8201_3_1_2_1_0_BG);
        SpecialControlHandler.Add("8201_3_1_2_2_0_BG", Onxxx_8201_3_1_2_2_0_BG);

        SpecialControlHandler.Add("8201_3_1_2_0_1_Icon", Onxxx_8201_3_1_2_0_1_Icon);
        SpecialControlHandler.Add("8201_3_1_2_1_1_Icon", Onxxx_8201_3_1_2_1_1_Icon);
        SpecialControlHandler.Add("8201_3_1_2_2_1_Icon", Onxxx_8201_3_1_2_2_1_Icon);

        SpecialControlHandler.Add("8201_3_1_2_0_2_Amount", Onxxx_8201_3_1_2_0_2_Amount);
        SpecialControlHandler.Add("8201_3_1_2_1_2_Amount", Onxxx_8201_3_1_2_1_2_Amount);
        SpecialControlHandler.Add("8201_3_1_2_2_2_Amount", Onxxx_8201_3_1_2_2_2_Amount);

        SpecialControlHandler.Add("8201_3_1_2_3_1_Label", Onxxx_8201_3_1_2_3_1_Label);

        SpecialControlHandler.Add("8201_3_2_2_TacticsGroup", Onxxx_8201_3_2_2_TacticsGroup);

        SpecialControlHandler.Add("8201_3_2_2_0_0_BG", Onxxx_8201_3_2_2_0_0_BG);
        SpecialControlHandler.Add("8201_3_2_2_1_0_BG", Onxxx_8201_3_2_2_1_0_BG);
        SpecialControlHandler.Add("8201_3_2_2_2_0_BG", Onxxx_8201_3_2_2_2_0_BG);

        SpecialControlHandler.Add("8201_3_2_2_0_1_Icon", Onxxx_8201_3_2_2_0_1_Icon);
        SpecialControlHandler.Add("8201_3_2_2_1_1_Icon", Onxxx_8201_3_2_2_1_1_Icon);
        SpecialControlHandler.Add("8201_3_2_2_2_1_Icon", Onxxx_8201_3_2_2_2_1_Icon);

        SpecialControlHandler.Add("8201_3_3_1_1_1_Name", Onxxx_8201_3_3_1_1_1_Name);
        SpecialControlHandler.Add("8201_3_3_1_1_3_Bact", Onxxx_8201_3_3_1_1_3_Bact);

        SpecialControlHandler.Add("8201_2_2_2_5_Icon", Onxxx_8201_2_2_2_5_Icon);
        SpecialControlHandler.Add("8201_2_3_2_5_Icon", Onxxx_8201_2_3_2_5_Icon);

        SpecialControlHandler.Add("8201_2_2_2_3_TextHP", Onxxx_8201_2_2_2_3_TextHP);
        SpecialControlHandler.Add("8201_2_3_2_3_TextHP", Onxxx_8201_2_3_2_3_TextHP);

        SpecialControlHandler.Add("8201_2_1_1_1_Name", Onxxx_8201_2_1_1_1_Name);
        SpecialControlHandler.Add("8201_2_1_2_1_Name", Onxxx_8201_2_1_2_1_Name);

        SpecialControlHandler.Add("8201_2_1_3_3_1_0_BG", Onxxx_8201_2_1_3_3_1_0_BG);
        // Both emotion BG controls share one handler.
        SpecialControlHandler.Add("8201_2_1_3_3_2_0_BG", Onxxx_8201_2_1_3_3_1_0_BG);

        // The auto and speed controls get a display handler here and also a click handler in
        // InitButtonHandler.
        SpecialControlHandler.Add("8201_2_1_1_AutoToggle", Onxxx_8201_2_1_1_AutoToggle);
        SpecialControlHandler.Add("8201_2_1_2_SpeedButton", Onxxx_8201_2_1_2_SpeedButton);

        SpecialControlHandler.Add("8201_2_1_6_Emotion", Onxxx_8201_2_1_6_Emotion);

        #endregion

        // Button and toggle events are wired after the display handlers, then reinforcement
        // targets are set up.
        InitButtonHandler();
        InitToggleHandler();
        InitReinforcementTarget();
    }
    #region OnGameStart

    /// <summary>
    /// Acts only when the battle has started and the current troop is not a tutorial troop. A raid
    /// opens g2_12 without pausing. Other battles pause only when they are neither PVP nor timed,
    /// then open g2_11 in the BATTLE scene or g2_12 in any other scene.
    /// </summary>
    public override void OnBackButton()
    {
        if (CSBattleObjectMgr.Instance.IsBattleStarted && TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop() == false)
        {
            if (CSBattleObjectMgr.Instance.GetBattleDetailType() == BattleDetailType.BT_RAID)
            {
                TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
            }
            else
            {
                // PVP and timer battles keep running while the popup is open; only battles that
                // are neither get paused.
                if (!CSBattleObjectMgr.Instance.IsPVP() && !CSBattleObjectMgr.Instance.DoNeedTimer())
                {
                    TSingleton<CSUtilManager>.Instance.OnGamePause();
                }
                if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.BATTLE) 
                {
                    TSingleton<UIPrefabManager>.Instance.UIOpen("g2_11", true, false);
                }
                else
                {
                    TSingleton<UIPrefabManager>.Instance.UIOpen("g2_12", true, false);
                }
            }
        }
    }

    // Button Handler Section
    protected void InitButtonHandler()
    {
        EventButtonAdder("8201_2_1_5_Chat", "OnTouch_8201_2_1_5_Chat");
        EventButtonAdder("8201_2_1_6_Emotion", "OnTouch_8201_2_1_6_Emotion");

        EventButtonAdder_ParamGameObject("8201_2_1_1_AutoToggle", "OnClick_8201_2_1_1_AutoToggle");
        EventButtonAdder_ParamGameObject("8201_2_1_2_SpeedButton", "OnClick_8201_2_1_2_SpeedButton");

        // All three tactic tooltip buttons share one handler, which does not tell them apart.
        EventButtonAdder("8201_3_1_2_0_2_ToolTipBtn", "OnTouch_TacticsTooltipBtn");
        EventButtonAdder("8201_3_1_2_1_2_ToolTipBtn", "OnTouch_TacticsTooltipBtn");
        EventButtonAdder("8201_3_1_2_2_2_ToolTipBtn", "OnTouch_TacticsTooltipBtn");

        // The on-screen back button runs the same path as the device back action.
        EventButtonAdder("8201_5_1_Btn", "OnBackButton");
    }

    /// <summary>
    /// Binds toggles to handlers; the third argument is passed to a shared handler so it can tell
    /// which slot changed (10 to 12 for helpers, 0 to 2 for tactics).
    /// </summary>
    protected void InitToggleHandler()
    {
        EventToggleAdder("8201_1_2_4_BuffToggle", "ToggleEventHandler_8201_1_2_4_BuffToggle");
        EventToggleAdder("8201_1_3_4_BuffToggle", "ToggleEventHandler_8201_1_3_4_BuffToggle");

        EventToggleAdder("8201_3_1_1_1_0_BG", "OnChange_8201_3_1_Group_Helper", 10);
        EventToggleAdder("8201_3_1_1_2_0_BG", "OnChange_8201_3_1_Group_Helper", 11);
        EventToggleAdder("8201_3_1_1_3_0_BG", "OnChange_8201_3_1_Group_Helper", 12);

        EventToggleAdder("8201_3_1_2_0_0_BG", "OnChange_TacticsGroup", 0);
        EventToggleAdder("8201_3_1_2_1_0_BG", "OnChange_TacticsGroup", 1);
        EventToggleAdder("8201_3_1_2_2_0_BG", "OnChange_TacticsGroup", 2);
    }
    /// <summary>
    /// Forwards UI messages to the base handling unchanged.
    /// </summary>
    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    private void OnTouch_8201_2_1_5_Chat()
    {
        CSChatManager.Instance.Set_Active_ChatUI(true);
        
    }

    /// <summary>
    /// Opens the g5_5 popup, casts it to CSG5_5 and calls InitUI on it right after opening.
    /// </summary>
    private void OnTouch_8201_2_1_6_Emotion()
    {
        CSG5_5 ui = (CSG5_5)TSingleton<UIPrefabManager>.Instance.UIOpen("g5_5", true, false);

        ui.InitUI();
    }

    /// <summary>
    /// Explains why a tactic can't be used. Below player level 15 it shows the level message.
    /// Otherwise it shows the turn message while the battle turn is below 5. Example: level 20 on
    /// turn 3 gets the turn message; level 20 on turn 5 gets no message.
    /// </summary>
    private void OnTouch_TacticsTooltipBtn()
    {
        long levelPlayer = CSUsersInfo.Instance.GetPlayerLevel();

        if (levelPlayer < 15)
        {
            MsgSystem2.Instance.OnMessage("TEXTBOX_TACTICS_LEVELSHORTAGE", 0, 0, null, null, null);
        }
        else
        {
            Int64 nOwner = CSBattleObjectMgr.Instance.CurbattleTurn;
            if (nOwner < 5)
            {
                MsgSystem2.Instance.OnMessage("TEXTBOX_CANTUSE_TACTICS_TURN", 0, 0, null, null, null);
            }
        }
    }

    /// <summary>
    /// Does nothing unless a tactic toggle is held and on. Otherwise it turns the toggle off and
    /// resets CSBattleUIUpdator to index -1 and SelectType.None, meaning nothing is selected. It
    /// then closes the tooltip at once and clears UICamera.selectedObject so NGUI no longer treats
    /// the toggle as selected.
    /// </summary>
    private void OnTouch_TacticsCancelBtn()
    {
        if (m_SelectedTactics != null && m_SelectedTactics.value)
        {
            TSingleton<CSUtilManager>.Instance.ToggleOff(m_SelectedTactics);
            CSBattleUIUpdator.Instance.nCurSelectedTacticsIndex = -1;
            CSBattleUIUpdator.Instance.nCurSelectedType = CSBattleUIUpdator.SelectType.None;
            ActTacticsTooltipCloseImmediate();
            UICamera.selectedObject = null;
        }
    }

    /// <summary>
    /// Flips the current auto-battle state, saves the new value as a preference and asks
    /// CSBattleObjectMgr to change it; the button's look is set by OnUpdateAutoButton, not here.
    /// </summary>
    protected void OnClick_8201_2_1_1_AutoToggle(GameObject a_GO)
    {
        if (CSUtils.IsDebug())
        {
            Debug.LogFormat("<color={0}>Request Auto Button State : [ {1} ]</color>", Colors.silver, !CSBattleObjectMgr.Instance.IsAutoBattle());
        }

        // The value is read again after the debug log, so both show the same requested state.
        bool _autoBattleVariable = !(CSBattleObjectMgr.Instance.IsAutoBattle());
        PlayerPrefsInfo.Instance.SetBattleAutoState(_autoBattleVariable);
        CSBattleObjectMgr.Instance.RequestChangeEntrust(_autoBattleVariable);
    }

    /// <summary>
    /// Cycles the battle speed 1, 2, 3, 1 and keeps PlayerPrefs, the button sprite and the label in
    /// step; PVP refuses the change with a message.
    /// </summary>
    private void OnClick_8201_2_1_2_SpeedButton(GameObject a_GO)
    {
        if (CSBattleObjectMgr.Instance.IsPVP())
        {
            MsgSystem2.Instance.OnMessage("TEXTBOX_TIMESCALE_PROHIBITION", 0L, 0L, null, null, null);
            return;
        }
        UILabel lb = a_GO.GetComponentInChildren<UILabel>();
        if (lb != null) {
            bool isPlayEffect = true;

            Debug.LogError("Battle Speed : " + PlayerPrefsInfo.Instance.GetBattleSpeedState());
            // Example: a stored state of 2 takes the second branch, so the speed becomes X3, 3 is
            // saved and the label shows 3. The state is read again at each test, and any value
            // other than 1, 2 or 3 falls to the final branch and resets to 1.
            if (PlayerPrefsInfo.Instance.GetBattleSpeedState() == 1)
            {
                CSBattleObjectMgr.Instance.SetBattleSpeed(CSBattleObjectMgr.BATTLE_SPEED.X2);
                PlayerPrefsInfo.Instance.SetBattleSpeedState(2);
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Battle_1026", true);
                lb.text = "2";                
            }
            else if(PlayerPrefsInfo.Instance.GetBattleSpeedState() == 2){
                CSBattleObjectMgr.Instance.SetBattleSpeed(CSBattleObjectMgr.BATTLE_SPEED.X3);
                PlayerPrefsInfo.Instance.SetBattleSpeedState(3);
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Battle_1026", true);
                lb.text = "3";
            }
            else if(PlayerPrefsInfo.Instance.GetBattleSpeedState() == 3)
            {
                // Returning to 1x uses the Battle_1052 sprite and turns off the effect, so normal
                // speed shows no highlight.
                CSBattleObjectMgr.Instance.SetBattleSpeed(CSBattleObjectMgr.BATTLE_SPEED.X1);
                PlayerPrefsInfo.Instance.SetBattleSpeedState(1);
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Battle_1052", true);
                lb.text = "1";                
                isPlayEffect = false;
            }
            else
            {
                CSBattleObjectMgr.Instance.SetBattleSpeed(CSBattleObjectMgr.BATTLE_SPEED.X1);
                PlayerPrefsInfo.Instance.SetBattleSpeedState(1);
                TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Battle_1052", true);
                lb.text = "1";                
                isPlayEffect = false;
            }

            // Includes inactive children, so hidden effects left from earlier presses are found
            // too; each named effect child is removed at once so the effect played below does not
            // stack on an old one.
            CSUIEffectContents[] _go = a_GO.GetComponentsInChildren<CSUIEffectContents>(true);
            if (_go.Length > 0)
            {
                foreach (var obj in _go)
                {
                    if (obj.GetStrName() != null)
                    {
                        Transform _tr = a_GO.transform.Find(obj.GetStrName());
                        DestroyImmediate(_tr.gameObject);
                    }
                }
                
            }

            // The index is looked up on every press but used only when an effect plays.
            int iNum = GetEffectIndex(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Speed);
            if (isPlayEffect)
            {
                TSingleton<CSEffectManager>.Instance.PlayUIEffect(iNum, a_GO.transform.position, a_GO.transform, true);
                // Runs after the effect is created so the new effect child is present when the
                // control's effect attributes are updated.
                OnUpdateEffectAttribute("8201_2_1_2_SpeedButton");         
            }
        }
    }

    /// <summary>
    /// Shows the auto-battle state on the auto toggle. CONTROL and CONTROL_DISABLE set the sprite
    /// without an effect. AUTO_ACTIVE and AUTO_DISABLE set the sprite and replay the auto effect.
    /// Any other state keeps the current sprite but still replays the effect.
    /// </summary>
    public void OnUpdateAutoButton(AUTO_BATTLE_STATE a_State)
    {
        GameObject _button = GetGameObject("8201_2_1_1_AutoToggle");
        if (_button != null) {
            bool isPlayEffect = true;
            switch (a_State) {
                case AUTO_BATTLE_STATE.CONTROL:
                    isPlayEffect = false;
                    TSingleton<CSUtilManager>.Instance.SetButtonState(_button, "Battle_1053", true);
                    break;
                case AUTO_BATTLE_STATE.CONTROL_DISABLE:
                    isPlayEffect = false;
                    // CONTROL_DISABLE and AUTO_DISABLE both use Battle_1054 with false as the
                    // flag, while the enabled states pass true.
                    TSingleton<CSUtilManager>.Instance.SetButtonState(_button, "Battle_1054", false);
                    break;
                case AUTO_BATTLE_STATE.AUTO_ACTIVE:
                    TSingleton<CSUtilManager>.Instance.SetButtonState(_button, "Battle_1027", true);
                    break;
                case AUTO_BATTLE_STATE.AUTO_DISABLE:
                    TSingleton<CSUtilManager>.Instance.SetButtonState(_button, "Battle_1054", false);
                    break;
                default:

                    break;
            }

            // As with the speed button, old effect children are destroyed first so that at most
            // the new effect remains afterward.
            CSUIEffectContents[] _go = _button.GetComponentsInChildren<CSUIEffectContents>(true);
            if (_go.Length > 0)
            {
                foreach (var obj in _go)
                {
                    if (obj.GetStrName() != null)
                    {
                        Transform _tr = _button.transform.Find(obj.GetStrName());

                        DestroyImmediate(_tr.gameObject);
                    }
                }

            }

            int iNum = GetEffectIndex(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Auto);
            if (isPlayEffect)
            {
                TSingleton<CSEffectManager>.Instance.PlayUIEffect(iNum, _button.transform.position, _button.transform, true);
                OnUpdateEffectAttribute("8201_2_1_1_AutoToggle");
            }
        }
    }
    #endregion
}
