/*
 * Routes each battle phase of a skill to a handler chosen by the skill's ASK_RANGETYPE, through a
 * lazily created scene singleton. Each phase override lets the base set time first, then the
 * handler overwrites it; with no handler the base value stands. It also plays per-soldier death
 * effects on a negative Amount, places the camera for a new turn, and keeps spawned effects by
 * name.
 */
using UnityEngine;
using System;
using System.Collections;
using LanvoTra;

public class BattleViewForDesign : BattleView {
	private static BattleViewForDesign _instance = null;
	private bool _isMasterofOtherUser = false;

	//순서는 기획문서를 따른다.
	private Hashtable TroopActionClasses = new Hashtable();
	private Hashtable EffectHT = new Hashtable();

	public static BattleViewForDesign Instance {
		// Reuses a scene component if one exists, else creates one; Init runs only here, since
		// Hashtable.Add throws on a key already present.
		get {
			if (_instance == null) {
				_instance = (BattleViewForDesign)FindObjectOfType(typeof(BattleViewForDesign));
				if (_instance == null) {
					_instance = (new GameObject("BattleViewForDesign")).AddComponent<BattleViewForDesign>();
				}
				_instance.Init();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Keys are ASK_RANGETYPE values: 1 self, 10 and 11 team, 20 to 23 short range, 30 to 33 long
	/// range.
	/// </summary>
	private void Init() {
		TroopActionClasses.Add(1, new BattleAction.BattleActionForMySelf());
		TroopActionClasses.Add(10, new BattleAction.BattleActionForMyTeamMember());
		TroopActionClasses.Add(11, new BattleAction.BattleActionForMyTeam());
		TroopActionClasses.Add(20, new BattleAction.BattleActionForShort());
		TroopActionClasses.Add(21, new BattleAction.BattleActionForRow());
		TroopActionClasses.Add(22, new BattleAction.BattleActionForColumn());
		TroopActionClasses.Add(23, new BattleAction.BattleActionForShortAll());
		TroopActionClasses.Add(30, new BattleAction.BattleActionForLong());
		TroopActionClasses.Add(31, new BattleAction.BattleActionForLongRow());
		TroopActionClasses.Add(32, new BattleAction.BattleActionForLongColumn());
		TroopActionClasses.Add(33, new BattleAction.BattleActionForLongAll());
	}

	/// <summary>
	/// Returns null for a range type that has no entry, and callers then skip the range-type
	/// action.
	/// </summary>
	private BattleAction.IBattleAction GetBattleAction(long SkillID) {
		//스킬 번호에서 ASK_RANGETYPE을 추출한다.
		long lRangeType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_RANGETYPE", SkillID);
		// The cast is needed because the keys are boxed ints, and a boxed long never equals a
		// boxed int in a Hashtable lookup.
		int iRangeType = (int)lRangeType;

		if (TroopActionClasses.Contains(iRangeType) == true) {
			return (BattleAction.IBattleAction)TroopActionClasses[iRangeType];
		}

		if (CSUtils.IsDebug() == true) {
			Debug.Log("CriticalError 없는 컨택 타입임. 스킬 아이디: " + SkillID);
		}

		return null;
	}

	//외부에서 플레이어가 마스터인지 여부를 설정함.
	public bool IsMasterofOtherUser {
		get { return _isMasterofOtherUser; }
		set { _isMasterofOtherUser = value; }
	}

	public void OnBattleStart() {
	}

	public override void OnViewAttacked(SkillUSE_TMSG lmsg, out float time) {
		base.OnViewAttacked(lmsg, out time);
	

		//피가 0보다 적으면 연출을 우선으로.

		long AmountCheck = lmsg.Amount;

		if (AmountCheck < 0) {
			ShowDeadEffectOfMOS(lmsg.RealTargetCMDID);
			ShowDeadEffectOfMOS(lmsg.AttackerCMDID);
		}

		BattleAction.IBattleAction action = GetBattleAction(lmsg.SkillID);
		if (action != null) {
			action.OnViewAttacked(lmsg, out time);
		}
	}

	/// <summary>
	/// Plays the fraction (total - old) / total of the sprite's child soldiers dying, staggered
	/// over 1.2. Example: total 100 and old 60 give 0.4; with 10 child soldiers that is 4.0, so
	/// DeadTime is 0.3 and 4 children die at delays 0.3, 0.6, 0.9 and 1.2.
	/// </summary>
	private void ShowDeadEffectOfMOS(long cmdid) {
		long oldAmount = GetPlayerData(cmdid, 123);
		long totalAmount = GetPlayerData(cmdid, 40123);

		if (totalAmount - oldAmount > 0) {
			float ratio = (float)(totalAmount - oldAmount) / (float)totalAmount;
			GameObject obj = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(0, cmdid));
			if (obj == null) {
				return;
			}

			CSObjectSprite childsprite = (CSObjectSprite)obj.GetComponent(typeof(CSObjectSprite));
			if (childsprite != null) {
				float soldier = childsprite.ChildSoldiers * ratio; // 소대이지만 클라 연출만 병사단위로 뿌려준다.
				if (soldier <= 0) {
					return;
				}

				const long MAX_DEAD = 5; // 한번에 5개 이상 죽는 연출은 하지 않는다.
				// Truncates, so 4.7 gives 4; the cap of 5 limits only the count, while DeadTime
				// divides by the uncapped value.
				long DeadCount = (long)soldier;
				if (DeadCount > MAX_DEAD) {
					DeadCount = MAX_DEAD;
				}

				const float DEAD_SHOWTIME = 1.2f; // 주인공 죽는 연출 부분
				float DeadTime = DEAD_SHOWTIME / soldier;
				// When oldAmount is 0, the parent sprite also plays its own death effect with the
				// full 1.2.
				if (oldAmount == 0) { // 자신 부터 죽는 연출 뿌려줌.
					if (childsprite.gameObject.activeInHierarchy == true) {
						childsprite.ShowDeadEffect(DEAD_SHOWTIME);
					}
				}

				int childCount = obj.transform.childCount;
				long shownCount = 0;
				// Walks children from last to first; inactive ones are skipped without using up
				// the count, and each shown child's delay is its order times DeadTime.
				for (int i = childCount - 1; i >= 0; --i) {
					Transform child = obj.transform.GetChild(i);
					if (child.gameObject.activeSelf == true) {
						if (DeadCount <= 0) {
							break;
						}
						--DeadCount;
						++shownCount;

						CSObjectSprite childObjSprite = (CSObjectSprite)child.GetComponent(typeof(CSObjectSprite));
						if (childObjSprite != null) {
							if (childObjSprite.gameObject.activeInHierarchy == true) {
								childObjSprite.ShowDeadEffect(shownCount * DeadTime);
							}
						}
					}
				}
			}
		}
	}

	public override void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time) {
		base.OnViewUseSkillDirect(lmsg, out time);
		BattleAction.IBattleAction action = GetBattleAction(lmsg.SkillID);
		if (action != null) {
			action.OnViewUseSkillDirect(lmsg, out time);
		}
	}

	/// <summary>
	/// Reuse is replayed as a direct use, so the handlers' own OnViewReUseSkill methods are not
	/// called here and time ends as OnViewUseSkillDirect sets it.
	/// </summary>
	public override void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time) {
		base.OnViewReUseSkill(lmsg, out time);
		OnViewUseSkillDirect(lmsg, out time);
	}

