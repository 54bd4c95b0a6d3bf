/*
 * Shows guild war matchups and a countdown, driven by state entries queued in the guild manager.
 * InitUI starts a loop that polls every 0.2 s. When an entry is waiting, it reads the head entry
 * into gwarStateInfo and, by its state, does one of three things: slides in two matchups, slides
 * in one matchup with a countdown, or deletes the panel. It then runs the countdown label and
 * waits until that entry's deadline before polling again. The title, description, icon and name
 * controls are filled by handlers registered in InitUIManager, and each of them reads
 * gwarStateInfo.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using LanvoTra.PlayerData;

using LanvoTra;

public class CSG48_3 : UIManager2 {
	bool isPlaying = false;

	/// <summary>
	/// Current war state entry, replaced by each OnActState run; every text and icon handler
	/// returns an empty string while this is null.
	/// </summary>
	GuildManager.GWarStateInfo gwarStateInfo;

	/// <summary>
	/// Left slots slide from x = -600 to x = -200 and right slots mirror this from +600 to +200, so
	/// the two guilds of a matchup meet 400 units apart.
	/// </summary>
	Vector3 leftStartPos = new Vector3(-600f, 0f, 0f);
	Vector3 leftEndPos = new Vector3(-200f, 0f, 0f);

	Vector3 rightStartPos = new Vector3(600f, 0f, 0f);
	Vector3 rightEndPos = new Vector3(200f, 0f, 0f);

	/// <summary>
	/// VS marks grow from zero to full size as the guild slots slide in.
	/// </summary>
	Vector3 vsStartScale = new Vector3(0f, 0f, 0f);
	Vector3 vsEndScale = new Vector3(1f, 1f, 1f);

	/// <summary>
	/// Duration of every tween; it is also subtracted from the remaining time so that slide-out and
	/// label fade end near the deadline.
	/// </summary>
	float fadeTime = 0.5f;

	protected override void OnDestroy() {
        Release();
	}


	/// <summary>
	/// Overridden with an empty body, so the back button has no effect on this panel.
	/// </summary>
	public override void OnBackButton() {}

	protected override void InitUIManager() {
		base.InitUIManager();
		
		SpecialControlHandler.Add("g48_3_1_1_Title", Onxxx_g48_3_0_1_Title);
		SpecialControlHandler.Add("g48_3_1_2_Desc", Onxxx_g48_3_0_2_Desc);

		// The four Icon/Label pairs map to slots 0 to 3 of GWarInfoList: the first matchup uses
		// entries 0 and 1, the second uses 2 and 3.
		SpecialControlHandler.Add("g48_3_2_0_0_0_Icon", Onxxx_g48_3_2_0_0_0_Icon);
		SpecialControlHandler.Add("g48_3_2_0_0_1_Label", Onxxx_g48_3_2_0_0_1_Label);
		SpecialControlHandler.Add("g48_3_2_0_1_0_Icon", Onxxx_g48_3_2_0_1_0_Icon);
		SpecialControlHandler.Add("g48_3_2_0_1_1_Label", Onxxx_g48_3_2_0_1_1_Label);

		SpecialControlHandler.Add("g48_3_2_1_0_0_Icon", Onxxx_g48_3_2_1_0_0_Icon);
		SpecialControlHandler.Add("g48_3_2_1_0_1_Label", Onxxx_g48_3_2_1_0_1_Label);
		SpecialControlHandler.Add("g48_3_2_1_1_0_Icon", Onxxx_g48_3_2_1_1_0_Icon);
		SpecialControlHandler.Add("g48_3_2_1_1_1_Label", Onxxx_g48_3_2_1_1_1_Label);

		InitButtonHandler();
	}

	/// <summary>
	/// Buttons are bound by method name string, so these strings must stay equal to the OnClick
	/// method names.
	/// </summary>
	protected void InitButtonHandler() {
		EventButtonAdder("g48_2_2_1_0_SearchBtn", "OnClick_SearchBtn");
		EventButtonAdder("g48_2_2_1_1_CancelBtn", "OnClick_CancelBtn");

		EventButtonAdder("g48_2_1_0_4_AttackBtn", "OnClick_AttackBtn");
	}

	void OnClick_SearchBtn() {
	}

	void OnClick_CancelBtn() {
	}


	void OnClick_AttackBtn() {
	}

	#region Set Special Control String
	/// <summary>
	/// The league title comes from the first entry's leagueNum; it is empty if there is no state or
	/// the list is empty.
	/// </summary>
	string Onxxx_g48_3_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if(gwarStateInfo != null) {
			var gwarList = gwarStateInfo.GWarInfoList;
			if(gwarList.Count > 0) {
				var gwarInfo = gwarList[0];
				result = GuildManager.Instance.GetStrGWarLeagueByLeagueNum(gwarInfo.leagueNum);
			}
		} 

		return result;
	}

	/// <summary>
	/// The prefix depends on the state: registration or countdown gives "1", preliminaries give
	/// "2", and the 3rd/4th final gives "1,2" if the first entry's rank is 1, otherwise "3,4". Any
	/// other state, or an empty list in the final, yields an empty string.
	/// </summary>
	string Onxxx_g48_3_0_2_Desc(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		
		if(gwarStateInfo != null) {
			var gwarState = gwarStateInfo.GwarState;

			if(gwarState == GWAR_STATE.STATE_REGIST || gwarState == GWAR_STATE.STATE_COUNTDOWN) {
				return 1 + CSUtils.GetLocalString("CSG48_3__1");
			} else if(gwarState == GWAR_STATE.STATE_PRELIM) {
				return 2 + CSUtils.GetLocalString("CSG48_3__1");
			} else if(gwarState == GWAR_STATE.STATE_3_4_FINAL) {
				var gwarList = gwarStateInfo.GWarInfoList;
				if(gwarList.Count > 0) {
					var gwarInfo = gwarList[0];
					long rank = gwarInfo.rank;
					if(rank == 1) {
						return "1,2" + CSUtils.GetLocalString("CSG48_3__2");
					} else {
						return "3,4" + CSUtils.GetLocalString("CSG48_3__2");
					}
				}
			} 
		}

		
		return result;
	}

	string Onxxx_g48_3_2_0_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildIconGroup(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_0_1_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildIconGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_1_0_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildIconGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_1_1_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildIconGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_0_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildNameGroup(cgo, 0, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_0_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildNameGroup(cgo, 1, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildNameGroup(cgo, 2, KeyVar, keyValue, out resultType, xxxPar);
	}

	string Onxxx_g48_3_2_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		return Onxxx_GuildNameGroup(cgo, 3, KeyVar, keyValue, out resultType, xxxPar);
	}

	/// <summary>
	/// An index beyond the list leaves the slot empty. A positive FIN_ORIGIN_ID selects that
	/// illustration, while zero or below falls back to the fixed "UI_2100" image.
	/// </summary>
	string Onxxx_GuildIconGroup(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.ImageName;
		string result = string.Empty;

		if(gwarStateInfo != null) {
			var gwarList = gwarStateInfo.GWarInfoList;
			if(gwarList.Count > index) {
				var gwarInfo = gwarList[(int)index];
				if(gwarInfo.FIN_ORIGIN_ID > 0) {
					result = CSCMDBasicInfo.Instance.GetCMDIllustrationName_TID(gwarInfo.FIN_ORIGIN_ID);
				} else {
					result = "UI_2100";
				}
			}
		} 

		return result;
	}

	/// <summary>
	/// Looks up the guild by FIN_GLD_ID and shows its name; if the lookup returns null, the label
	/// is empty.
	/// </summary>
	string Onxxx_GuildNameGroup(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType = ScriptNameType.StringName;
		string result = string.Empty;

		if(gwarStateInfo != null) {
			var gwarList = gwarStateInfo.GWarInfoList;
			if(gwarList.Count > index) {
				var gwarInfo = gwarList[(int)index];
				var guild = GuildManager.Instance.Find_Guild(gwarInfo.FIN_GLD_ID);
				if(guild != null) {
					result = guild.Name;
				}
			} 
		}

		return result;
	}

	#endregion

	/// <summary>
	/// Children are refreshed first so that both matchups show the newly read state before they
	/// animate.
	/// </summary>
	void OnActVS() {
		var titleGroup = GetGameObject("g48_3_1_Title");
		var vsGroup = GetGameObject("g48_3_2_Matchup");
		
		RefreshChildren(titleGroup);
		RefreshChildren(vsGroup);

		var left1 = GetGameObject("g48_3_2_0_0_Left");
		var right1 = GetGameObject("g48_3_2_0_1_Right");
		var left2 = GetGameObject("g48_3_2_1_0_Left");
		var right2 = GetGameObject("g48_3_2_1_1_Right");
		var vs1 = GetGameObject("g48_3_2_0_2_VS");
		var vs2 = GetGameObject("g48_3_2_1_2_VS");

		// Snapping back to the start pose makes every run slide in from offscreen, even if a
		// previous run left the slots mid-tween.
		left1.transform.localPosition = leftStartPos;
		left2.transform.localPosition = leftStartPos;
		right1.transform.localPosition = rightStartPos;
		right2.transform.localPosition = rightStartPos;
		vs1.transform.localScale = vsStartScale;
		vs2.transform.localScale = vsStartScale;

		System.DateTime cur = CSTimeManager.Instance.GetCurSyncTime();
		TimeSpan diffTime = GuildManager.Instance.GWarDunRemainTime.Subtract(cur);
		float diffSec = (float)diffTime.TotalSeconds;
		// The slide-out starts two fade lengths before the deadline. Example: with 10 s remaining
		// and fadeTime 0.5, it starts at 9 s and finishes at 9.5 s.
		float diffTimeWithFade = diffSec - fadeTime * 2f;

		LeanTween.moveLocal(left1, leftEndPos, fadeTime);	
		LeanTween.moveLocal(left2, leftEndPos, fadeTime);	
		LeanTween.moveLocal(right1, rightEndPos, fadeTime);
		LeanTween.moveLocal(right2, rightEndPos, fadeTime);	
		LeanTween.scale(vs1, vsEndScale, fadeTime);	
		LeanTween.scale(vs2, vsEndScale, fadeTime);		

		// Bound to this panel's gameObject; after the delay the slide-in is reversed.
		LeanTween.delayedCall(gameObject, diffTimeWithFade, () => {
			LeanTween.moveLocal(left1, leftStartPos, fadeTime);	
			LeanTween.moveLocal(left2, leftStartPos, fadeTime);	
			LeanTween.moveLocal(right1, rightStartPos, fadeTime);
			LeanTween.moveLocal(right2, rightStartPos, fadeTime);	
			LeanTween.scale(vs1, vsStartScale, fadeTime);	
			LeanTween.scale(vs2, vsStartScale, fadeTime);	
		});
	}

	/// <summary>
	/// Only the first matchup animates here, and the matchup and count groups are moved lower so
	/// that both fit together.
	/// </summary>
	void OnActCountdown() {
		var vsGroup = GetGameObject("g48_3_2_Matchup");
		vsGroup.transform.localPosition = new Vector3(0f, -100f, 0f);
		RefreshChildren(vsGroup);

		var countRoot = GetGameObject("g48_3_3_Count");
		countRoot.transform.localPosition = new Vector3(0f, -120f, 0f);

		var left1 = GetGameObject("g48_3_2_0_0_Left");
		var right1 = GetGameObject("g48_3_2_0_1_Right");
		var vs1 = GetGameObject("g48_3_2_0_2_VS");

		left1.transform.localPosition = leftStartPos;
		right1.transform.localPosition = rightStartPos;
		vs1.transform.localScale = vsStartScale;


		// Same timing as OnActVS: the slide-out begins at the remaining time minus 2 × fadeTime.
		System.DateTime cur = CSTimeManager.Instance.GetCurSyncTime();
		TimeSpan diffTime = GuildManager.Instance.GWarDunRemainTime.Subtract(cur);
		float diffSec = (float)diffTime.TotalSeconds;
		float diffTimeWithFade = diffSec - fadeTime * 2f;


		LeanTween.moveLocal(left1, leftEndPos, fadeTime);	
		LeanTween.moveLocal(right1, rightEndPos, fadeTime);	
		LeanTween.scale(vs1, vsEndScale, fadeTime);	

		LeanTween.delayedCall(gameObject, diffTimeWithFade, () => {
			LeanTween.moveLocal(left1, leftStartPos, fadeTime);	
			LeanTween.moveLocal(right1, rightStartPos, fadeTime);	
			LeanTween.scale(vs1, vsStartScale, fadeTime);
		});
	}

	IEnumerator OnActTimeCount() {
		var timeLabelObj = GetGameObject("g48_3_3_0_Label");
		var label = timeLabelObj.GetComponent<UILabel>();
		label.text = string.Empty;
		label.alpha = 1f;
		// Cancels any fade still running from a previous countdown, which could otherwise keep
		// lowering the alpha that was just reset to 1.
		LeanTween.cancel(timeLabelObj);
		float remainSec = 0f; 

		while(remainSec >= 0f) {
			System.DateTime cur = CSTimeManager.Instance.GetCurSyncTime();
			TimeSpan diffTime = GuildManager.Instance.GWarDunRemainTime.Subtract(cur);
			// Runs once per frame. The value shown is truncated toward zero; for example, 3.7 s
			// remaining gives 3.2, which shows "3".
			remainSec = (float)diffTime.TotalSeconds - fadeTime;
			label.text = ((int)remainSec).ToString();

			// Exits once the shifted time reaches zero, which is fadeTime before the real
			// deadline.
			if(remainSec <= 0f) {
				break;
			}
			yield return null;
		}		

		// Fades the label from 1 to 0 over fadeTime so the fade ends at the deadline. The callback
		// checks label for null because the panel may be deleted during the fade.
		LeanTween.value(timeLabelObj, (float value) => {
			if(label != null) {
				label.alpha = value;
			}
		}, 1f, 0f, fadeTime); 
	}

	/// <summary>
	/// Stops the countdown, then removes this panel through the prefab manager, using the
	/// gameObject name as the key.
	/// </summary>
	void OnActRound() {
		StopCoroutine("OnActTimeCount");
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}


	/// <summary>
	/// Yielding on OnActState suspends polling until that entry's deadline has passed, so only one
	/// state entry is handled at a time.
	/// </summary>
	IEnumerator UpdateState() {
		var checkTime = new WaitForSeconds(0.2f);
		int gwarStateInfoCount = 0;
		while(true) {
			gwarStateInfoCount = LanvoTra.PlayerData.GuildManager.Instance.GetGwarStateInfoCount();
			if(gwarStateInfoCount > 0) {
				yield return StartCoroutine("OnActState");
			}

			yield return checkTime;
		}
	}

	/// <summary>
	/// Assumes UpdateState saw at least one queued entry before calling this. The wait time is
	/// truncated to whole seconds; for example, 12.8 s waits 12 s.
	/// </summary>
	IEnumerator OnActState() {
		gwarStateInfo = LanvoTra.PlayerData.GuildManager.Instance.GetGwarStateInfoInHead();

		System.DateTime cur = CSTimeManager.Instance.GetCurSyncTime();
		TimeSpan diffTime = gwarStateInfo.GWarDunRemainTime.Subtract(cur);
		long diffSec = (long)diffTime.TotalSeconds;


		switch(gwarStateInfo.GwarState) {
		case GWAR_STATE.STATE_REGIST:
		case GWAR_STATE.STATE_PRELIM:

			OnActVS();
			break;
		case GWAR_STATE.STATE_COUNTDOWN:
		case GWAR_STATE.STATE_3_4_FINAL:
			OnActCountdown();
			break;
		case GWAR_STATE.STATE_ROUND:
		case GWAR_STATE.STATE_QUARTER_FINAL:
			OnActRound();
			break;
		}

		// The countdown is started by string name so that this StopCoroutine call, and the one in
		// OnActRound, can stop it before a new countdown starts.
		StopCoroutine("OnActTimeCount");
		StartCoroutine("OnActTimeCount");

		yield return new WaitForSeconds(diffSec);
	}

	/// <summary>
	/// Must be called for the panel to act, because nothing else in this class starts the polling
	/// loop.
	/// </summary>
	public void InitUI() {
		StartCoroutine("UpdateState");
	}
}
