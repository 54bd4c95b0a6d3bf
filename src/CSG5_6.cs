/*
 * Shows a short emotion bubble over the left or right battle side. UpdateEmotion matches the
 * sender's account ID against the battle's left and right IDs, activates that side's bubble and
 * sends a label refresh carrying the emotion key. It then restarts a coroutine that pops the
 * bubble in, holds it for two seconds and shrinks it away. The label handler picks one of the
 * numbered EMOTION_STR columns at random. Both bubbles start hidden in InitUIManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSG5_6 : UIManager2
{
    GameObject mLeftObj;
    GameObject mRightObj;

    /// <summary>
    /// Each field keeps one side's running animation, so a new emotion on that side can stop the
    /// old one before starting again.
    /// </summary>
    Coroutine mLeftMotion;
    Coroutine mRightMotion;
    
    public CSG5_6()
        : base()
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
        // Both labels share one handler, which receives the emotion key from UpdateEmotion's
        // message as a_KeyValue.
        SpecialControlHandler.Add("g5_6_0_1_Label", Onxxx_EmotionTextLabel);
        SpecialControlHandler.Add("g5_6_1_1_Label", Onxxx_EmotionTextLabel);

        mLeftObj = GetGameObject("g5_6_0_Left");
        mRightObj = GetGameObject("g5_6_1_Right");
        mLeftObj.SetActive(false);
        mRightObj.SetActive(false);
    }

    public override void OnBackButton()
    {
    }

    string Onxxx_EmotionTextLabel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;
        
        if(a_KeyValue > 0)
        {
            result = GetRandomEmotion(a_KeyValue);
        }

        return result;
    }

    /// <summary>
    /// Probes EMOTION_STR1, EMOTION_STR2 and so on until a column is null or empty, which leaves i
    /// one past the last filled column. The int overload of Random.Range excludes its maximum. With
    /// three filled columns, i is 4 and the pick is 1, 2 or 3. If EMOTION_STR1 is empty, Range(1,
    /// 1) returns 1.
    /// </summary>
    string GetRandomEmotion (long emotion)
    {
        string result = string.Empty;

        int i = 1;
        while (true)
        {
            //-- Check Emotion_Str(#)
            string emotionStr = CSVDataParser.Instance.GetCSVData("Emotion", "EMOTION_STR" + i, emotion);
            if (string.IsNullOrEmpty(emotionStr))
                 break;
            else
                i++;
        }

        //-- choose random emotion_str from 1 to i - 1
        i = UnityEngine.Random.Range(1, i);
        result = CSVDataParser.Instance.GetKoreanName("Emotion", "EMOTION_STR" + i, emotion);

        return result;
    }

    IEnumerator ActDialogUI(GameObject go)
    {
        // Cancels earlier tweens on this bubble, so an older shrink cannot complete later and hide
        // the bubble that is just reappearing.
        LeanTween.cancel(go);

        go.transform.localScale = Vector3.zero;
        LeanTween.scale(go, Vector3.one, 0.3f).setEase(LeanTweenType.easeSpring);
        yield return new WaitForSeconds(2);
        LeanTween.scale(go, Vector3.zero, 0.3f).setEase(LeanTweenType.easeSpring).setOnComplete(() =>
        { 
            go.SetActive(false); 
        });
        yield return null;
    }

    public void UpdateEmotion(long emotion, long aid)
    {
        // A non-positive emotion or account ID is ignored, as is an ID that matches neither side.
        // The left side is checked first, so if both sides share an ID only the left bubble shows.
        if(emotion > 0 && aid > 0)
        {
            long leftAID = CSBattleObjectMgr.Instance.GetLeftAID();
            long rightAID = CSBattleObjectMgr.Instance.GetRightAID();

            if(leftAID == aid)
            {
                mLeftObj.SetActive(true);
                // The emotion key travels as the message's key value and reaches the label handler
                // as a_KeyValue.
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g5_6", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, emotion, "g5_6_0_1_Label");

                if(mLeftMotion != null)
                {
                    StopCoroutine(mLeftMotion);
                }

                mLeftMotion = StartCoroutine(ActDialogUI(mLeftObj));
            }
            else if(rightAID == aid)
            {
                mRightObj.SetActive(true);
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g5_6", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, emotion, "g5_6_1_1_Label");

                if(mRightMotion != null)
                {
                    StopCoroutine(mRightMotion);
                }

                mRightMotion = StartCoroutine(ActDialogUI(mRightObj));
            }
        }
    }
}
