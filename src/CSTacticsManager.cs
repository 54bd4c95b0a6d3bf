/*
 * Runs the follow-up to a commander's tactics once damage is done. A coroutine polls the tweens
 * recorded for each tactic until none is running and adds a 0.8 second wait for defensive tactics.
 * It then fires the per-tactic effect clones and a cut scene for the commander's side. One second
 * later the tactics are removed from the battle object, and their effect info and clones are
 * destroyed; names built from the tactic id and commander UID tie creation and cleanup together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;

public class CSTacticsManager : TSingleton<CSTacticsManager>
{
	public CSTacticsManager() { }

	protected override void Awake()
	{
		if(FindObjectsOfType(typeof(CSTacticsManager)).Length > 1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}

	//단위 피해 처리가 끝난후 호출.
	public void ActResultEffect(List<long> aeList, long cmdUID)
	{
		// This returns at once; the effect waits in a coroutine run on this manager.
		StartCoroutine(WaitForTweenComplete(aeList, cmdUID));
	}

	void ActEffect(List<long> aeList, long cmdUID)
	{
		for(int i = 0; i < aeList.Count; i++)
		{
			long ae = aeList[i];
			// This name must match the one OnCompleteResult builds, or the clone is never
			// destroyed.
			string szName = "g5_12_"+ae+"_"+cmdUID;
			GameObject go = TSingleton<CS2DAssetManager>.Instance.GetClone("g5_12", szName);
			if(go != null)
			{
				CSG5_12 csg5_12 = go.GetComponent<CSG5_12>();
				if(csg5_12 != null)
				{
					csg5_12.ActResultEffect();
				}
			}
		}
		ActCutSceneEffect(aeList, cmdUID);
		// Cleanup runs one second after the effects start.
		LeanTween.delayedCall(this.gameObject, 1f, () =>
		{
			OnCompleteResult(aeList, cmdUID);
		});
	}

	void ActCutSceneEffect(List<long> aeList, long cmdUID)
	{
		bool IsLeft = false;

		if(CSBattleObjectMgr.Instance.IsLeftCommander(cmdUID) == true)
		{
			IsLeft = true;
		}
		string sz = string.Empty;
		if(IsLeft == true)
		{
			sz = "_Left";
		}
		else
		{
			sz = "_Right";
		}
		string name = "g5_13";
		string full_name = name + sz;

		GameObject newObj = null;
		// One cut scene object per side is reused by name; it is opened and renamed only the first
		// time.
		if(TSingleton<CS2DAssetManager>.Instance.IsClone(name, full_name) == true)
		{
			newObj = TSingleton<CS2DAssetManager>.Instance.GetClone(name, full_name);
		}
		else
		{
			newObj = TSingleton<CS2DAssetManager>.Instance.OpenClone(name);
			newObj.name = full_name;
		}

		if(newObj != null)
		{
			CSG5_13 csg5_13 = newObj.GetComponent<CSG5_13>();
			if(csg5_13 != null)
			{
				csg5_13.InitData(aeList, cmdUID);
			}
		}
	}

	void OnCompleteResult(List<long> aeList, long cmdUID)
	{
		CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(cmdUID);
        if (bo != null)
        {
			for (int i = 0; i < aeList.Count; i++)
			{
				long ae = aeList[i];
				CSTactObject tact = bo.GetTacticsByAE(ae);
				bo.DeleteTactics(tact);
			}
            CSBattleUIUpdator.Instance.UpdateBattleIconTacticsGroup(cmdUID);
		}

		for (int i = 0; i < aeList.Count; i++)
		{
			long ae = aeList[i];
			string szName = "g5_12_" + ae + "_" + cmdUID;

			CSBattleObjectMgr.Instance.DeleteTacticsEffectInfo(ae, cmdUID);

			TSingleton<CS2DAssetManager>.Instance.DestroyClone("g5_12", szName);
		}
	}

	IEnumerator WaitForTweenComplete (List<long> aeList, long cmdUID) {
		bool isDefense = false;
		List<TacticsEffectInfo> infoList = new List<TacticsEffectInfo>();
		for(int i = 0; i < aeList.Count; i++) {
			// Info is fetched before waiting; a null entry ends the coroutine without playing or
			// cleaning up any effect.
			TacticsEffectInfo info = CSBattleObjectMgr.Instance.GetTacticsEffectInfo(aeList[i], cmdUID);
			infoList.Add(info);

			long type = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_USE_TURN_TYPE", aeList[i]);

			// A turn type of 2 on any one tactic marks the whole batch as defensive.
			if(type == 2) {
				isDefense = true;
			}
		}
		Debug.Log("TacticsEffectInfo "+infoList.Count);
		bool isTweening = true;
		WaitForSeconds wait = new WaitForSeconds(0.1f);
		// The wait polls every 0.1 seconds and ends only on a pass where no recorded tween is
		// still running.
		while (isTweening) {
			isTweening = true;
			for (int i = 0; i < infoList.Count; i++) {
				TacticsEffectInfo tacticsEffectInfo = infoList[i];
				if (tacticsEffectInfo != null) {
					int id = (int) infoList[i].tweenUniqueID;
					if( LeanTween.isTweening(id) )
					{
						isTweening = true;
						break;
					}
					else
					{
						isTweening = false;
					}
				} else {
					yield break;
				}
			}
			yield return wait;
		}
		// 수비 전술일 경우 유닛이 공격할 수 있도록 0.8초 딜레이.
		if(isDefense) {
			yield return new WaitForSeconds(0.8f);
		}
		ActEffect(aeList, cmdUID);
		yield return null;
	}
}
