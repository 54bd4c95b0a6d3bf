/*
 * Runs a panel where the player picks an experience item for one target (mTargetCmdUID) and
 * chooses how many to use before sending the request. InitUI must be called first: it records the
 * target, builds mExpItemList from item data and refreshes the grid. The grid refresh in
 * UpdateGridControls lays out the entries and auto-selects the first one. Selecting an entry
 * computes mMaxAmount, the number of items that covers the remaining experience, and resets
 * mUseAmount to zero. The slider, the up/down buttons and their long-press repeat all move
 * mUseAmount within min(owned, mMaxAmount), and the slider and count label are redrawn through
 * SendMsg refresh messages.
 */
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

public class CSG3_26 : UIManager2
{
  #region Variable
  /// <summary>
  /// UID of the target passed to InitUI; the level and experience lookups and the use request all
  /// key off it.
  /// </summary>
  private long    mTargetCmdUID;
  /// <summary>
  /// Item TIDs shown in the grid, built by GetListExpItem; null until InitUI runs, and
  /// UpdateGridControls reads it.
  /// </summary>
  private List<long> mExpItemList;
  /// <summary>
  /// TID of the grid entry last toggled on; stays zero until a selection is made.
  /// </summary>
  private long    mSelectedItemTID;

  private UIButton mUseButton;
  private UISlider mUseAmountSlider;
  /// <summary>
  /// Upper bound on useful items, set on each selection as the rounded-up number of items needed to
  /// cover the remaining experience.
  /// </summary>
  private long    mMaxAmount;
  /// <summary>
  /// Chosen count, kept between 0 and min(owned, mMaxAmount) by the slider and up/down handlers.
  /// </summary>
  private long    mUseAmount;
  /// <summary>
  /// True only while an up/down click sends the slider refresh, telling OnChangeUseAmount to keep
  /// mUseAmount instead of recomputing it from the slider position.
  /// </summary>
  private bool    mIsTouchBtn;
  #endregion

  protected override void OnDestroy()
  {
    Release();
  }

  /// <summary>
  /// Holds one long-press coroutine per held button, so a release stops only that button's repeat.
  /// Entries are overwritten on the next press, not removed.
  /// </summary>
  private Dictionary<GameObject, Coroutine> mLongPressCoroutine = new Dictionary<GameObject, Coroutine>();

  protected override void InitUIManager()
  {
    this.SpecialControlHandler.Add("g3_26_1_0_1_Title", new ProcessSpecialControlFn(Onxxx_g3_26_1_0_1_Title));
    this.SpecialControlHandler.Add("g3_26_2_1_1_0_0_2_0_Rarity", new ProcessSpecialControlFn(Onxxx_g3_26_2_1_1_0_0_2_0_Rarity));
    this.SpecialControlHandler.Add("g3_26_2_1_1_0_0_2_2_Icon", new ProcessSpecialControlFn(Onxxx_g3_26_2_1_1_0_0_2_2_Icon));
    this.SpecialControlHandler.Add("g3_26_2_1_1_0_0_4_Grade", new ProcessSpecialControlFn(Onxxx_g3_26_2_1_1_0_0_4_Grade));
    this.SpecialControlHandler.Add("g3_26_2_1_1_0_0_8_Amount", new ProcessSpecialControlFn(Onxxx_g3_26_2_1_1_0_0_8_Amount));
    this.SpecialControlHandler.Add("g3_26_2_2_1_InfoLabel", new ProcessSpecialControlFn(Onxxx_g3_26_2_2_1_InfoLabel));
    this.SpecialControlHandler.Add("g3_26_2_3_0_Label", new ProcessSpecialControlFn(Onxxx_g3_26_2_3_0_Label));
    this.SpecialControlHandler.Add("g3_26_2_4_Label", new ProcessSpecialControlFn(Onxxx_g3_26_2_4_Label));
    this.SpecialControlHandler.Add("g3_26_2_5_0_Slider", new ProcessSpecialControlFn(Onxxx_g3_26_2_5_0_Slider));
    this.SpecialControlHandler.Add("g3_26_2_5_0_2_Label", new ProcessSpecialControlFn(Onxxx_g3_26_2_5_0_2_Label));
    InitButtonHandler();
    InitEventHandler();

    // Cached so the selection and slider handlers can enable the use button and set the slider
    // value directly; either field stays null if its object is missing.
    GameObject useButton = GetGameObject("g3_26_2_3_UseBtn");
    if (useButton != null)
    {
      mUseButton = useButton.GetComponent<UIButton>();
    }

    GameObject useSlider = GetGameObject("g3_26_2_5_0_Slider");
    if (useSlider != null)
    {
      mUseAmountSlider = useSlider.GetComponent<UISlider>();
    }
  }

