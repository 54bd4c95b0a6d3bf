/*
 * Plays the flight of one activated tactic from its slot in the tactics UI to the commander's
 * battle icon, then shows the result effect there. InitData caches child transforms, finds the
 * owning side's user, reads the tactic's AE id, attaches the tactic to the commander's battle
 * object and starts the flight tween. The tween's unique id is stored in a TacticsEffectInfo keyed
 * by AE id and commander UID. OnResultEffect later looks up that info, waits for the tween to
 * finish and then plays a success or failure effect. OnCompleteResult removes the tactic and the
 * info and destroys this clone by its name.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 전술 이펙트 발동 오브젝트
/// </summary>

public class CSG5_12 : MonoBehaviour 
{
	private Transform m_TacticsTrans;
	private UISprite m_Icon;
	private Transform m_TrailTrans;
	private Transform m_EffetTrans;
	private Transform m_ResultEffetTrans;

	/// <summary>
	/// User AID of the side that owns the commander, used together with m_Index to find the tactic
	/// object.
	/// </summary>
	private long m_OwnedUserAID;
	private long m_ItemTID;
	private long m_Index;
	private long m_CmdUID;
	private long m_Result;

	/// <summary>
	/// Stays 0 if no tactic object is found in InitData.
	/// </summary>
	private long m_AE_ID;

	public CSG5_12() { }

	public void OnDestroy()
	{
		StopCoroutine("WaitForTweenComplete");
	}

	public void InitData(long itemTID, long index, long cmdUID, long result)
	{
		m_TacticsTrans = (UtilHelper.Find<Transform>(this.transform, "g5_12_0_Tactics"));
		m_Icon = (UtilHelper.Find<UISprite>(this.transform, "g5_12_0_Tactics/g5_12_0_1_Icon"));
		m_TrailTrans = (UtilHelper.Find<Transform>(this.transform, "g5_12_3_TrailEffect"));
		m_EffetTrans = (UtilHelper.Find<Transform>(this.transform, "g5_12_1_Effect"));
		m_ResultEffetTrans = (UtilHelper.Find<Transform>(this.transform, "g5_12_2_Effect"));

		if(CSBattleObjectMgr.Instance.IsLeftCommander(cmdUID))
		{
			m_OwnedUserAID = CSBattleObjectMgr.Instance.GetLeftAID();
		}
		else
		{
			m_OwnedUserAID = CSBattleObjectMgr.Instance.GetRightAID();
		}

		m_ItemTID = itemTID;
		m_Index = index;
		m_CmdUID = cmdUID;
		m_Result = result;

		LanvoTra.PlayerData.CSTactObject tactObject = CSBattleObjectMgr.Instance.GetTactObject(m_OwnedUserAID, m_Index);
		if(tactObject != null)
		{
			m_AE_ID = tactObject.GetVarValue(14507L);
			// The AE id and commander UID are appended to the name, and OnCompleteResult later
			// destroys the clone through this name.
			name = name + "_" + m_AE_ID + "_"+cmdUID;
		}
		
		SetIcon();
		SetPosition();
		SetEffect();
		// SetBattleObject must run before MoveToCMDIcon, because the flight target slot is taken
		// from the tactic count after the tactic has been added.
		SetBattleObject();
		MoveToCMDIcon();
	}

	void SetTacticsEffectInfo()
	{
		
	}

	void SetBattleObject()
	{
		LanvoTra.PlayerData.CSTactObject tactObj = CSBattleObjectMgr.Instance.GetTactObject(m_OwnedUserAID, m_Index);
		if(tactObj != null)
		{
			CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(m_CmdUID);

			if(battleObj != null)
			{
				battleObj.AddTactics(tactObj);
			}
		}
	}

	/// <summary>
	/// Uses the world position of the matching tactics UI slot; if there is none, the object stays
	/// where it was spawned.
	/// </summary>
	void SetPosition()
	{
		GameObject obj = CSBattleUIUpdator.Instance.GetTacticsUIObject(m_OwnedUserAID, m_Index);
		if(obj == null)
		{
			return;
		}

		transform.position = obj.transform.position;
	}
	

	void SetIcon()
	{
		string strName = CSItemBasicInfo.Instance.GetItemIconName_TID(m_ItemTID);	
		TSingleton<CSUtilManager>.Instance.SetUISprite(m_Icon.gameObject, strName);
	}

	void SetEffect()
	{
		// The start effect is drawn at double scale and the trail at normal scale.
		GameObject effectObj = TSingleton<CSEffectManager>.Instance.PlayUIEffect("FX_Buff_Start", m_EffetTrans);
		effectObj.transform.localScale = new Vector3(2,2,2);

		GameObject effectObj2 = TSingleton<CSEffectManager>.Instance.PlayUIEffect("FX_Buff_Trail", m_TrailTrans);
		effectObj2.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Every early return still calls OnCompleteMove, so the arrival effect and the icon refresh
	/// happen even when no flight can be played.
	/// </summary>
	void MoveToCMDIcon()
	{
		if(m_TacticsTrans == null)
		{
			this.OnCompleteMove();
			return;
		}

		GameObject battleIconObj = CSBattleUIUpdator.Instance.GetBattleIcon(m_CmdUID);
		if(battleIconObj == null)
		{
			this.OnCompleteMove();
			return;
		}

		GameObject battleTacicsIconObj = null;
		CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(m_CmdUID);
		if(battleObj != null)
		{
			// The last tactic index is used as the target slot: a count of 3 gives slot 2, and a
			// count of 0 gives -1, which skips the lookup.
			long tacticsCount = battleObj.GetTacticsCount() - 1;
			if(tacticsCount >= 0)
			{
				battleTacicsIconObj = CSBattleUIUpdator.Instance.GetBattleIconTacticsControl(m_CmdUID, tacticsCount);
			}
		}
		
		if(battleTacicsIconObj == null)
		{
			this.OnCompleteMove();
			return;
		}

		GameObject tacticsEffectObj = m_TacticsTrans.gameObject;
		GameObject trailEffectObj = m_TrailTrans.gameObject;

        // The trail and the tactic icon fly with the same duration and easing so they arrive
        // together, but only the icon's tween ends in OnCompleteMove.
        LeanTween.move(trailEffectObj,battleTacicsIconObj.transform,1.0f).setEase(LeanTweenType.easeInBack);

        LTDescr descr = LeanTween.move(tacticsEffectObj, battleTacicsIconObj.transform, 1.0f)
			.setEase(LeanTweenType.easeInBack)
			.setOnComplete(()=>
				{
					this.OnCompleteMove();
				});

		LanvoTra.PlayerData.CSTactObject tactObj = CSBattleObjectMgr.Instance.GetTactObject(m_OwnedUserAID, m_Index);
		if(tactObj != null)
		{
			TacticsEffectInfo tacticsEffInfo = new TacticsEffectInfo();
			tacticsEffInfo.AE_ID			= m_AE_ID;
			tacticsEffInfo.CMD_UID			= m_CmdUID;
			tacticsEffInfo.Tactics			= tactObj;
			// The tween id lets WaitForTweenComplete hold the result effect until this flight is
			// over.
			tacticsEffInfo.tweenUniqueID	= descr.uniqueId;
			tacticsEffInfo.Result			= m_Result;
			CSBattleObjectMgr.Instance.SetTacticsEffectInfo(tacticsEffInfo);
		}
	}

	void OnCompleteMove()
	{
		if(m_TacticsTrans != null)
		{
			m_TacticsTrans.gameObject.SetActive(false);
		}

		// The trail stays visible for 0.2s after arrival, after the icon has already been hidden.
		LeanTween.delayedCall(this.gameObject,0.2f,()=>
			{
				if(m_TrailTrans != null)
				{
					m_TrailTrans.gameObject.SetActive(false);
				}
			});

		GameObject battleIconObj = CSBattleUIUpdator.Instance.GetBattleIcon(m_CmdUID);
		if(battleIconObj != null)
		{
			GameObject effectObj = TSingleton<CSEffectManager>.Instance.PlayUIEffect("FX_Buff_Arrive", m_ResultEffetTrans);
			effectObj.transform.position = battleIconObj.transform.position;
			effectObj.transform.localScale = new Vector3(2,2,2);
		}

		// Refreshes the commander icon's tactics row first, then the overall tactics group.
		CSBattleUIUpdator.Instance.UpdateBattleIconTacticsGroup(m_CmdUID);
		CSBattleUIUpdator.Instance.UpdateTacticsGroup();
	}

	void OnCompleteResult()
	{
		// Removes the tactic matching this AE id from the commander, then drops the stored effect
		// info and destroys this clone by the name that InitData set.
		CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(m_CmdUID);
		if(battleObj != null)
		{
			LanvoTra.PlayerData.CSTactObject tactObj = battleObj.GetTacticsByAE(m_AE_ID);
			battleObj.DeleteTactics(tactObj);			
			CSBattleUIUpdator.Instance.UpdateBattleIconTacticsGroup(m_CmdUID);
		}

		CSBattleObjectMgr.Instance.DeleteTacticsEffectInfo(m_AE_ID, m_CmdUID);
		TSingleton<CS2DAssetManager>.Instance.DestroyClone("g5_12",base.name);
	}

	public void ActResultEffect()
	{
		string effectName = string.Empty;
		// A result of 0 plays the failure effect; 1 logs the tactic and plays the success effect;
		// any other value leaves the effect name empty.
		if(m_Result == 0)
		{
			effectName = "FX_Buff_Fail";
			
		}
		else if(m_Result == 1)
		{
			TSingleton<CSBattleLogManager>.Instance.AddTacticsLog(m_AE_ID,m_CmdUID);
			effectName = "FX_Buff_Success";
		}

		GameObject battleIconObj = CSBattleUIUpdator.Instance.GetBattleIcon(m_CmdUID);
		if(battleIconObj != null)
		{
			GameObject effectObj = TSingleton<CSEffectManager>.Instance.PlayUIEffect(effectName, m_ResultEffetTrans);
			effectObj.transform.position = battleIconObj.transform.position;
			// Result effects are drawn at triple scale, larger than the arrival effect.
			effectObj.transform.localScale = new Vector3(3,3,3);
		}
	}

	public void OnResultEffect(long ae_id, long cmdUID)
	{		
		TacticsEffectInfo info = CSBattleObjectMgr.Instance.GetTacticsEffectInfo(ae_id, cmdUID);
		// The wait is stopped before it is restarted, so only one wait per object runs at a time.
		StopCoroutine("WaitForTweenComplete");
		StartCoroutine("WaitForTweenComplete", info);
	}

	IEnumerator WaitForTweenComplete(TacticsEffectInfo info)
	{
		// With no info there is no tween to wait for, so the loop is skipped and the result plays
		// at once.
		bool isExist = false;
		long tweenID = 0;
		if(info != null)
		{
			isExist = true;
			tweenID = info.tweenUniqueID;
		}

		WaitForSeconds wait = new WaitForSeconds(0.1f);
		
		// LeanTween is polled every 0.1s until the stored tween is no longer running.
		while(isExist && LeanTween.isTweening((int)tweenID))
		{
			yield return wait;
		}

		ActResultEffect();
		yield return null;
	}
}
