/*
 * Shows the battle result popup, with a result image and a reason text chosen from the battle end
 * condition. When the popup is dismissed or times out, it opens the winner's follow-up UI.
 * SetWinner must record the winner (1 or 2) before StartBattleEndAct runs. StartBattleEndAct opens
 * and closes the matching follow-up UI, then starts a coroutine that shrinks the popup after a
 * delay. The shrink's completion runs the same path as a background click. That path goes to the
 * guild chaos scene when a chaos guild ID is set; otherwise it opens g7_2 for winner 1 or g7_3 for
 * winner 2, and then deletes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using UnityEngine;


public class CSG7_1 : UIManager2
{
    private long m_Winner = 0; // 0:없음, 1:공격측승리, 2:수비측승리

    public CSG7_1(): base()
    {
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
        SpecialControlHandler.Add("g7_1_1_0_Result", Onxxx_g7_1_1_0_Result);
        SpecialControlHandler.Add("g7_1_1_1_Text", Onxxx_g7_1_1_1_Text);

        // The popup scales to full size as soon as the manager initialises, before any result is
        // set.
        UIOpenTween();
        InitButtonHandler();
    }

    public override void OnMsg2(string uiObjectName, UIMessage msgID, long VarKeyName, long VarKeyValue, string a_strPar)
    {
        base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g7_1_0_BG", "OnClick_g7_1_0_BG");
    }

    void OnClick_g7_1_0_BG()
    {
        if( CSUtils.IsDebug( ) )
        {
            Debug.Log( "승리패배 버튼" );
        }

        // When a chaos guild ID is set, the winner is ignored. The popup is removed if it is still
        // registered, the scene changes to GUILDCHAOS, and the method returns before any result UI
        // opens.
        if (GuildManager.Instance.CurChaosGuildID > 0)
        {
            if(TSingleton<UIPrefabManager>.Instance.IsUIManger(gameObject.name))
            {
                // StopCoroutine with a string matches the coroutine that StartBattleEndAct started
                // by the same name. A click before the delay ends therefore keeps the timed close
                // from calling this handler.
                StopCoroutine("ResultWindowCoroutine");
                TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
            }
            TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDCHAOS);
            return;
        }

        if (m_Winner > 0)
        {
            if (m_Winner == 1)
            {
                // Winner 1 opens g7_2, refreshes its children if the open returned a manager, then
                // updates its two grids. Winner 2 opens g7_3 through UIValOpen. Any other value
                // opens nothing.
                UIManager2 CS = TSingleton<UIPrefabManager>.Instance.UIOpen("g7_2", true);
                // Both sides are cast to UnityEngine.Object, so Unity's overloaded equality treats
                // a destroyed manager as null.
                if ((UnityEngine.Object)CS != (UnityEngine.Object)null)
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g7_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g7_2");
                }
                TSingleton<UIPrefabManager>.Instance.UpdateGrid("g7_2", "g7_2_3_3_Grid", 0);
                TSingleton<UIPrefabManager>.Instance.UpdateGrid("g7_2", "g7_2_2_3_Items", 0);

            }
            else if (m_Winner == 2)
            {
                TSingleton<UIPrefabManager>.Instance.UIValOpen("g7_3");
            }
        }

        // The popup is deleted only while UIPrefabManager still reports it, so this path can run
        // from both a click and the close tween.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(gameObject.name))
        {
            StopCoroutine("ResultWindowCoroutine");
            TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
        }
    }

    /// <summary>
    /// KeyVar 1 counts as a win, and any other value leaves isWin false. Eliminate picks between
    /// the win and loss images. Commander defeat and troop defeat share one pair of images.
    /// Goal-in, turn-out and automatch end ignore the outcome. User stop and unlisted values return
    /// an empty name.
    /// </summary>
    string Onxxx_g7_1_1_0_Result(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string result = string.Empty;

        bool isWin = false; // true: 승리, false: 패배
        // 노트: 클라이언트는 공격이냐 방어냐에 상관없이 승리와 패배로 판단함
        if (KeyVar == 1)
        {
            isWin = true;
        }
        else if (KeyVar == 2)
        {
            isWin = false;
        }

        switch ((LanvoTra.BattleEndConditionType)keyValue)
        {
            case LanvoTra.BattleEndConditionType.REASON_WIN_ELIMINATE:
                {
                    if (isWin == true)
                    {
                        result = CSReadOnly.DEF_NAME_UI_1162; // 승리
                    }
                    else
                    {
                        result = CSReadOnly.DEF_NAME_UI_1163; // 패배
                    }
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_CMD_DEFEAT:
                {
                    if (isWin == true)
                    {
                        result = CSReadOnly.DEF_NAME_UI_1156; // 방어 성공
                    }
                    else
                    {
                        result = CSReadOnly.DEF_NAME_UI_1160; // 공격 실패
                    }
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_TROOP_DEFEAT:
                {
                    if (isWin == true)
                    {
                        result = CSReadOnly.DEF_NAME_UI_1156; // 방어 성공
                    }
                    else
                    {
                        result = CSReadOnly.DEF_NAME_UI_1160; // 공격 실패
                    }
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_GOAL_IN:
                {
                    result = CSReadOnly.DEF_NAME_UI_1157; // 공격확보
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_TURN_OUT:
                {
                    result = CSReadOnly.DEF_NAME_UI_1161; // 중간점수
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_WIN_USERSTOP:
                {
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_AUTOMATCH_END:
                {
                    result = CSReadOnly.DEF_NAME_UI_1155;
                }
                break;
        }

        return result;
    }

    /// <summary>
    /// The text depends only on the end condition, with one localized key per reason. Automatch end
    /// returns the fixed string "TurnOver" instead of a localized string. User stop and unlisted
    /// values give empty text.
    /// </summary>
    string Onxxx_g7_1_1_1_Text(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string result = string.Empty;

        switch ((LanvoTra.BattleEndConditionType)keyValue)
        {
            case LanvoTra.BattleEndConditionType.REASON_WIN_ELIMINATE: 
                {
                    result = CSUtils.GetLocalString("CSG7_1__1");
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_CMD_DEFEAT:
                {
                    result = CSUtils.GetLocalString("CSG7_1__2");
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_TROOP_DEFEAT:      
                {
                    result = CSUtils.GetLocalString("CSG7_1__3");
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_GOAL_IN:        
                {
                    result = CSUtils.GetLocalString("CSG7_1__4");
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_TURN_OUT:
                {
                    result = CSUtils.GetLocalString("CSG7_1__5");
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_WIN_USERSTOP:       
                {
                }
                break;

            case LanvoTra.BattleEndConditionType.REASON_AUTOMATCH_END:       
                {
                    result = "TurnOver";
                }
                break;
        }

        return result;
    }

    public void StartBattleEndAct()
    {
        // The matching follow-up UI is opened and closed right away here, before the click handler
        // opens it for real.
        if (m_Winner > 0)
        {
            string UIName = string.Empty;
            if (m_Winner == 1)
            {
                UIName = "g7_2";
            }
            else if (m_Winner == 2)
            {
                UIName = "g7_3";
            }

            TSingleton<UIPrefabManager>.Instance.UIOpen(UIName, true);
            TSingleton<UIPrefabManager>.Instance.UIClose(UIName);
        }

        // Started by name with a 1 s delay so that the click handler can stop it using the same
        // name.
        StartCoroutine("ResultWindowCoroutine", 1.0f);
    }

    public void SetWinner(long a_Winner)
    {
        m_Winner = a_Winner;
    }

    /// <summary>
    /// After the delay the popup shrinks, and the shrink's completion calls the click handler. An
    /// untouched popup therefore moves on by itself about 1.3 s after StartBattleEndAct.
    /// </summary>
    IEnumerator ResultWindowCoroutine(float a_Delay)
    {
        yield return new WaitForSeconds(a_Delay);

        UICloseTween();
    }

    void UIOpenTween()
    {
        Transform tweenTarget = GetUIGameObject("g7_1_1_Popup");
        LeanTween.scale(tweenTarget.gameObject, Vector3.one, 0.3f);
    }

    /// <summary>
    /// Returns the 0.3 s held in time, while the tween uses its own 0.3 literal, so the two values
    /// must be changed together.
    /// </summary>
    float UICloseTween()
    {
        float time = 0.3f;
        Transform tweenTarget = GetUIGameObject("g7_1_1_Popup");

        var tween = LeanTween.scaleY(tweenTarget.gameObject, 0.0f, 0.3f);
        tween.setOnComplete(() =>
        {
            OnClick_g7_1_0_BG();
        });

        return time;
    }
}
