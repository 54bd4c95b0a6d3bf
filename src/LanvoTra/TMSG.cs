/*
 * Skill-use battle messages. TMSG holds an id that is written only through the MsgID setter and
 * read with GetID. SkillUSE_TMSG adds attacker, target, skill and result fields; the default
 * constructor zeroes them and sets enterType to Side.
 */
namespace LanvoTra
{
	public class TMSG
	{
		/// <summary>
		/// A TMSG whose id was never set reports SKILLUSE_USE, the enum's 0 member.
		/// </summary>
		public enum TMSG_ID : int {
			SKILLUSE_USE,
			SKILLUSE_USE_SECOND,
			SKILLUSE_ATTACKED,
			SKILLUSE_DEAD,
			SKILLUSE_OtherSpriteEnter,
			SKILLUSE_MoveFirst,
			SKILLUSE_MoveSecond,
			SKILLUSE_AttackAni_Complete,
			SKILLUSE_DeadDialog_Complete,
			SKILLUSE_RequestNextAttack,
			SKILLUSE_DirectUseSkill,
			RESERVED_FUNCTIONS,
			TMSGID_NONE,
		}

		private TMSG_ID _tmsgID;
		public TMSG_ID MsgID {
			set
			{
				_tmsgID = value;
			}
		}
		public TMSG_ID GetID()
		{
			return _tmsgID;
		}
	}

	
	public class SkillUSE_TMSG : TMSG
	{
		public SkillUSE_TMSG() {
			AttackerAID = 0L;
			AttackerCMDID = 0L;
			TargetAID = 0L;
			TargetCMDID = 0L;
			RealTargetCMDID = 0L;
			SkillID = 0;
			intIsSucceed = 0;
			IsLastAction = 0;
			IsSecondSkill = 0;
			Amount = 0;
			ReCounterDamage = 0;
			enterType = global::CSBattleObjectMgr.EnterBattleObjectType.Side;
			FireSkillOrder = 0;
		}
		
		/// <summary>
		/// Copies every SkillUSE_TMSG field, but not the id held in TMSG, so the copy reports
		/// SKILLUSE_USE until MsgID is set.
		/// </summary>
		public SkillUSE_TMSG(SkillUSE_TMSG parent_Msg) {
			AttackerAID = parent_Msg.AttackerAID;
			AttackerCMDID = parent_Msg.AttackerCMDID;
			TargetAID = parent_Msg.TargetAID;
			TargetCMDID = parent_Msg.TargetCMDID;
			RealTargetCMDID = parent_Msg.RealTargetCMDID;
			SkillID = parent_Msg.SkillID;
			intIsSucceed = parent_Msg.intIsSucceed;
			IsLastAction = parent_Msg.IsLastAction;
			IsSecondSkill = parent_Msg.IsSecondSkill;
			Amount = parent_Msg.Amount;
			ReCounterDamage = parent_Msg.ReCounterDamage;
			enterType = parent_Msg.enterType;
			FireSkillOrder = parent_Msg.FireSkillOrder;
		}

		public long AttackerAID;
		public long AttackerCMDID;
		public long TargetAID;
		public long TargetCMDID;
		public long RealTargetCMDID;
		public int SkillID;
		public int intIsSucceed;
		public int IsLastAction;
		public int IsSecondSkill;
		public int Amount;
		public int ReCounterDamage;
		public global::CSBattleObjectMgr.EnterBattleObjectType enterType;
		public int FireSkillOrder;
	}
}