  protected void InitButtonHandler()
  {
    EventButtonAdder("g3_26_1_0_2_ExitBtn", "OnClick_ExitBtn");
    EventButtonAdder("g3_26_0_BG", "OnClick_ExitBtn");
    EventButtonAdder("g3_26_2_3_UseBtn", "OnClick_ItemUseBtn");
    EventButtonAdder("g3_26_2_5_2_UpBtn", "OnClick_UpBtn");
    EventButtonAdder("g3_26_2_5_1_DownBtn", "OnClick_DownBtn");
  }

  protected void InitEventHandler()
  {
    AddSliderEvent("g3_26_2_5_0_Slider", "OnChangeUseAmount");

    // The up and down buttons get both press and release hooks, so holding one repeats its click
    // until it is released.
    AddPressEvent("g3_26_2_5_2_UpBtn", "OnPressEvent");
    AddReleaseEvent("g3_26_2_5_2_UpBtn", "OnReleaseEvent");

    AddPressEvent("g3_26_2_5_1_DownBtn", "OnPressEvent");
    AddReleaseEvent("g3_26_2_5_1_DownBtn", "OnReleaseEvent");
  }

  private void AddSliderEvent(string obj, string func)
  {
    Transform tfObj;
    if (false == this.GetUIGameObject(obj, out tfObj))
      return;

    // The slider's own GameObject is bound as the callback's single argument, so OnChangeUseAmount
    // can read the slider that fired.
    EventDelegate ed = new EventDelegate(this, func);
    EventDelegate.Parameter param = new EventDelegate.Parameter();
    param.obj = tfObj.gameObject;
    param.expectedType = typeof(GameObject);
    
    ed.parameters[0] = param;
    EventDelegate.Add(tfObj.GetComponent<UISlider>().onChange, ed);
  }

