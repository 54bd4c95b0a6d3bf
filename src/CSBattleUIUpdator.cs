/*
 * Holds the current attacker, target and selection state of a battle and forwards battle events to
 * the battle UI prefab. Most methods fetch the CSBattle_UIManager registered under
 * BattlePrefabName and skip the call when it is not loaded. The rest address named controls
 * through UIPrefabManager.SendMsg or grid refreshes, choosing the left or right control name from
 * what CSBattleObjectMgr reports about each id. CSBattleObjectMgr also supplies the battle data
 * and action list, and CSVDataParser supplies skill table columns. The selection state lives in
 * one lazily created shared instance, and EndBattle resets it and hides both commander panels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSBattleUIUpdator
{
    /// <summary>
    /// Skill and Tactics take the implicit values 1 and 2; None is both the starting value of
    /// _curSelectedType and the value EndBattle restores.
    /// </summary>
    public enum SelectType
    {
        None = 0,
        Skill,
        Tactics,
    }

    // Skill id sent for a skill choice: 0 lets the server choose the special skill.
    public enum eSkillChoice { eChoice_SpecialSkill = 0 }

    /// <summary>
    /// Backing field of the shared instance. Instance creates it on first read and returns that
    /// same object afterwards, so the selection fields below carry over from one battle to the next
    /// unless EndBattle clears them.
    /// </summary>
    static CSBattleUIUpdator instance;
    public static CSBattleUIUpdator Instance {
        get {
            if ( instance == null )
            {
                instance = new CSBattleUIUpdator();
            }
            return instance;
        }
    }

    /// <summary>
    /// Every manager lookup, SendMsg and grid refresh here targets this prefab, and SendMsg always
    /// goes through BattleRootName; g5_2 is the only other prefab this class touches.
    /// </summary>
    public static readonly string BattlePrefabName = "g5_1";
    public const string BattleRootName = "uimainroot";

    /// <summary>
    /// This property and the four after it are plain accessors over the private fields, with no
    /// checks, so any caller may overwrite the selection state at any time.
    /// </summary>
    public long nCurAttackerID
    {
        set { _curAttackerID = value; }
        get { return _curAttackerID; }
    }
    public long nCurTagetID
    {
        set { _curTargetID = value; }
        get { return _curTargetID; }
    }
    public long nCurSelectedSkillID
    {
        set { _curSelectedSkillID = value; }
        get { return _curSelectedSkillID; }
    }

    public long nCurSelectedTacticsIndex
    {
        set { _curSelectedTacticsIndex = value; }
        get { return _curSelectedTacticsIndex; }
    }

    public SelectType nCurSelectedType
    {
        set { _curSelectedType = value; }
        get { return _curSelectedType; }
    }

    long _curAttackerID;
    long _curTargetID;
    long _curSelectedSkillID;
    /// <summary>
    /// -1 is both the starting and the reset value, which keeps "nothing chosen" apart from a real
    /// index of 0.
    /// </summary>
    long _curSelectedTacticsIndex = -1;
    SelectType _curSelectedType = SelectType.None;

    public CSBattleUIUpdator()
    {
    }

    /// <summary>
    /// Resets the selection to the same values the fields start with, then hides both commander
    /// panels. The hide calls read the commander ids from CSBattleObjectMgr rather than from these
    /// fields, so the reset above does not affect them.
    /// </summary>
    public void EndBattle()
    {
        nCurAttackerID = 0;
        nCurTagetID = 0;
        nCurSelectedSkillID = 0;
        nCurSelectedTacticsIndex = -1;
        nCurSelectedType = SelectType.None;

        DeleteBattleCommanderUI( CSBattleObjectMgr.Instance.LeftCommanderID );
        DeleteBattleCommanderUI( CSBattleObjectMgr.Instance.RightCommanderID );
    }

    //========================================================= BattleStartup
    public void MakeBattleCommanderUI(long commander_UID, CSBattleObjectMgr.PositionType positionType)
    {
        // Ids of 0 or below are ignored. Only two pairings send an update: a left commander at
        // Left_0 gets the left top control, and any commander that is not left gets the right top
        // control only at Right_4. Every other pairing returns without effect. The commander id
        // travels as the message value.
        if (commander_UID > 0)
        {
            if ( CSBattleObjectMgr.Instance.IsLeftCommander(commander_UID) ) {
                if ( positionType == CSBattleObjectMgr.PositionType.Left_0 ) {
                    TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, commander_UID, "8201_2_2_1_Top");
                    return;
                }
            }
            else {
                if ( positionType == CSBattleObjectMgr.PositionType.Right_4 ) {
                    TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, commander_UID, "8201_2_3_1_Top");
                }
            }
        }
    }

    //========================================================= BattleStartup
    public void InitBattleCommanderUI()
    {
        // Hides both commander panels the way EndBattle does but leaves the selection fields
        // untouched.
        DeleteBattleCommanderUI( CSBattleObjectMgr.Instance.LeftCommanderID );
        DeleteBattleCommanderUI( CSBattleObjectMgr.Instance.RightCommanderID );
    }
    public void DeleteBattleCommanderUI(long commander_UID)
    {
        // The panel is picked by comparing the id with the left commander id first and then the
        // right one. An id that matches neither, or is 0 or below, sends nothing.
        if (commander_UID > 0)
        {
            if (CSBattleObjectMgr.Instance.LeftCommanderID == commander_UID) {
                TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0, commander_UID, "8201_2_2_1_Top");
            }
            else if (CSBattleObjectMgr.Instance.RightCommanderID == commander_UID) {
                TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0, commander_UID, "8201_2_3_1_Top");
            }
        }
    }
    public void SetActiveBattleIcon( long commander_UID, bool isactive)
    {
        // Pattern shared by most wrappers below: look up the battle UI manager by prefab name and
        // forward the call only when it is loaded. Calls made before the prefab exists are
        // therefore dropped rather than queued.
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager(BattlePrefabName);
        if (battleUIManagaer != null) {
            battleUIManagaer.SetActiveBattleIcon( commander_UID, isactive);
        }
    }
    public void DeleteBattleIcon(long commander_UID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager(BattlePrefabName);
        if (battleUIManagaer != null) {
            battleUIManagaer.DeleteBattleIcon(commander_UID);
        }
    }

    public void InitBattacActionIcons(long commander_UID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager(BattlePrefabName);
        if (battleUIManagaer != null) {
            battleUIManagaer.InitBattacActionIcons(commander_UID);
        }
    }

    public void ChangeReinforcementBattleIcon(long a_UID, long a_OldPos, long a_NewPos)
    {
        if (CSUtils.IsDebug())
        {
            // Printed only when CSUtils.IsDebug is true.
            Debug.Log("ChangeReinforcementBattleIcon " + a_OldPos + " ==> " + a_NewPos);
        }

        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager(BattlePrefabName);
        if (battleUIManagaer != null) {
            // Returns before any change when the manager reports no reinforcement icon for this
            // id, so none of the refreshes below run for it.
            if (battleUIManagaer.IsCreateReinforcementBattleIcon(a_UID) == false)
            {
                return;
            }

            // The reinforcement target is reset before the move, and only when the id belongs to
            // the left commander.
            if (CSBattleObjectMgr.Instance.IsLeftCommander(a_UID))
            {
                battleUIManagaer.InitReinforcementTarget();
            }

            // The final true is the one argument that differs from the same call in
            // MakeRevivalBattleIcon, which passes false.
            battleUIManagaer.MoveReinforcementBattleIcon( a_UID, a_OldPos, a_NewPos, true);
            // Refreshes the helper control for the vacated position. GetReinforcementName maps
            // only positions 10, 11 and 12, so any other old position refreshes nothing.
            UpdateReinforceCMDs( a_UID, a_OldPos );

            // Red is redrawn from the manager's own data, and blue with a count of 0.
            UpdateBactRedOnUIUpdator( a_UID );
            UpdateBactBlueOnUIUpdator( a_UID, 0);

            //------------------------ update state icon on BattleIcon
            long state = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData( a_UID, 158);
            // The value read from player data field 158 is passed as both the old and the current
            // state, after the icon has already moved.
            UpdateBattleStateIcon( a_UID, state, state, 0);

            // The side flag for the effect is worked out again with IsLeftCommander rather than
            // stored from the check above.
            CSBattleObjectMgr.Instance.ShowJoinSupportorEffect(CSBattleObjectMgr.Instance.IsLeftCommander(a_UID));
        }
    }
    /// <summary>
    /// Follows the reinforcement path without the creation check or the target reset. It moves the
    /// icon with false as the final flag, redraws HP and AP with zero delay, refreshes red, blue
    /// and the state icon in the same way, and then plays the revival effect.
    /// </summary>
    public void MakeRevivalBattleIcon(long a_UID, long a_OldPos, long a_NewPos)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("MakeRevivalBattleIcon " + a_OldPos + " ==> " + a_NewPos);
        }

        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.MoveReinforcementBattleIcon( a_UID, a_OldPos, a_NewPos, false);

            battleUIManagaer.RefreshCommanderHP( 0.0f, a_UID );
            battleUIManagaer.UpdateActionAP( 0.0f, a_UID );

            UpdateBactRedOnUIUpdator( a_UID );
            UpdateBactBlueOnUIUpdator( a_UID, 0);

            //------------------------ update state icon on BattleIcon
            long state = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData( a_UID, 158);
            UpdateBattleStateIcon( a_UID, state, state, 0);

            CSBattleObjectMgr.Instance.ShowRevivalEffect();
        }
    }

    public void ChangePosition(long commander_UID, long newPosition)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            // Logged only when CSUtils.IsDebug is true, and through LogError, so it appears as an
            // error entry.
            if( CSUtils.IsDebug() ) {
                Debug.LogError("ChangePosition CMDID:" + commander_UID +"   pos:" + newPosition);
            }

            // MoveBattleIcons receives 0.4 and then this 0.2 as its two timing arguments;
            // newPosition is passed on as given.
            float move_delay = 0.2f;
            battleUIManagaer.MoveBattleIcons( commander_UID, (long)newPosition, 0.4f, move_delay );
        }
    }

    public void UpdateSkillExplanationPopup(bool a_Active)
    {
        // Deletes g5_2 only when IsUIManger reports it loaded.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g5_2") == true)
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g5_2");
        }
    }

    //==========================================================
    public void UpdateHP( float delay, long commander_UID, long Cur_Force)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            // The delay and force come straight from the caller, and the final false is passed on
            // unchanged.
            battleUIManagaer.UpdateCommanderHP( delay, commander_UID, Cur_Force, false );
        }
    }
    public void UpdateAllCMD_HPExceptCMD( float delay, long exceptCMDUID, long ActorCMDID, long skillID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            // All four values go to the manager unchanged, including the id to leave out and the
            // acting commander's id.
            battleUIManagaer.UpdateAllCMD_HPExceptCMD( delay, exceptCMDUID, ActorCMDID, skillID);
        }
    }
  

    //========================================================= update ap
    public void UpdateCMD_AP( float delay, long CMDUID )
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null)
        {
            // AP is redrawn after the caller's delay; the reinforcement and action list paths pass
            // 0 here or call the manager directly.
            battleUIManagaer.UpdateActionAP( delay, CMDUID );
        }
    }

    //============================================================== update bloodHP
    public void PlusBactBlueOnUIUpdator(long commander_UID, long count)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            // Plus and Update variants reach different manager methods. The reinforcement and
            // revival paths use only the Update variants, and blue is always given count 0 there.
            battleUIManagaer.PlusBattleIconBactBlue( commander_UID, count);
        }
    }
    public void UpdateBactBlueOnUIUpdator(long commander_UID, long count)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.UpdateBattleIconBactBlue( commander_UID, count);
        }
    }

    //============================================================== update bloodHP
    public void PlusBactRedOnUIUpdator(long commander_UID, long count)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.PlusBattleIconBactRed( commander_UID, count);
        }
    }

    public void UpdateBactRedOnUIUpdatorIFMinus(long commander_UID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            // Unlike UpdateBactRedOnUIUpdator, this calls the manager's IFMinus method, and
            // neither of them takes a count.
            battleUIManagaer.UpdateBactRedOnUIUpdatorIFMinus( commander_UID );
        }
    }
    public void UpdateBactRedOnUIUpdator(long commander_UID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.UpdateBattleIconBactRed( commander_UID );
        }
    }

    //========================================================= skillname.
    public void DeleteSkillNameUI()
    {
        // Both skill name controls are addressed together with value 0. ShowSkillName below sends
        // the skill id to the same two controls.
        TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0, 0, "8201_4_1_1_SkillName");
        TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0, 0, "8201_4_1_2_SkillName");
    }
    public void ShowSkillName( long SkillID )
    {
        TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, SkillID, "8201_4_1_1_SkillName");
        TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, SkillID, "8201_4_1_2_SkillName");
    }

    //========================================================= update action list
    public void MakeAllActionList()
    {
        // Both action grids are refreshed with key 0 rather than a commander id.
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue( BattlePrefabName, "8201_2_1_3_1_GridLeft", 0);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue( BattlePrefabName, "8201_2_1_3_2_GridRight", 0);
    }

    //==========================================================
    public void InitASPE()
    {
        {
            // InitASPE makes exactly the same manager call as UpdateASPE below.
            CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
            if (battleUIManagaer != null) {
                battleUIManagaer.UpdateASPE();
            }
        }
    }

    public void UpdateASPE()
    {
        {
            CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
            if (battleUIManagaer != null) {
                battleUIManagaer.UpdateASPE();
            }
        }
    }
  
    //================================================== shake panel
    public void UpdateActionIconShake(long a_ID, float a_Delay)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.UpdateActionIconShake( a_ID, a_Delay );
        }
    }

    //========================================================= battle icon
    public void MakeBattleIcons()
    {
        // Both side icon grids are rebuilt with key 0. The parameterless UpdateReinforceCMDs then
        // refreshes the first helper control on each side.
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue( BattlePrefabName, "8201_2_2_2_Grid", 0);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue( BattlePrefabName, "8201_2_3_2_Grid", 0);

        UpdateReinforceCMDs();
    }
    public void MakeHelpBuffIcons()
    {
        // Both grids are refreshed with key 0, as in MakeBattleIcons.
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue( BattlePrefabName, "8201_1_2_5_Grid", 0);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue( BattlePrefabName, "8201_1_3_5_Grid", 0);
    }

    //========================================================= buff icon
    public void MakeBuffIcons(long commander_UID, CSBattleObjectMgr.PositionType positionType)
    {
        // Ids of 0 or below change nothing. Left_0 and RightBuf_3 share the first grid, and every
        // other position, Right_4 included, uses the second. The commander id serves as the grid
        // key.
        if (commander_UID > 0)
        {
            if ( positionType == CSBattleObjectMgr.PositionType.Left_0 || positionType == CSBattleObjectMgr.PositionType.RightBuf_3) {
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue( BattlePrefabName, "8201_1_2_2_Grid", commander_UID);
            }
            else {
                TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue( BattlePrefabName, "8201_1_3_2_Grid", commander_UID);
            }
        }
    }

    public void SetInvisibleBuffUI()
    {
        // Refreshes the same two grids as MakeBuffIcons, with key 0 where that method uses a
        // commander id.
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue( BattlePrefabName, "8201_1_2_2_Grid", 0);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue( BattlePrefabName, "8201_1_3_2_Grid", 0);
    }

    //========================================================= reinforcement
    public string GetReinforcementName( long a_UID, long a_Index )
    {
        // An empty result means there is no helper control, and UpdateReinforceCMDs relies on this
        // to skip the message. For example, a left commander with index 11 yields
        // 8201_3_1_1_2_Helper, a right commander with index 12 yields 8201_3_2_1_3_Helper, and
        // index 9 yields empty on either side.
        string name = string.Empty;

        if ( CSBattleObjectMgr.Instance.IsLeftCommander(a_UID) ) {
            if ( a_Index == 10 ) {
                name = "8201_3_1_1_1_Helper";
            }
            else if ( a_Index == 11 ) {
                name = "8201_3_1_1_2_Helper";
            }
            else if ( a_Index == 12 ) {
                name = "8201_3_1_1_3_Helper";
            }
        }
        else {
            if ( a_Index == 10 ) {
                name = "8201_3_2_1_1_Helper";
            }
            else if ( a_Index == 11 ) {
                name = "8201_3_2_1_2_Helper";
            }
            else if ( a_Index == 12 ) {
                name = "8201_3_2_1_3_Helper";
            }
        }

        return name;
    }

    public void UpdateReinforceCMDs( long a_UID, long a_Index )
    {
        string name = GetReinforcementName( a_UID, a_Index );

        if( !string.IsNullOrEmpty(name) )
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, name);
        }
    }

    //========================================================= tactics icon
    public GameObject GetTacticsUIObject( long userAID, long index )
    {
        GameObject returnObj = null;

        string controlName = string.Empty;
        // Only an exact match with the left AID picks the left group. Any other value falls
        // through to the right group, including one that belongs to neither player.
        if( CSBattleObjectMgr.Instance.GetLeftAID() == userAID)
        {
            controlName = "8201_3_1_2_TacticsGroup";
        }
        else
        {
            controlName = "8201_3_2_2_TacticsGroup";
        }

        GameObject TacticsObject = TSingleton<UIPrefabManager>.Instance.GetUIControlObject( BattlePrefabName, controlName );
        // The bool cast uses Unity's object test, so a destroyed object counts as missing and the
        // method returns null.
        if ((bool)TacticsObject)
        {
            // index is cast to int and used directly as the child position within the group.
            Transform child = TacticsObject.transform.GetChild((int)index);
            if ((bool)child)
            {
                returnObj = child.gameObject;
            }
        }
        return returnObj;
    }

    public void UpdateTacticsGroup()
    {
        // Both tactics groups are refreshed with value 0, whatever the selection fields currently
        // hold.
        TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "8201_3_1_2_TacticsGroup");
        TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "8201_3_2_2_TacticsGroup");
    }

    public void UpdateReinforceCMDs()
    {
        // Only the _1_Helper control on each side is addressed here. The _2 and _3 controls are
        // reached only through the indexed overload.
        TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "8201_3_1_1_1_Helper");
        TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "8201_3_2_1_1_Helper");
    }

    public GameObject GetBattleIcon(long cmdUID)
    {
        GameObject icon = null;

        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager(BattlePrefabName);
        if (battleUIManagaer != null) {

            // The call requires this out flag, but its value is not passed back to the caller.
            bool IsTacticsControl;
            icon = battleUIManagaer.GetBattleIcon(cmdUID, out IsTacticsControl);
        }

        return icon;
    }

    public GameObject GetBattleIconTacticsControl(long cmdUID,long index)
    {
        GameObject icon = null;

        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager(BattlePrefabName);
        if (battleUIManagaer != null) {
            icon = battleUIManagaer.GetBattleIconTacticsControl(cmdUID,index);
        }

        return icon;
    }

    public void UpdateBattleIconTacticsGroup(long cmdUID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager(BattlePrefabName);
        if (battleUIManagaer != null) {
            battleUIManagaer.UpdateBattleIconTacticsGroup(cmdUID);
        }
    }

    public void MakeActionListUI()
    {
        long size = 0;
        // size is read from battle variable 14011 and shown in the label before the manager check,
        // so the label is sent even when the manager is missing.
        CSBattleObjectMgr.Instance.m_Battledata.GetVarValue( 14011, out size);
        TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, BattlePrefabName, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, size, "8201_2_1_4_1_Label");

        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager(BattlePrefabName);
        if (battleUIManagaer == null)
        {
            if( CSUtils.IsDebug() ) {
                Debug.LogError("ActionList not exist ");
            }
            return; 
        }

        long validAction = CSBattleObjectMgr.Instance.GetTotalCurBackOfCMDs();
        int Limitpower = 8;
        // At most 8 icons are placed, and fewer when size, the count from GetTotalCurBackOfCMDs or
        // the list length is smaller. For example, with size 10, validAction 5 and a list of 3
        // ids, slots 0 to 2 are placed and the else branch breaks at cnt 3.
        for (int cnt = 0; cnt < Limitpower && cnt < size && cnt < validAction ; ++cnt)
        {
            if (cnt < CSBattleObjectMgr.Instance.m_Battledata.m_ActionList.Count)
            {
                long m_Action_UID_ = CSBattleObjectMgr.Instance.m_Battledata.m_ActionList[cnt];
  
                // Each listed id moves to slot cnt with 0 and 0.8 as its timing arguments, and its
                // AP is then redrawn with no delay.
                battleUIManagaer.MoveBattleActionIcons( m_Action_UID_, cnt, 0, 0.8f);
                battleUIManagaer.UpdateActionAP( 0, m_Action_UID_ );
            }
            else
                break;
        }

        // Every object in the battle object table is visited. Its value 14203 is read as an id,
        // and InitBattacActionIcons runs for that id whenever the id is not in the action list
        // just laid out.
        IDictionary tableData = CSBattleObjectMgr.Instance.m_Battledata.m_BattleObjectTable;
        IDictionaryEnumerator emum = (IDictionaryEnumerator)tableData.GetEnumerator();
        while( emum.MoveNext() ) {
            CSBattleObject obj = (CSBattleObject)emum.Value;

            long Command_AID;
            obj.GetVarValue( 14203, out Command_AID);

            if( !CSBattleObjectMgr.Instance.m_Battledata.m_ActionList.Contains( Command_AID ) )
            {
                battleUIManagaer.InitBattacActionIcons( Command_AID );
            }
        }
    }
    //========================================================= skill select popup
    public void DeleteSkillListOnUpdator()
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager(BattlePrefabName);
        if (battleUIManagaer != null) {
            battleUIManagaer.DeleteSkillList();
        }
    }
    public void MakeSkillListOnUpdator(long commander_UID)
    {
        // Only left commanders get the list; for any other id nothing happens.
        if ( CSBattleObjectMgr.Instance.IsLeftCommander(commander_UID) ) {
            // Opens g5_2 with the commander id when it is not loaded, and otherwise sends that id
            // to the loaded prefab. Either way, both of its grids are refreshed with key 0
            // afterwards.
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger( "g5_2" ) == false) {
                TSingleton<UIPrefabManager>.Instance.UIValOpen( "g5_2", 0, commander_UID, false);
            }
            else
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg(BattleRootName, "g5_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, commander_UID, "g5_2");
            }

            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g5_2", "g5_2_1_2_Grid", 0);
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g5_2", "g5_2_2_2_Grid", 0);
        }
    }

    //========================================================= battle icon effect handling
    public void UpdateSkillSelectBattleIconDeActive(long a_ID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            // Both values of the flag are passed, one after the other. The enable method below
            // mirrors this with EnableAllBattleIcons.
            battleUIManagaer.DisableAllBattleIcons(true);
            battleUIManagaer.DisableAllBattleIcons(false);
        }
    }
    public void UpdateSkillSelectBattleIconInActive(long a_ID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.EnableAllBattleIcons(true);
            battleUIManagaer.EnableAllBattleIcons(false);
        }
    }

    public void AttatchEffectToBattleIcon(long commander_UID, CSBattleObjectMgr.BattleIconEffectType btype)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.AttatchEffectToBattleIcon( commander_UID, btype );
        }
    }
    public void DeleteAllBattleIconEffect(long a_UID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.DeleteAllBattleIconEffect( a_UID );
        }
    }

    public void DeleteEffectOfAllBattleIcon(CSBattleObjectMgr.BattleIconEffectType type)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.DeleteEffectOfAllBattleIcon(type);
        }
    }

    public void DeleteEffectOfAllBattleIconExceptType(CSBattleObjectMgr.BattleIconEffectType type)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.DeleteEffectOfAllBattleIconExceptType(type);
        }
    }

    public void DeleteEffectOfAllBattleIcon()
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.DeleteEffectOfAllBattleIcon();
        }
    }
    public void DeleteEffectToBattleIcon(long commander_UID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            // This single-icon removal always passes DELETE_ALL as the effect type.
            battleUIManagaer.DeleteEffectToBattleIcon( commander_UID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_DELETE_ALL);
        }
    }
    public void DeleteEffectToBattleIconExceptEffect(long commander_UID, CSBattleObjectMgr.BattleIconEffectType etype)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.DeleteEffectToBattleIconExceptEffect( commander_UID, etype );
        }
    }

    public void SetEnableTouchEventBattleIcon( long commander_UID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.SetEnableTouchEventBattleIcon( commander_UID );
        }
    }
    public void OnUpdateBattleIconEffect(long Attacker_CMD_UID, long Target_CMD_UID, long SkillID)
    {
        // The attacker's icon is cleared with Turn passed as the excepted type. This is the same
        // type OnUpdateBattleIconEffectOnTurn attaches.
        DeleteEffectToBattleIconExceptEffect(Attacker_CMD_UID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);

        // ASK_TARGET is read from the Skill_Active table for this skill. IsMyTeamTargetType then
        // chooses which of the two targetting effects the target receives.
        long targetType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_TARGET", SkillID);
        if (CSBattleObjectMgr.Instance.IsMyTeamTargetType(targetType))
        {
            // The target is cleared with the chosen targetting type excepted and then given that
            // type. OnUpdateBattleIconEffectOnTurn follows the same order for Turn.
            DeleteEffectToBattleIconExceptEffect(Target_CMD_UID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_MyTeamTargetting);
            {
                AttatchEffectToBattleIcon(Target_CMD_UID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_MyTeamTargetting);
            }
        }
        else
        {
            DeleteEffectToBattleIconExceptEffect(Target_CMD_UID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_EnemyTargetting);
            {
                AttatchEffectToBattleIcon(Target_CMD_UID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_EnemyTargetting);
            }
        }

        // Every other commander in this list, apart from the attacker and the target, is cleared
        // with DELETE_ALL passed as the excepted type.
        List<long> idlist = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList();
        int size = idlist.Count;
        for (int ii = 0; ii < size; ii++)
        {
            if( idlist[ii] != Attacker_CMD_UID && idlist[ii] != Target_CMD_UID ) {
                DeleteEffectToBattleIconExceptEffect(idlist[ii], CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_DELETE_ALL);
            }
        }
    }

    public void OnUpdateBattleIconEffectOnTurn(long Commander_UID)
    {
        // The commander is cleared with Turn excepted and then given Turn. Every other commander
        // in the same list is then cleared with DELETE_ALL, as in OnUpdateBattleIconEffect.
        DeleteEffectToBattleIconExceptEffect(Commander_UID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);
        AttatchEffectToBattleIcon(Commander_UID, CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);

        List<long> idlist = CSBattleObjectMgr.Instance.m_Battledata.GetCommander_ExceptBOReinforcementsList();
        int size = idlist.Count;
        for (int ii = 0; ii < size; ii++)
        {
            if (idlist[ii] != Commander_UID)
            {
                DeleteEffectToBattleIconExceptEffect(idlist[ii], CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_DELETE_ALL);
            }
        }
    }

    public void OnUpdateBattleIconEffectOnTargetting(long Commander_UID, long SkillID)
    {
    }

  
    public void UpdateBattleStateIcon(long commander_UID, long Old_Mos_Grd, long Cur_Mos_Grd, long SkillID)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            // The old and current values are passed through unchanged. The reinforcement and
            // revival paths send the same value for both, with SkillID 0.
            battleUIManagaer.UpdateBattleStateIcon( commander_UID, Old_Mos_Grd, Cur_Mos_Grd, SkillID);
        }
    }

    public void ShakeBattleIcon(long a_commander_UID, float a_PlayTime, long type)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.ShakeBattleIcon( a_commander_UID, a_PlayTime, type);
        }
    }

    public void UpdateBattleCastingSkillName(long commander_UID, long type)
    {
        CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
        if (battleUIManagaer != null) {
            battleUIManagaer.UpdateBattleCastingSkillName( commander_UID, type);
        }
    }

    private bool IsDefenceSkill(long SkillID)
    {
        // Reads both buff columns of the skill and returns true when either id falls in one of the
        // ranges IsDefenceBuf accepts.
        long bufID1 = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_CAE", SkillID);
        long bufID2 = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_CAE_2", SkillID);
        if( IsDefenceBuf(bufID1) || IsDefenceBuf(bufID2) )
        {
            return true;
        }

        return false;
    }
    private bool IsDefenceBuf( long a_bufID )
    {
        // There are four ranges of nine ids each: 10001 to 10009, 10101 to 10109, 10201 to 10209
        // and 10301 to 10309. For example, 10105 returns true at the second test, while 10010 or
        // 10110 fail all four and return false.
        if (a_bufID >= 10001 && a_bufID <= 10009)
        {
            return true;
        }

        if (a_bufID >= 10101 && a_bufID <= 10109)
        {
            return true;
        }

        if (a_bufID >= 10201 && a_bufID <= 10209)
        {
            return true;
        }

        if (a_bufID >= 10301 && a_bufID <= 10309)
        {
            return true;
        }

        return false;
    }

    public void OnStartTimer()
    {
        // The call reaches the manager only when DoNeedTimer is true. OnEndedTimer uses the same
        // gate, so a battle without a timer gets neither call.
        if( CSBattleObjectMgr.Instance.DoNeedTimer() )
        {
            CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
            if (battleUIManagaer != null) {
                battleUIManagaer.OnStartTimer();
            }
        }
    }

    public void OnEndedTimer()
    {
        if( CSBattleObjectMgr.Instance.DoNeedTimer() )
        {
            CSBattle_UIManager battleUIManagaer = (CSBattle_UIManager)TSingleton<UIPrefabManager>.Instance.GetUIManager( BattlePrefabName );
            if (battleUIManagaer != null) {
                battleUIManagaer.OnEndedTimer();
            }
        }
    }
}
