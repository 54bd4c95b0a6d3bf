/*
 * Picks melee animations for each battle phase of a skill from ASK_DIRECTTYPE in the Skill_Active
 * table and the shared CurSkillSuccessType, and reports each phase's duration through the out time
 * parameter.
 */
using LanvoTra;

namespace BattleAction {
	public class BattleActionForShortAll : BattleActionBase, IBattleAction {
		public BattleActionForShortAll() {
		}

		public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time) {
			long directType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIRECTTYPE", lmsg.SkillID);
			time = 1.5f;
			// Direct types 3 and 4 get their own attack animations only when the skill succeeded;
			// a failed skill, or any other type, falls through to Type1.
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType != 0 && directType == 3) {
				GetUtils().BSMeleeAtk_Type2(lmsg, time);
			} else if (CSBattleObjectMgr.Instance.CurSkillSuccessType != 0 && directType == 4) {
				GetUtils().BSMeleeAtk_Type3(lmsg, time);
			} else {
				GetUtils().BSMeleeAtk_Type1(lmsg.AttackerCMDID, time);
			}
		}

		public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time) {
			long directType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIRECTTYPE", lmsg.SkillID);
			time = 1.5f;
			// A failed skill plays the avoid animation over 0.5 but still reports 1.5 as the phase
			// time.
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0) {
				GetUtils().BSAvoid(lmsg, 0.5f);
			} else if (directType == 3 || directType == 4) {
				GetUtils().BSMeleeHit_Type2(lmsg, time);
			} else {
				GetUtils().BSMeleeHit_Type1(lmsg, time);
			}
		}

		public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time) {
			time = 0f;
		}

		public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time) {
			GetUtils().BSMeleeMove1st_Type1(lmsg.AttackerCMDID, out time);
		}

		public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time) {
			GetUtils().BSMeleeMove2nd_Type1(lmsg.AttackerCMDID, out time);
		}
	}
}