  private void OnChangeUseAmount(GameObject go)
  {
    if (go == null)
    {
      return;
    }
    UISlider slider = go.GetComponent<UISlider>();
    if (slider)
    {
      // The usable cap is the smaller of owned and mMaxAmount; owning 12 with mMaxAmount 7 gives
      // 7. Dragging to 0.5 then sets mUseAmount to floor(3.5) = 3, and the value is snapped back
      // to 3/7 ≈ 0.43 so the thumb rests on a whole count.
      long currentAmount = CSItemBasicInfo.Instance.GetItemAmountTID(mSelectedItemTID);
      currentAmount = (long)Mathf.Min(currentAmount, mMaxAmount);

      // With nothing usable, the slider value, the amount and the button are left untouched.
      if (currentAmount > 0)
      {
        // Skipped during an up/down click, so the count the button just set is not replaced by a
        // float round-trip of the slider position.
        if (mIsTouchBtn == false)
        {
          mUseAmount = Mathf.FloorToInt(currentAmount * slider.value);
        }
        slider.value = (float)mUseAmount / currentAmount;
        TSingleton<UIPrefabManager>.Instance.SendMsg(
            "uimainroot", "g3_26", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g3_26_2_5_0_2_Label");
        if (mUseButton != null)
        {
          // Using zero items is not allowed, so the button is enabled only for a positive amount.
          if (mUseAmount > 0)
          {
            mUseButton.isEnabled = true;
          }
          else
          {
            mUseButton.isEnabled = false;
          }
        }
      }
    }
  }

  private void AddReleaseEvent(string obj, string func)
  {
    Transform tfObj;
    if (false == this.GetUIGameObject(obj, out tfObj))
      return;

    GameObject go = tfObj.gameObject;
    // Adds a UIEventTrigger when one is absent so the onRelease list below exists; the
    // GetComponent call further down then finds the newly added trigger.
    UIEventTrigger et = go.GetComponent<UIEventTrigger>();
    if (et == null)
    {
      go.AddComponent<UIEventTrigger>();
    }

    EventDelegate ed = new EventDelegate(this, func);
    EventDelegate.Parameter param = new EventDelegate.Parameter();
    param.obj = tfObj.gameObject;
    param.expectedType = typeof(GameObject);

    ed.parameters[0] = param;
    EventDelegate.Add(tfObj.GetComponent<UIEventTrigger>().onRelease, ed);
  }

  private void OnReleaseEvent(GameObject go)
  {
    UIButton button = go.GetComponent<UIButton>();
    if (button == null)
    {
      return;
    }
    // Only a button whose press started a coroutine has an entry here; the stopped handle stays in
    // the dictionary until the next press replaces it.
    if (mLongPressCoroutine.ContainsKey(go))
    {
      Coroutine co = mLongPressCoroutine[go];
      StopCoroutine(co);
    }
  }
  
  private void AddPressEvent(string obj, string func)
  {
    Transform tfObj;
    if (false == this.GetUIGameObject(obj, out tfObj))
      return;

    GameObject go = tfObj.gameObject;
    UIEventTrigger et = go.GetComponent<UIEventTrigger>();
    if (et == null)
    {
      go.AddComponent<UIEventTrigger>();
    }

    EventDelegate ed = new EventDelegate(this, func);
    EventDelegate.Parameter param = new EventDelegate.Parameter();
    param.obj = tfObj.gameObject;
    param.expectedType = typeof(GameObject);

    ed.parameters[0] = param;
    EventDelegate.Add(tfObj.GetComponent<UIEventTrigger>().onPress, ed);
  }

  private void OnPressEvent(GameObject go)
  {
    UIButton button = go.GetComponent<UIButton>();
    if (button == null)
    {
      return;
    }
    // Started by method name with the button as argument; the handle is stored so OnReleaseEvent
    // can stop this exact repeat.
    Coroutine co = StartCoroutine("ButtonLongPress", go);
    mLongPressCoroutine[go] = co;
  }

  private IEnumerator ButtonLongPress(GameObject go)
  {
    UIButton button = go.GetComponent<UIButton>();
    // The half-second delay separates a tap from a hold: a release before then stops the
    // coroutine, so only the normal click applies.
    yield return new WaitForSeconds(0.5f);

    if (button != null)
    {
      // Re-runs the button's onClick handlers until release. Unity resumes a WaitForSeconds no
      // earlier than the next frame, so this 0.001 s wait gives about one step per frame.
      WaitForSeconds wait = new WaitForSeconds(0.001f);
      while (true)
      {
        EventDelegate.Execute(button.onClick);
        yield return wait;
      }
    }
    yield return null;
  }
  
  protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
  {
    base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);

    if (a_GO != null)
    {
      UIToggle toggle = a_GO.GetComponent<UIToggle>();
      if (toggle != null)
      {
        // Acts only when the toggle turns on and carries a positive item key; turning a toggle off
        // changes nothing here.
        if (toggle.value == true)
        {
          UIContents contents = a_GO.GetComponent<UIContents>();
          long keyValue = contents.GetKeyValue();
          if (keyValue > 0)
          {
            mSelectedItemTID = keyValue;
            // A new selection starts from zero, so the use button is disabled below until the
            // player raises the count.
            mUseAmount = 0;
            // Experience per item is read from the ITEM_USE_GETEXP column for the selected TID.
            long expValue = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_USE_GETEXP", mSelectedItemTID);
            long nowLevel = CSCMDBasicInfo.Instance.GetCMDLevel(mTargetCmdUID);
            long maxLevel = CSCMDBasicInfo.Instance.GetCMD_MaxLevel(mTargetCmdUID);
            long nowExp = CSCMDBasicInfo.Instance.GetCMDCurEXP(mTargetCmdUID);
            long reqOldExp = CSCMDBasicInfo.Instance.GetCMDReqExpToLv(mTargetCmdUID, nowLevel - 1);
            long reqMaxExp = CSCMDBasicInfo.Instance.GetCMDReqExpToLv(mTargetCmdUID, maxLevel - 1);
            // Remaining experience is the requirement at level index maxLevel-1, minus the
            // requirement at nowLevel-1, minus current experience. For example, 5000 - 1000 - 300
            // = 3700; with 500 per item that gives 7.4, rounded up to 8 so a last overshooting
            // item is still allowed.
            long gainExp = reqMaxExp - reqOldExp - nowExp;
            mMaxAmount = (long)Mathf.Ceil((float)gainExp / expValue);
            // Refreshes the info label with the selected item key and redraws the slider for the
            // reset amount.
            TSingleton<UIPrefabManager>.Instance.SendMsg(
              "uimainroot", "g3_26", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, keyValue, "g3_26_2_2_1_InfoLabel");
            TSingleton<UIPrefabManager>.Instance.SendMsg(
              "uimainroot", "g3_26", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_26_2_5_0_Slider");
            if (mUseButton != null)
            {
              if (mUseAmount > 0)
              {
                mUseButton.isEnabled = true;
              }
              else
              {
                mUseButton.isEnabled = false;
              }
            }
          }
        }
      }
    }
  }

  public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long keyValue)
  {
    base.UpdateGridControls(a_GO, a_GridBuilder, keyValue);
    if (a_GO.name == "g3_26_2_1_1_0_Grid")
    {
      // Refills the grid's sort data from mExpItemList in order, reusing an entry wherever
      // GetSortData returns one.
      a_GridBuilder.InitDataWithoutDelete(this);
      SortingData2 sortData = null;
      for (int i = 0; i < mExpItemList.Count; ++i)
      {
        a_GridBuilder.GetSortData(i, out sortData);
        if (sortData == null)
        {
          sortData = new SortingData2();
        }
        sortData.KeyValue = mExpItemList[i];
        a_GridBuilder.AddData(i, sortData);
      }

      a_GridBuilder.AddMakeTable(this, false);

      int indxColX;
      int indxRowY;
      float itemWidth = a_GridBuilder._OneWidth;
      float itemHeight = a_GridBuilder._OneHeight;
      int colLimit = a_GridBuilder.ColumnLimit;
      for (int i = 0; i < mExpItemList.Count; ++i)
      {
        Vector3 childTablePos = new Vector3();
        a_GridBuilder.IndexToPoint(i, out indxColX, out indxRowY);
        float compensation = 0;
        // Centers a partial last row. With C columns and N items, the last N % C items shift right
        // by half an item width for each empty slot. Even column counts get a further half width,
        // because the slots would otherwise straddle zero.
        if ((mExpItemList.Count) % colLimit != 0 && i >= ((mExpItemList.Count) - ((mExpItemList.Count) % colLimit)))
        {
          int compensationValue = (mExpItemList.Count) % colLimit;
          compensationValue = colLimit - compensationValue;
          compensation = (itemWidth / 2) * compensationValue;
        }
        if (colLimit % 2 == 0)
        {
          compensation += itemWidth / 2;
        }
        // x comes from indxRowY offset by -C/2, and y from -indxColX, so rows step downward. For
        // example, with C = 4, N = 6 and width w, a full row sits at -1.5w, -0.5w, 0.5w and 1.5w.
        // The two-item last row gets an extra +w and lands at -0.5w and 0.5w.
        int jValue = -(colLimit / 2);
        jValue += indxRowY;
        int kValue = -indxColX;
        childTablePos.x = (jValue * itemWidth) + compensation;
        childTablePos.y = kValue * itemHeight;

        GameObject go = a_GridBuilder.GetChild(i);
        Transform tf = go.transform;

        tf.localPosition = childTablePos;
      }

      //自動選取
      GameObject go1 = a_GridBuilder.GetChild(0);
      if (go1 != null)
      {
        UIToggle tg1 = go1.GetComponentInChildren<UIToggle>();
        if (tg1 != null)
        {
          TSingleton<CSUtilManager>.Instance.ToggleOn(tg1);
          // Calls the selection handler directly after switching the first toggle on, so
          // mSelectedItemTID and mMaxAmount are set as soon as the grid is built.
          ToggleEventHandlerOnlyGrid(0, tg1.gameObject);
        }
      }
    }
  }

