/*
 * Guild member record built on InventoryBase. It keeps a free-text introduction and reads the
 * member's duty and guild-war fields from the base data by numeric key, mapping them to enums.
 * Update only forwards to the base class, and IsSenior compares duties by their enum order.
 */
using LanvoTra;

namespace LanvoTra.PlayerData
{
    public class GuildMember : InventoryBase
	{
		private string _memberIntro;
		public GuildMember()
		{
		}

		public override void Update(long var, long Val, out bool IsNew)
		{
			base.Update(var, Val, out IsNew);
		}
		public string MemberIntro
		{
			get
			{
				return _memberIntro;
			}
			set
			{
				_memberIntro = value;
			}
		}
		/// <summary>
		/// True only when duty's underlying value is below both OtherDuty and NOVICE, so a smaller
		/// value ranks higher.
		/// </summary>
		public bool IsSenior(GuildDuty duty, GuildDuty OtherDuty)
		{
			if(duty < (OtherDuty) && duty < GuildDuty.NOVICE)
			{
				return true;
			}
			return false;

		}
		public bool IsPending()
		{
			GuildDuty a = (GuildDuty)this.GetVarValue(18103L);
			if(a ==GuildDuty.PENDING)
				return true;
			return false;

		}
		/// <summary>
		/// Stored values 0, 1 and 2 map to NONE, RUNNING and COMPLETE; any other value yields DENY.
		/// </summary>
		public GWAR_APPLY_STATE GetGWarState()
		{
			GWAR_APPLY_STATE state = GWAR_APPLY_STATE.DENY;
			long value;
			base.GetData(18110L, out value);
			switch (value)
			{
			case 0L:
				state = GWAR_APPLY_STATE.NONE;
				break;
			case 1L:
				state = GWAR_APPLY_STATE.RUNNING;
				break;
			case 2L:
				state = GWAR_APPLY_STATE.COMPLETE;
				break;
			}
			return state;
		}
		
		/// <summary>
		/// Values outside 0 to 2 fall back to NORMAL, the same result as 0.
		/// </summary>
		public GWAR_ROLE GetGuildMemberRole()
		{
			GWAR_ROLE role = GWAR_ROLE.NORMAL;
			long value;
			base.GetData(18111L, out value);
			switch (value)
			{
			case 0L:
				role = GWAR_ROLE.NORMAL;
				break;
			case 1L:
				role = GWAR_ROLE.BASE;
				break;
			case 2L:
				role = GWAR_ROLE.ROBBER;
				break;
			}
			return role;
		}
	}

}
