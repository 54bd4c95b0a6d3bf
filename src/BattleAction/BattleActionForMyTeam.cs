/*
 * Plays support move and hit animations for a skill cast on the caster's team, and reports each
 * phase's duration.
 */
using UnityEngine;
using LanvoTra;

namespace BattleAction {
	public class BattleActionForMyTeam : BattleActionBase, IBattleAction {
		private readonly float temptime = 1.5f;

		public BattleActionForMyTeam() {
		}

		public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time) {
			time = temptime;
		}

		public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time) {
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0) {
				time = temptime;
				GetUtils().BSAvoid(lmsg, 0.5f);
			} else {
				// A successful support hit reports 0.9, shorter than the 1.5 used when the skill
				// fails.
				time = 0.9f;
				GetUtils().BSSuportHit_Type1(lmsg, time);
			}
		}

		public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time) {
			time = 0f;
		}

		public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time) {
			GetUtils().BSSuportMove1st_Type1(lmsg, out time);
			// Logs the time reported by the first support move, only when CSUtils.IsDebug is true.
			if (CSUtils.IsDebug() == true) {
				Debug.Log("OnViewStartMoveFirst myteam 자힐 " + time);
			}
		}

		public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time) {
			GetUtils().BSSuportMove2nd_Type1(lmsg.AttackerCMDID, out time);
		}
	}
}