  #region Button OnClick Handler
  private void OnClick_ExitBtn()
  {
    TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
  }

  private void OnClick_ItemUseBtn()
  {
    // Sends the request only once a target, an item and a positive amount are all set; mUseAmount
    // is left unchanged afterwards.
    if (mTargetCmdUID > 0 && mSelectedItemTID > 0 && mUseAmount > 0)
    {
      TSingleton<CSGamePacket>.Instance.OnReq_UseCmdExpItem(mTargetCmdUID, mSelectedItemTID, mUseAmount);
    }
  }

  private void OnClick_UpBtn()
  {
    long currentAmount = CSItemBasicInfo.Instance.GetItemAmountTID(mSelectedItemTID);
    currentAmount = (long)Mathf.Min(currentAmount, mMaxAmount);

    // Raises the count by one only while it is below the usable cap, so holding the button stops
    // at the cap.
    if (currentAmount > 0 && currentAmount > mUseAmount)
    {
      ++mUseAmount;
      mIsTouchBtn = true;
      TSingleton<UIPrefabManager>.Instance.SendMsg(
          "uimainroot", "g3_26", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_26_2_5_0_Slider");
      mIsTouchBtn = false;
    }
  }

  private void OnClick_DownBtn()
  {
    long currentAmount = CSItemBasicInfo.Instance.GetItemAmountTID(mSelectedItemTID);
    currentAmount = (long)Mathf.Min(currentAmount, mMaxAmount);
    // Lowers the count by one, never below zero.
    if (currentAmount > 0 && mUseAmount > 0)
    {
      --mUseAmount;
      mIsTouchBtn = true;
      TSingleton<UIPrefabManager>.Instance.SendMsg(
          "uimainroot", "g3_26", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_26_2_5_0_Slider");
      mIsTouchBtn = false;
    }
  }
  #endregion

  #region Control OnUpdate Handler
  private string Onxxx_g3_26_1_0_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    return CSUtils.GetLocalString("CSG3_26__1");
  }

  private string Onxxx_g3_26_2_1_1_0_0_2_0_Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.ImageName;
    string str = string.Empty;
    // Returns the grade background image for a positive item key, and an empty image name
    // otherwise.
    if (keyValue > 0)
    {
      str = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(keyValue);
    }

    return str;
  }

