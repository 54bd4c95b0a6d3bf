/*
 * Displays a dungeon reward list with an animated entrance and exit, then deletes its own UI.
 * InitUI removes the window at once when DungeonManager's RewardList is empty. Otherwise it
 * requests an update of the grid s5_1_1_1_Grid, which UpdateGridControls fills with one entry per
 * reward and keeps in mGridBuilder, then hides the entries and starts ActMakingList. That
 * coroutine brings entries in, waits, and runs ActClosingList, which sends them away before
 * UIDelete removes the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSS5_1 : UIManager2
{
	private LTDescr mCallNextBattle;

	private LTDescr mCallTempScene;

	private LTDescr mCallBattleScene;

	/// <summary>
	/// Builder of the reward grid, set only by UpdateGridControls. InitUI, ActMakingList and
	/// ActClosingList all walk its children.
	/// </summary>
	private NGUIGridBuilder mGridBuilder;

	public CSS5_1()
	{
	}

	protected override void OnDestroy()
	{
		Release();
	}

	protected override void InitUIManager()
	{
		SpecialControlHandler.Add("s5_1_1_1_0_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_2_3_1_1_Icon));
		SpecialControlHandler.Add("s5_1_1_1_0_0_2_Amount", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_2_3_1_2_Amount));
		SpecialControlHandler.Add("s5_1_1_1_0_0_3_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_2_3_1_3_Rarity));
		SpecialControlHandler.Add("s5_1_1_1_0_0_4_Grade", new UIManager2.ProcessSpecialControlFn(Onxxx_g6_2_2_3_1_4_Grade));
		InitButtonHandler();
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		if (a_GO.name != "s5_1_1_1_Grid")
		{
			return;
		}
		if (a_GridBuilder != null)
		{
			// Existing entries are destroyed first so that a repeat update does not duplicate
			// rewards.
			a_GridBuilder.ClearAndDestroy(this);
			List<DropItemData> tempList = LanvoTra.PlayerData.DungeonManager.Instance.RewardList;
			if (tempList == null)
			{
				// A null reward list is treated as empty, which leaves a cleared grid.
				tempList = new List<DropItemData>();
			}
			for (int idx = 0; idx < tempList.Count; idx++)
			{
				LanvoTra.SortingData2 data = new LanvoTra.SortingData2();
				// Each entry stores the reward kind as KeyValue, the tid as par1 and the amount as
				// par2. The providers below read the kind from a_KeyValue and these two values
				// from a_Par[0] and a_Par[1].
				data.KeyValue = (long)tempList[idx].type;
				data.par1 = tempList[idx].tid;
				data.par2 = (long)tempList[idx].amount;
				a_GridBuilder.AddData(idx, data);
			}
			a_GridBuilder.ReMakeTable(this, false);
			a_GO.GetComponent<UIGrid>().repositionNow = true;
		}
		if (a_GridBuilder != null)
		{
			mGridBuilder = a_GridBuilder;
		}
	}

	protected void InitButtonHandler()
	{
	}

	private void OnClickCloseBtn()
	{
	}

	private string Onxxx_g6_2_2_3_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		string retVal = string.Empty;
		// Fewer than two parameters gives an empty name. Kind 3 picks one of three fixed icons by
		// par1 (20, 50 or 200), and any other par1 gives an empty name. Kind 2 asks the item table
		// and kind 1 the CMD table for the tid's icon.
		if (a_Par != null && a_Par.Count > 1)
		{
			long keyName = a_KeyValue;
			long par1 = a_Par[0];
			long par2 = a_Par[1];
			if (keyName == 3L)
			{
				if (par1 == 20L)
				{
					retVal = TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString(LanvoTra.MoneyType.GameMoney);
				}
				else if (par1 == 50L)
				{
					retVal = CSReadOnly.DEF_NAME_UI_1411;
				}
				else if (par1 == 200L)
				{
					retVal = CSReadOnly.DEF_NAME_UI_1437;
				}
			}
			else if (keyName == 2L)
			{
				retVal = CSItemBasicInfo.Instance.GetItemIconName_TID(par1);
			}
			else if (keyName == 1L)
			{
				retVal = CSCMDBasicInfo.Instance.GetCMDIconName_TID(par1);
			}
		}
		return retVal;
	}

	private string Onxxx_g6_2_2_3_1_2_Amount(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.StringName;
		string retVal = string.Empty;
		if (a_Par != null && a_Par.Count > 1)
		{
			long keyName = a_KeyValue;
			long par1 = a_Par[0];
			long par2 = a_Par[1];
			// N0 adds group separators with no decimals, so an amount of 12500 shows as 12,500
			// under an English culture.
			retVal = string.Format("{0:N0}", par2);
		}
		return retVal;
	}

	private string Onxxx_g6_2_2_3_1_3_Rarity(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		a_ResultType = ScriptNameType.ImageName;
		string retVal = string.Empty;
		if (a_Par != null && a_Par.Count > 1)
		{
			long keyName = a_KeyValue;
			long par1 = a_Par[0];
			long par2 = a_Par[1];
			// Only kind 2 has a rarity background, and other kinds leave the image name empty.
			if (keyName == 2L)
			{
				retVal = CSItemBasicInfo.Instance.GetItemGradeBGNameTID(par1);
			}
		}
		return retVal;
	}

	private string Onxxx_g6_2_2_3_1_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par = null)
	{
		// Returns None because the grade is shown by toggling child sprites rather than by
		// returning a name.
		a_ResultType = ScriptNameType.None;
		if (a_GO.activeInHierarchy)
		{
			UISprite[] spr = a_GO.GetComponentsInChildren<UISprite>(true);
			if (spr != null)
			{
				for (int idx = 0; idx < spr.Length; idx++)
				{
					// All sprites are hidden first, so a count of 0 from another kind or missing
					// parameters leaves no grade marks visible.
					spr[idx].gameObject.SetActive(false);
				}
				long count = 0L;
				if (a_Par != null && a_Par.Count > 1)
				{
					long keyName = a_KeyValue;
					long par1 = a_Par[0];
					long par2 = a_Par[1];
					if (keyName == 2L)
					{
						count = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(par1);
					}
					else if (keyName == 1L)
					{
						count = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(par1);
					}
				}
				UIGrid mygrid = a_GO.GetComponent<UIGrid>();
				if (mygrid != null)
				{
					// Shows the first count sprites with the same image. For example, grade 3
					// turns on spr[0] to spr[2], and the UIGrid then repacks them.
					for (int idx2 = 0; idx2 < count; idx2++)
					{
						spr[idx2].gameObject.SetActive(true);
						TSingleton<CSUtilManager>.Instance.SetUISprite(spr[idx2].gameObject, CSReadOnly.DEF_NAME_UI_1308);
					}
					mygrid.repositionNow = true;
				}
			}
		}
		return string.Empty;
	}

	private void StartListAction()
	{
		// Stopping by name first keeps a second call from running two list animations at once.
		StopCoroutine("ActMakingList");
		StartCoroutine("ActMakingList");
	}

	private IEnumerator ActMakingList()
	{
		yield return new WaitForSeconds(0.5f);
		float tweenTime = 0.2f;
		float waitTime = 0.3f;
		float totalTweenTime = 0f;
		WaitForSeconds waitSeconds = new WaitForSeconds(waitTime);
		for (int i = 0; i < mGridBuilder.GetChildCount(); i++)
		{
			GameObject itemObj = mGridBuilder.GetChild(i);
			Vector3 toPos = itemObj.transform.localPosition;
			Vector3 fromPos = new Vector3(0f, 300f, 0f);
			itemObj.transform.localPosition = fromPos;
			itemObj.transform.localScale = new Vector3(2f, 2f, 2f);
			Vector3 toScale = Vector3.one;
			LeanTween.moveLocal(itemObj, toPos, tweenTime);
			LeanTween.scale(itemObj, toScale, tweenTime);
			LeanTween.value(itemObj, delegate(float value)
			{
				UIWidget child = mGridBuilder.GetChild(i).GetComponentInChildren<UIWidget>();
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(child.gameObject, value);
			}, 0f, 1f, 0.1f).setEase(LeanTweenType.linear);
			// Example with three entries: after the first 0.5 s, each entry moves in from (0,300)
			// at double scale over 0.2 s, with entries starting 0.3 s apart. totalTweenTime
			// reaches 1.5 s, so the closing pass begins about 2.9 s after the start.
			totalTweenTime += tweenTime + waitTime;
			yield return waitSeconds;
		}
		yield return new WaitForSeconds(totalTweenTime);
		StopCoroutine("ActClosingList");
		yield return StartCoroutine("ActClosingList");
	}

	private IEnumerator ActClosingList()
	{
		float tweenTime = 0.15f;
		float waitTime = 0.2f;
		WaitForSeconds waitSeconds = new WaitForSeconds(waitTime);
		for (int i = 0; i < mGridBuilder.GetChildCount(); i++)
		{
			GameObject itemObj = mGridBuilder.GetChild(i);
			// Every entry tweens toward the same local point at half scale, one entry every 0.2 s.
			// After the loop and one more frame, the window deletes itself by name.
			Vector3 destPos = new Vector3(-410f, -310f, 0f);
			Vector3 destScale = new Vector3(0.5f, 0.5f, 0.5f);
			LeanTween.moveLocal(itemObj, destPos, tweenTime);
			LeanTween.scale(itemObj, destScale, tweenTime);
			LeanTween.value(itemObj, delegate(float value)
			{
				UIWidget child = mGridBuilder.GetChild(i).GetComponentInChildren<UIWidget>();
				TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(child.gameObject, value);
			}, 0f, 1f, 0.1f).setEase(LeanTweenType.linear);
			yield return waitSeconds;
		}
		yield return null;
		TSingleton<UIPrefabManager>.Instance.UIDelete(base.name);
	}

	public void InitUI()
	{
		// An empty reward list skips the animation and removes the window immediately.
		if (LanvoTra.PlayerData.DungeonManager.Instance.RewardList.Count > 0)
		{
			TSingleton<UIPrefabManager>.Instance.UpdateGrid("s5_1", "s5_1_1_1_Grid", 0L);
			if (mGridBuilder != null)
			{
				for (int idx = 0; idx < mGridBuilder.GetChildCount(); idx++)
				{
					UIWidget gridChild = mGridBuilder.GetChild(idx).GetComponentInChildren<UIWidget>();
					// Entries start at zero alpha before the entrance animation.
					TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(gridChild.gameObject, 0f);
				}
				StartListAction();
			}
		}
		else
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete(base.name);
		}
	}
}
