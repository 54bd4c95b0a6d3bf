/*
 * Speech bubble that plays one voice clip, shows its text and then closes itself. InitUI plays the
 * clip, refreshes the label and scales the bubble in. It then schedules a scale-out and deletion
 * of this UI after the clip's length. The label text comes from the Japanese or Korean text column
 * depending on the language area; other areas get an empty string. OnDestroy cancels tweens on
 * this object and releases the voice sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG2_18 : UIManager2
{
    /// <summary>
    /// Voice table ID; zero or less shows no text.
    /// </summary>
    private long mVoiceTID = 0;

    /// <summary>
    /// Path of the clip being played, kept so OnDestroy can release the same sound.
    /// </summary>
    private string mVoicePath = string.Empty;


    #region Base UI Manager
    protected override void OnDestroy()
    {
        Release();

        TSingleton<CSUtilManager>.Instance.CancelLeanTween(this.gameObject, true);
        TSingleton<CSSoundManager>.Instance.OnDestroySoundVoice(mVoicePath);
    }

    public override void OnBackButton()
    {
        
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g2_18_0_0_1_Label", Onxxx_VoiceTextLabel);
        InitButtonHandler();
    }
    #endregion

    #region Button Event Handler
    private void InitButtonHandler()
    {
    }
    #endregion

    #region 스크립트 처리
    private string Onxxx_VoiceTextLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string VoiceText = string.Empty;
        if (mVoiceTID > 0)
        {
            if(GlobalConfig.Instance.MyLanguageArea == LanvoTra.LanguageArea.JAPAN)
            {
                VoiceText = CSVDataParser.Instance.GetKoreanName("CommanderVoice", "RES_CMD_VOICE_TEXT",mVoiceTID);
            }
            else if(GlobalConfig.Instance.MyLanguageArea == LanvoTra.LanguageArea.LANGUAGE_AREA_KOR)
            {
                VoiceText = CSVDataParser.Instance.GetKoreanName("CommanderVoice", "RES_CMD_VOICE_TEXT_KOR",mVoiceTID);
            }
        }
        return VoiceText;
    }
    #endregion

    private void UpdateBubble()
    {
        GameObject bubbleObj = GetGameObject("g2_18_0_0_Bubble");
        if (bubbleObj)
        {
            // The bubble starts at zero scale and grows to full size with an elastic ease over 0.5
            // seconds.
            bubbleObj.transform.localScale = Vector3.zero;
            LeanTween.cancel(bubbleObj);
            LeanTween.scale(bubbleObj, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutElastic);
        }
    }

    private void CloseDelayed(float playTime)
    {
        GameObject bubbleObj = GetGameObject("g2_18_0_0_Bubble");
        if (bubbleObj)
        {
            // The delay is keyed to this UI's GameObject rather than to the bubble, so cancelling
            // the bubble's tweens inside the callback leaves it running.
            LeanTween.delayedCall(this.gameObject, playTime, () =>
            {
                LeanTween.cancel(bubbleObj);
                LeanTween.scale(bubbleObj, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
                });
            });
        }
    }

    #region Update
    private void UpdateText()
    {
        // Asks the label under g2_18 to refresh, which calls Onxxx_VoiceTextLabel with the current
        // mVoiceTID.
        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_18", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_18_0_0_1_Label");
    }
    #endregion

    #region UpdateUI
    public void UpdateUI(long voiceTID)
    {
        mVoiceTID = voiceTID;
        UpdateText();
    }

    public void SetPosition(Vector3 localPos)
    {
        Transform bubbleTrans = GetUIGameObject("g2_18_0_0_Bubble");
        if (bubbleTrans)
        {
            bubbleTrans.localPosition = localPos;
        }
    }
    #endregion

    #region public
    public void InitUI(long voiceTID)
    {
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(this.name);

        mVoiceTID = voiceTID;
        mVoicePath = CSCMDBasicInfo.Instance.GetCMDVoicePath(voiceTID);
        float playTime = -1.0f;

        CSSoundSource soundSource = TSingleton<CSSoundManager>.Instance.OnPlaySoundVoiceDirectly(mVoicePath, false);
        // The clip length sets the close delay; for example, a 2.5-second clip starts a 0.3-second
        // shrink at 2.5 seconds, then deletes the UI.
        playTime = soundSource.GetTime();

        UpdateText();
        UpdateBubble();
        CloseDelayed(playTime);
    }
    #endregion
}
