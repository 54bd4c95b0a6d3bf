/*
 * Builds a battle intro banner that shows each side's leader portrait and name and a center
 * sprite, then animates the banner in and out. InitUIManager registers handlers that fill named
 * controls and caches the three panels, so it must run before InitUI tweens them. Each handler
 * reads the side's account ID from CSBattleObjectMgr. A positive right-side ID is looked up as a
 * player; any other value falls back to NPC data read from CSV tables through the battle's troop
 * position variable. InitUI ends by deleting this UI through UIPrefabManager once the exit slide
 * completes.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using LanvoTra;

public class CSG5_3 : UIManager2
{
    /// <summary>
    /// Cached by InitUIManager. The delayed callbacks in InitUI compare these against null because
    /// the UI can be destroyed before a delay fires.
    /// </summary>
    GameObject leftObj;
    GameObject rightObj;
    GameObject centerObj;
    /// <summary>
    /// Holds the object passed to SetEffectObject, whose sound volume is updated when it is
    /// assigned.
    /// </summary>
    GameObject effect;

    public CSG5_3()
        : base()
    {

    }

    /// <summary>
    /// The base class handles the message first, and then this UI's name is removed from
    /// UIPrefabManager's UI stack on every message received.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);

        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(base.name);
    }

    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// initial
    /// </summary>
    protected override void InitUIManager()
    {
        // Each key is a control name in the prefab and maps to the handler that supplies its
        // content. The resultType each handler sets marks the returned string as an image name or
        // as text.
        SpecialControlHandler.Add("g5_3_1_0_1_Icon", Onxxx_LeftLeaderIcon);
        SpecialControlHandler.Add("g5_3_1_3_Name", Onxxx_LeftName);
        SpecialControlHandler.Add("g5_3_2_0_1_Icon", Onxxx_RightLeaderIcon);
        SpecialControlHandler.Add("g5_3_2_3_Name", Onxxx_RightName);
        SpecialControlHandler.Add("g5_3_0_0_Icon", Onxxx_SpecialBattleSprite);

        // InitUI and its delayed callbacks use these fields, so calling InitUI before this method
        // leaves them unset.
        leftObj = GetUIGameObject("g5_3_1_LeftCmd").gameObject;
        rightObj = GetUIGameObject("g5_3_2_RightCmd").gameObject;
        centerObj = GetUIGameObject("g5_3_0_Center").gameObject;
    }

    /// <summary>
    /// Returns the illustration name for the left player's leader, read from slot 0 under
    /// CMD_LEADER01. If the player info is missing or the leader TID is not positive, LeftTid stays
    /// 0 and an empty image name is returned.
    /// </summary>
    string Onxxx_LeftLeaderIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        // 지휘관C.S.V 가 따로 있는듯한데 확률은 장수아이콘 정보 사용
        long LeftAid = CSBattleObjectMgr.Instance.GetLeftAID();
        long LeftTid = 0;
        PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(LeftAid);
        if (playerInfo != null)
        {
            LeftTid = playerInfo.GetPlayerData(0, (long)PlayerPublicInfo.CMD_LEADER01);
        }
        if (LeftTid > 0)
        {
            result = CSCMDBasicInfo.Instance.GetCMDIllustrationName_TID(LeftTid);
        }

        return result;
    }

    string Onxxx_LeftName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        long LeftAid = CSBattleObjectMgr.Instance.GetLeftAID();
        result = CSUsersInfo.Instance.GetPlayerName(LeftAid);

        return result;
    }

    string Onxxx_RightLeaderIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        // When the right account ID is positive, the portrait is found the same way as on the left
        // side. Zero or a negative value means there is no player, and the else branch reads NPC
        // data instead.
        long rightAid = CSBattleObjectMgr.Instance.GetRightAID();

        // AID 가 없고 NPC 라면
        if (rightAid > 0)
        {
            long RightTid = 0;
            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(rightAid);
            if (playerInfo != null)
            {
                RightTid = playerInfo.GetPlayerData(0, (long)PlayerPublicInfo.CMD_LEADER01);
            }
            if (RightTid > 0)
            {
                result = CSCMDBasicInfo.Instance.GetCMDIllustrationName_TID(RightTid);
            }
        }
        else
        {
            // NPC 지휘관의 쿼터패션 일러스트
            // 지휘관정볼를 가져오는게 아니라서 이렇게 처리해야함.
            long varValue = 0;
            // The NPC portrait takes two lookups. The troop position ID from the battle variable
            // selects a TPOS_GENERAL_CMD key in TroopsPosition, and that key selects the
            // CMD_PORTRAIT_FR image name in CommanderTID.
            CSBattleObjectMgr.Instance.GetVarValue((long)eBattleVarType.VAR_4000_TROOP_POSID, out varValue);
            long isMilitaryOfficer = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", varValue);
            result = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_FR", isMilitaryOfficer);
        }

        return result;
    }

    string Onxxx_RightName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        // Uses the same split as the icon handler. A positive ID takes the player name from
        // CSUsersInfo; otherwise the name is TroopsPosition's TPOS_STRING for the battle's troop
        // position ID.
        long rightAid = CSBattleObjectMgr.Instance.GetRightAID();

        // AID 가 있으면 유저 이름
        if (rightAid > 0)
        {
            result = CSUsersInfo.Instance.GetPlayerName(rightAid);
        }
        else
        { // 없으면 NPC의 이름
            long varValue = 0;
            CSBattleObjectMgr.Instance.GetVarValue((long)eBattleVarType.VAR_4000_TROOP_POSID, out varValue);
            result = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", varValue);
        }

        return result;
    }

    string Onxxx_SpecialBattleSprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        // LOCALIZE_UI_1002             "LAST STAGE" / 최종 단계
        if (CSBattleObjectMgr.Instance.IsContinuous == true)
        {
            // MaxPhase minus one is compared with CurrentPhase, treating phases as counted from 0,
            // so the sprite appears only in the last phase of a continuous battle. For example,
            // MaxPhase 3 gives 2 and matches only CurrentPhase 2. Earlier phases and
            // non-continuous battles return an empty name.
            long maxPhase = CSBattleObjectMgr.Instance.MaxPhase - 1;
            long curPhase = CSBattleObjectMgr.Instance.CurrentPhase;

            if (maxPhase == curPhase)
            {
                result = "LOCALIZE_UI_1002";
            }
        }

        return result;
    }

    #region Public_Function
    public void InitUI()
    {
        // On entry, over 0.8 seconds, the center scales up to full size and the side panels slide
        // to local X of -250 and 250.
        LeanTween.scale(centerObj, new Vector3(1.0f, 1.0f, 1.0f), 0.8f).setEase(LeanTweenType.easeOutElastic);
        LeanTween.moveLocalX(leftObj, -250, 0.8f).setEase(LeanTweenType.easeInOutExpo);
        LeanTween.moveLocalX(rightObj, 250, 0.8f).setEase(LeanTweenType.easeInOutExpo);

        // At 2.0 s the center shrinks over 0.3 s and is then deactivated. At 2.5 s both panels
        // slide out to -800 and 800 over 1.0 s. The UI is deleted when the right panel's slide
        // completes, about 3.5 s after InitUI. If either panel is already gone at 2.5 s, both the
        // slide-out and the deletion are skipped.
        LeanTween.delayedCall(2.0f, () =>
        {
            if (centerObj != null)
            {
                LeanTween.scale(centerObj, Vector3.zero, 0.3f).setOnComplete(() =>
                {
                    if (centerObj != null) centerObj.SetActive(false);
                });
            }
        });

        LeanTween.delayedCall(2.5f, () =>
        {
            if (leftObj != null && rightObj != null)
            {
                LeanTween.moveLocalX(leftObj, -800, 1.0f).setEase(LeanTweenType.easeInOutExpo);
                LeanTween.moveLocalX(rightObj, 800, 1.0f).setEase(LeanTweenType.easeInOutExpo).setOnComplete(() =>
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete(base.name);
                });
            }
        });
    }

    /// <summary>
    /// Stores the object and applies the current sound volume to it through CSSoundController.
    /// </summary>
    public void SetEffectObject(GameObject go)
    {
        effect = go;
        CSSoundController.Instance.UpdateSoundVolume(effect);
    }
    #endregion // Public_Function
}
