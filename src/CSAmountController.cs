using System.Collections.Generic;

/// <summary>
/// Drives the quantity dialog AmountUI: its confirm button asks the gold-use question for the
/// total, and the answer (OnUpdateUI) or its close buttons remove it.
/// </summary>
public class CSAmountController : TSingleton<CSAmountController>
{
	public void OnMessage(long a_TotalPrice)
	{
		MsgSystem2.Instance.OnMessage("SYS_CONSUM_GOLD", 0L, a_TotalPrice, null, new List<long> { a_TotalPrice }, null);
	}

	public void OnUpdateUI(long a_Amount)
	{
		OnCloseUI();
	}

	public void OnCloseUI()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("AmountUI");
	}
}
