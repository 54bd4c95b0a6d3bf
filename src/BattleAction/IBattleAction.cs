using LanvoTra;

namespace BattleAction
{
	/// <summary>
	/// The view steps of a skill that differ by its range; BattleViewForDesign picks one action per
	/// range type.
	/// </summary>
	public interface IBattleAction
	{
		void OnViewAttacked(SkillUSE_TMSG lmsg, out float time);
		void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time);
		void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time);
		void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time);
	}
}