	public override void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time) {
		base.OnViewStartMoveFirst(lmsg, out time);
		BattleAction.IBattleAction action = GetBattleAction(lmsg.SkillID);
		if (action != null) {
			action.OnViewStartMoveFirst(lmsg, out time);
		}
	}

	public override void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time) {
		base.OnViewStartMoveSecond(lmsg, out time);
		BattleAction.IBattleAction action = GetBattleAction(lmsg.SkillID);
		if (action != null) {
			action.OnViewStartMoveSecond(lmsg, out time);
		}
	}

	public override void ProcessBattleCameraOnNewTurn(bool IsLeft, long cmd_id) {
		base.ProcessBattleCameraOnNewTurn(IsLeft, cmd_id);

		Vector3 CameraCurPos;
		float fCameraCurMaxXPos = 0;
		if (IsLeft) {
			// The left side uses design position (70, -18) with a negative max X, the right side
			// 760 plus XTransformIndent with a positive one, both scaled to the screen resolution.
			CameraCurPos = MainScreenController.Instance.ResoultionPos(new Vector3(70, -18, -10));
			fCameraCurMaxXPos = -MainScreenController.Instance.ResoultionPosX(BattleView.CameraXMaxPos);
		} else {
			CameraCurPos = MainScreenController.Instance.ResoultionPos(new Vector3(760 + XTransformIndent, -18, -10));
			fCameraCurMaxXPos = MainScreenController.Instance.ResoultionPosX(BattleView.CameraXMaxPos);
		}
		TSingleton<CSCameraManager>.Instance.Move_ProcessBattleCameraOnNewTurn(CameraCurPos, fCameraCurMaxXPos);
		CSUtils.Instance.SetNewTurn(cmd_id);
	}

	public void AddEffect(String eftName, GameObject effectGo) {
		// Removing first destroys any old object under the name and keeps Hashtable.Add from
		// throwing on the duplicate key.
		DeleteEffect(eftName);
		EffectHT.Add(eftName, effectGo);
	}

	/// <summary>
	/// Leaves EffectHT untouched; after the delay it asks the global handler to delete the effect
	/// by the GameObject's name.
	/// </summary>
	public void DeleteEffect(String EffectPath, float time) {
		GameObject go = FindEffect(EffectPath);
		if (go != null) {
			LeanTween.delayedCall(time, ()=>{
				Hashtable ht = CSPlayer.Hash("EffectName", go.name);
 				GlobalFnHandler.Instance.Call("DeleteEffectInBattle", ht);
			});
		}
	}

	public bool DeleteEffect(String eftName) {
		if (EffectHT.Contains(eftName) == true) {
			GameObject obj = EffectHT[eftName] as GameObject;
			Destroy(obj);
			EffectHT.Remove(eftName);
			return true;
		} 

		return false;
	}

	/// <summary>
	/// Tries the name as given, then with an Effect/ prefix, so Fire matches a key Fire or
	/// Effect/Fire.
	/// </summary>
	public GameObject FindEffect(String eftName) {
		if (EffectHT.Contains(eftName) == true) {
			return EffectHT[eftName] as GameObject;
		}
		string FullEffetPath = "Effect/" + eftName;
		if (EffectHT.Contains(FullEffetPath) == true) {
			return EffectHT[FullEffetPath] as GameObject;
		}

		return null;
	}
}
