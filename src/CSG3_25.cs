/*
 * Shows a panel offering two ways to pay for opening a helper slot: gold, or the item with TID
 * JUSTICE_STONE_TID. Each registered control handler receives the slot key in a_KeyValue and looks
 * up the matching gold or item price. It then compares that price with what the player holds and
 * either returns a string or image name, or sets a button state directly. The two pay buttons send
 * the same request and differ only in the 0 or 1 argument. Affordability is tested with >=, so
 * holding exactly the price counts as enough.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

public class CSG3_25 : UIManager2
{
  /// <summary>
  /// Item template ID used both as the icon source for the second payment option and as the key for
  /// counting how many the player owns.
  /// </summary>
  private const long JUSTICE_STONE_TID = 71028;

  protected override void OnDestroy()
  {
    // Hands teardown to the base class's Release when the panel object is destroyed.
    Release();
  }

  protected override void InitUIManager()
  {
    // Maps each control name to the handler that fills it. The _Btn controls are registered here
    // for their enabled state and again in InitButtonHandler for clicks. The two _Name controls
    // use handler names that differ from their control names, so match them by the string.
    this.SpecialControlHandler.Add("g3_25_1_1_1_Title", new ProcessSpecialControlFn(Onxxx_g3_25_1_1_1_Title));
    this.SpecialControlHandler.Add("g3_25_2_1_Desc", new ProcessSpecialControlFn(Onxxx_g3_25_2_1_Desc));
    this.SpecialControlHandler.Add("g3_25_3_1_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_25_3_1_1_Icon));
    this.SpecialControlHandler.Add("g3_25_3_2_1_Icon", new ProcessSpecialControlFn(Onxxx_g3_25_3_2_1_Icon));
    this.SpecialControlHandler.Add("g3_25_3_1_2_Price", new ProcessSpecialControlFn(Onxxx_g3_25_3_1_2_Price));
    this.SpecialControlHandler.Add("g3_25_3_2_2_Price", new ProcessSpecialControlFn(Onxxx_g3_25_3_2_2_Price));
    this.SpecialControlHandler.Add("g3_25_3_1_3_Btn", new ProcessSpecialControlFn(Onxxx_g3_25_3_1_3_Btn));
    this.SpecialControlHandler.Add("g3_25_3_2_3_Btn", new ProcessSpecialControlFn(Onxxx_g3_25_3_2_3_Btn));
    this.SpecialControlHandler.Add("g3_25_3_1_3_1_Name", new ProcessSpecialControlFn(Onxxx_g3_25_3_1_1_Name));
    this.SpecialControlHandler.Add("g3_25_3_2_3_1_Name", new ProcessSpecialControlFn(Onxxx_g3_25_3_2_1_Name));

    InitButtonHandler();
  }

  protected void InitButtonHandler()
  {
    EventButtonAdder("g3_25_1_1_3_ExitBtn", "OnClick_g3_25_1_1_3_ExitBtn");
    // The trailing 0 or 1 reaches OnClick_g3_25_3_Btn as a_Param, so both buttons share one
    // handler and the request carries 0 for the gold button and 1 for the item button.
    EventButtonAdder("g3_25_3_1_3_Btn", "OnClick_g3_25_3_Btn", 0);
    EventButtonAdder("g3_25_3_2_3_Btn", "OnClick_g3_25_3_Btn", 1);
  }

  private void OnClick_g3_25_1_1_3_ExitBtn()
  {
    // Removes this panel through the prefab manager, identified by its GameObject name.
    TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
  }

  private void OnClick_g3_25_3_Btn(int a_Param)
  {
    TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CHANGE_CHEEREUP_SLOT_BIN_VAR1(a_Param);
  }

  private string Onxxx_g3_25_1_1_1_Title(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    return CSUtils.GetLocalString("CSG3_25__1");
  }

  private string Onxxx_g3_25_2_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    // Both prices are read with the same slot key, so the description shows the same numbers as
    // the two price labels; {0} receives the gold price and {1} the item price.
    long a_PriceGold = TSingleton<CSUIManagerUtils>.Instance.GetHelperSlotOpenPriceGold(a_KeyValue);
    long a_PriceJustice = TSingleton<CSUIManagerUtils>.Instance.GetHelperSlotOpenPriceJustice(a_KeyValue);
    return string.Format(CSUtils.GetLocalString("CSG3_25__2"), a_PriceGold, a_PriceJustice);
  }

  private string Onxxx_g3_25_3_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.ImageName;
    return TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(MoneyType.MONEY_GOLD);
  }

  private string Onxxx_g3_25_3_2_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.ImageName;
    return CSItemBasicInfo.Instance.GetItemIconName_TID(JUSTICE_STONE_TID);
  }

  private string Onxxx_g3_25_3_1_2_Price(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    System.Text.StringBuilder sb = new System.Text.StringBuilder();
    long currentAmount = CSPlayer.Instance.GetMyGold();
    long priceGold = TSingleton<CSUIManagerUtils>.Instance.GetHelperSlotOpenPriceGold(a_KeyValue);

    // Equal gold counts as affordable, and only a shortfall turns the price red. The color tag,
    // the number and LBL_COLOR_HEX_QUIT are appended in that order so the color covers only the
    // number.
    if (currentAmount >= priceGold)
    {
      sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
    }
    else
    {
      sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
    }
    // N0 gives grouped digits with no decimals; for example, 1234567 becomes 1,234,567 under an
    // English culture.
    sb.Append(string.Format("{0:N0}", priceGold));
    sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
    return sb.ToString();
  }

  private string Onxxx_g3_25_3_2_2_Price(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    System.Text.StringBuilder sb = new System.Text.StringBuilder();
    // Same layout as the gold price, but the held amount is the inventory count of
    // JUSTICE_STONE_TID items.
    long currentAmount = CSItemBasicInfo.Instance.GetItemAmountTID(JUSTICE_STONE_TID);
    long priceJustice = TSingleton<CSUIManagerUtils>.Instance.GetHelperSlotOpenPriceJustice(a_KeyValue);

    if (currentAmount >= priceJustice)
    {
      sb.Append(CSReadOnly.LBL_COLOR_HEX_DEFAULT);
    }
    else
    {
      sb.Append(CSReadOnly.LBL_COLOR_HEX_BASE_RED);
    }
    sb.Append(string.Format("{0:N0}", priceJustice));
    sb.Append(CSReadOnly.LBL_COLOR_HEX_QUIT);
    return sb.ToString();
  }
  private string Onxxx_g3_25_3_1_3_Btn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    // Returns no text; its only effect is switching the button between an enabled and a disabled
    // state. It uses the same gold test as the price label, so the label color and the button
    // state agree.
    a_ResultType = ScriptNameType.None;
    long currentAmount = CSPlayer.Instance.GetMyGold();
    long priceGold = TSingleton<CSUIManagerUtils>.Instance.GetHelperSlotOpenPriceGold(a_KeyValue);

    if (currentAmount >= priceGold)
    {
      TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Commander_1037", true);
    }
    else
    {
      TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Commander_1046", false);
    }

    return string.Empty;
  }

  private string Onxxx_g3_25_3_2_3_Btn(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.None;
    // Item-based counterpart of the gold button state, comparing the held JUSTICE_STONE_TID count
    // with the item price.
    long currentAmount = CSItemBasicInfo.Instance.GetItemAmountTID(JUSTICE_STONE_TID);
    long priceJustice = TSingleton<CSUIManagerUtils>.Instance.GetHelperSlotOpenPriceJustice(a_KeyValue);

    if (currentAmount >= priceJustice)
    {
      TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Commander_1037", true);
    }
    else
    {
      TSingleton<CSUtilManager>.Instance.SetButtonState(a_GO, "Commander_1046", false);
    }

    return string.Empty;
  }

  /// <summary>
  /// Picks one of two localized captions for the gold button depending on whether the player can
  /// pay; the same &gt;= test as the price and button keeps all three in step.
  /// </summary>
  private string Onxxx_g3_25_3_1_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    string strName = string.Empty;
    long currentAmount = CSPlayer.Instance.GetMyGold();
    long priceGold = TSingleton<CSUIManagerUtils>.Instance.GetHelperSlotOpenPriceGold(a_KeyValue);

    if (currentAmount >= priceGold)
    {
      strName = CSUtils.GetLocalString("CSG3_25__3");
    }
    else
    {
      strName = CSUtils.GetLocalString("CSG3_25__4");
    }
    return strName;
  }

  private string Onxxx_g3_25_3_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
  {
    a_ResultType = ScriptNameType.StringName;
    string strName = string.Empty;
    // Item-based counterpart of the caption above, counting JUSTICE_STONE_TID items instead of
    // gold.
    long currentAmount = CSItemBasicInfo.Instance.GetItemAmountTID(JUSTICE_STONE_TID);
    long priceJustice = TSingleton<CSUIManagerUtils>.Instance.GetHelperSlotOpenPriceJustice(a_KeyValue);

    if (currentAmount >= priceJustice)
    {
      strName = CSUtils.GetLocalString("CSG3_25__5");
    }
    else
    {
      strName = CSUtils.GetLocalString("CSG3_25__6");
    }
    return strName;
  }
}
