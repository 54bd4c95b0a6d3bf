/*
 * Handles a support skill on one team member. Unlike most handlers, its reuse and second-move
 * phases report 1.5 instead of 0 without playing anything.
 */
using LanvoTra;

namespace BattleAction {
	public class BattleActionForMyTeamMember : BattleActionBase, IBattleAction {
		private readonly float temptime = 1.5f;

		public BattleActionForMyTeamMember() {
		}

		public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time) {
			time = temptime;
		}

		public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time) {
			// Set before branching, so both the avoid and support-hit paths report 1.5.
			time = temptime;
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0) {
				GetUtils().BSAvoid(lmsg, 0.5f);
			} else {
				GetUtils().BSSuportHit_Type1(lmsg, time);
			}
		}

		public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time) {
			time = temptime;
		}

		public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time) {
			GetUtils().BSSuportMove1st_Type1(lmsg, out time);
		}

		public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time) {
			time = temptime;
		}
	}
}
