/*
 * Shows an emotion picker. Its grid gets one entry per key in the Emotion CSV, and each entry's
 * name label is read from that table. Tapping an entry sends an emotion request with its key and
 * then deletes the picker. InitUI asks UIPrefabManager to update the grid, which leads back into
 * UpdateGridControls to rebuild it. The back button override is empty, so only the close button or
 * the background collider closes the picker.
 */
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

public class CSG5_5 : UIManager2
{
    public CSG5_5()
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
        SpecialControlHandler.Add("g5_5_0_1_1_Label", Onxxx_TitleLabel);
        SpecialControlHandler.Add("g5_5_0_2_0_0_0_Name", Onxxx_EmotionNameLabel);

        InitButtonHandler();
    }

    /// <summary>
    /// This override is empty, so the back button has no effect on this picker.
    /// </summary>
    public override void OnBackButton()
    {
    }

    protected void InitButtonHandler()
    {
        EventButtonAdder("g5_5_1_BGCollider", "OnClickCloseBtn");
        EventButtonAdder("g5_5_0_1_2_CloseBtn", "OnClickCloseBtn");
        EventButtonAdder_ParamGameObject("g5_5_0_2_0_0_BG", "OnClickEmotion");
    }

    public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
        base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

        // Only the emotion grid is rebuilt. It is cleared first, and then each CSV key becomes a
        // SortingData2 at its list index. For example, keys [3, 7] produce rows 0 and 1 with key
        // values 3 and 7.
        if (a_GO.name == "g5_5_0_2_Grid")
        {
            a_GridBuilder.ClearAndDestroy(this);

            //-- add all emotions in Emotion.csv into grid
            List<long> keyList = CSVDataParser.Instance.GetColumnKeyList("Emotion");
            for (int i = 0; i < keyList.Count; ++i)
            {
                SortingData2 data = new SortingData2();
                data.KeyValue = keyList[i];
                a_GridBuilder.AddData(i, data);
            }

            a_GridBuilder.ReMakeTable(this, false);
        }
    }

    void OnClickCloseBtn()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    /// <summary>
    /// Entries without a UIContents component are ignored. Otherwise the entry's stored key is
    /// passed to CSGamePacket.RequestEmotion, and the picker is deleted.
    /// </summary>
    void OnClickEmotion(GameObject go)
    {
        UIContents contents = go.GetComponent<UIContents>();
        if (contents != null)
        {
            long emotionKey = contents.GetKeyValue();

            TSingleton<CSGamePacket>.Instance.RequestEmotion(emotionKey);

            TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
        }
    }

    string Onxxx_TitleLabel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = CSUtils.GetLocalString("CSG5_5__1");
        return result;
    }

    string Onxxx_EmotionNameLabel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string result = string.Empty;

        // A key of 0 or less yields an empty name.
        if (a_KeyValue > 0)
        {
            result = CSVDataParser.Instance.GetKoreanName("Emotion", "EMOTION_NAME", a_KeyValue);
        }

        return result;
    }

    public void InitUI()
    {
        TSingleton<UIPrefabManager>.Instance.UpdateGrid("g5_5", "g5_5_0_2_Grid", 0);
    }
}