  private string Onxxx_g3_26_2_1_1_0_0_4_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.None;
    string str = string.Empty;
    // Hides every child sprite, then shows one per grade of the item. The object needs at least as
    // many UISprite children as the item's grade, and GetComponentsInChildren also counts a sprite
    // on cgo itself.
    if (cgo.activeInHierarchy == true)
    {
      UISprite[] gradList = cgo.GetComponentsInChildren<UISprite>(true);
      if (gradList != null)
      {
        for (int i = 0; i < gradList.Length; ++i)
        {
          gradList[i].gameObject.SetActive(false);
        }

        if (keyValue > 0)
        {
          UIGrid uiGrid = cgo.GetComponent<UIGrid>();
          if (uiGrid != null)
          {
            long currGrade = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(keyValue);
            for (int i = 0; i < currGrade; ++i)
            {
              gradList[i].gameObject.SetActive(true);
              TSingleton<CSUtilManager>.Instance.SetUISprite(gradList[i].gameObject, CSReadOnly.DEF_NAME_UI_1308);
            }
            // Asks the UIGrid to reposition so the visible grade sprites close up.
            uiGrid.repositionNow = true;
          }
        }
      }
    }
    return str;
  }
  private string Onxxx_g3_26_2_1_1_0_0_8_Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.StringName;
    System.Text.StringBuilder sb = new System.Text.StringBuilder();
    if (keyValue > 0)
    {
      long thisCount = CSItemBasicInfo.Instance.GetItemAmountTID(keyValue);
      // Builds NGUI color markup. A positive count gets the prefix [-] and prints in the
      // surrounding color. A zero count gets the bracketed red hex, so an empty stock reads in red
      // up to the closing [-].
      sb.Append("[");
      if (thisCount > 0)
      {
        sb.Append("-");
      }
      else
      {
        sb.Append(CSReadOnly.COLOR_HEX_RED_BRIGHT);
      }
      sb.Append("]");
      sb.Append(string.Format("{0:N0}", thisCount));
      sb.Append("[-]");
    }
    return sb.ToString();
  }

  private string Onxxx_g3_26_2_1_1_0_0_2_2_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
  {
    resultType = ScriptNameType.ImageName;
    string str = string.Empty;
    if (keyValue > 0)
    {
      str = CSItemBasicInfo.Instance.GetItemIconName_TID(keyValue);
    }

    return str;
  }

  private string Onxxx_g3_26_2_2_1_InfoLabel(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    string str = string.Empty;

    // Joins the item name and description on separate lines; a non-positive key leaves the label
    // empty.
    if (a_KeyValue > 0)
    {
      //取得知識書資訊
      str = CSItemBasicInfo.Instance.GetItemName_TID(a_KeyValue);
      str += "\n";
      str += CSItemBasicInfo.Instance.GetItemDesc_TID(a_KeyValue);
    }
    return str;
  }

  private string Onxxx_g3_26_2_3_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    string str = string.Empty;
    str = CSUtils.GetLocalString("CSG3_26__2");
    return str;
  }

  private string Onxxx_g3_26_2_4_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    string str = string.Empty;
    str = CSUtils.GetLocalString("CSG3_26__3");
    return str;
  }

  private string Onxxx_g3_26_2_5_0_Slider(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    string str = string.Empty;

    bool isEnable = false;
    long currentAmount = CSItemBasicInfo.Instance.GetItemAmountTID(mSelectedItemTID);
    currentAmount = (long)Mathf.Min(currentAmount, mMaxAmount);

    if (currentAmount > 0)
    {
      // Sets the slider to mUseAmount as a fraction of the usable cap. Its background and thumb
      // colliders are enabled only when something can be used, so the slider cannot be dragged
      // when the stock is empty.
      mUseAmountSlider.value = (float)mUseAmount / currentAmount;
      isEnable = true;
    }
    else
    {
      mUseAmountSlider.value = 0;
    }
    TSingleton<CSUtilManager>.Instance.SetBoxColliderState((mUseAmountSlider.backgroundWidget).gameObject, isEnable);
    TSingleton<CSUtilManager>.Instance.SetBoxColliderState((mUseAmountSlider.thumb).gameObject, isEnable);

    return str;
  }

  private string Onxxx_g3_26_2_5_0_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    string str = string.Empty;
    
    long currentAmount = CSItemBasicInfo.Instance.GetItemAmountTID(mSelectedItemTID);
    currentAmount = (long)Mathf.Min(currentAmount, mMaxAmount);

    if (currentAmount > 0)
    {
      // Shows the chosen and usable counts, for example 3/7; the label stays empty when nothing
      // can be used.
      str = mUseAmount.ToString() + "/" + currentAmount.ToString();
    }
    return str;
  }
  #endregion

  List<long> GetListExpItem()
  {
    List<long> tempList = new List<long>();
    // Probes every TID in this fixed inclusive range and keeps, in ascending order, those whose
    // ITEM_NAME entry is non-empty.
    long start = 74001;
    long end = 74061;
    for (long i = start; i <= end; ++i)
    {
      string strName = CSVDataParser.Instance.GetCSVData("Item", "ITEM_NAME", i);
      if (false == string.IsNullOrEmpty(strName))
      {
        tempList.Add(i);
      }
    }
    return tempList;
  }

  public void InitUI(long cmdUID)
  {
    mTargetCmdUID = cmdUID;
    mExpItemList = GetListExpItem();

    // Must follow the two assignments above, since the grid rebuild reads mExpItemList and the
    // auto-selection reads mTargetCmdUID.
    UpdateGridByKeyValue("g3_26_2_1_1_0_Grid", 0);
  }
}
