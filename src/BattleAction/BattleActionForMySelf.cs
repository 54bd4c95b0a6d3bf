/*
 * Handles a skill aimed at the caster. Both movement phases return 0 with no animation, and the
 * use phase picks its animation from ASK_DIRECTTYPE.
 */
using LanvoTra;

namespace BattleAction {
	public class BattleActionForMySelf : BattleActionBase, IBattleAction {
		/// <summary>
		/// Duration reported by the attacked and use phases.
		/// </summary>
		private readonly float temptime = 1.5f;

		public BattleActionForMySelf() {
		}

		public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time) {
			time = temptime;
		}

		public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time) {
			long directType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIRECTTYPE", lmsg.SkillID);
			time = temptime;
			// Failure plays avoid; on success, direct type 1 plays a retreat, 5 plays
			// SelfHit_Type2 and anything else plays SelfHit_Type1.
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0) {
				GetUtils().BSAvoid(lmsg, 0.5f);
			} else if (directType == 1) {
				GetUtils().BSRetreat(lmsg, time);
			} else if (directType == 5) {
				GetUtils().BSSelfHit_Type2(lmsg, time);
			} else {
				GetUtils().BSSelfHit_Type1(lmsg, time);
			}
		}

		public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time) {
			time = 0f;
		}

		public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time) {
			time = 0f;
		}

		public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time) {
			time = 0f;
		}
	}
}
