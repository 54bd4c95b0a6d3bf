/*
 * Handles a ranged skill's phases: the attacked phase plays nothing and takes no time, while the
 * use and move phases play ranged animations whose durations come from the utility calls.
 */
using LanvoTra;

namespace BattleAction {
	public class BattleActionForLong : BattleActionBase, IBattleAction {
		public BattleActionForLong() {
		}

		public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time) {
			time = 0f;
		}

		public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time) {
			// On failure the time is fixed at 1.5, with a 0.5 avoid animation.
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0) {
				time = 1.5f;
				GetUtils().BSAvoid(lmsg, 0.5f);
			} else {
				GetUtils().BSRangeHit_Type1(lmsg, out time);
			}
		}

		public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time) {
			time = 0f;
		}

		public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time) {
			GetUtils().BSRangeMove1st_Type1(lmsg, out time);
		}

		public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time) {
			GetUtils().BSRangeMove2nd_Type1(lmsg, out time);
		}
	}
}
