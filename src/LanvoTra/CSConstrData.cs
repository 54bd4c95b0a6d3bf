/*
 * String constants, each a lowercase event key that repeats its constant name after the
 * DEF_ADBRIX_ prefix, grouped into purchase keys that begin with buy_ and action keys that begin
 * with act_.
 */
namespace LanvoTra
{
	/// <summary>
	/// As const strings, their values are copied into each calling site at compile time, so a
	/// changed key needs its callers rebuilt.
	/// </summary>
	public static class CSConstrData
	{
		/// <summary>
		/// Each value is the text after DEF_ADBRIX_, lowercased; for example
		/// DEF_ADBRIX_BUY_SILVER500K gives buy_silver500k.
		/// </summary>
		public const string DEF_ADBRIX_BUY_ENERGY0 = "buy_energy0";
		public const string DEF_ADBRIX_BUY_ENERGY100 = "buy_energy100";
		public const string DEF_ADBRIX_BUY_SILVER500K = "buy_silver500k";
		public const string DEF_ADBRIX_BUY_SILVER1200K = "buy_silver1200k";
		public const string DEF_ADBRIX_BUY_MATERIAL_STR = "buy_material_str";
		public const string DEF_ADBRIX_BUY_MATERIAL_DEX = "buy_material_dex";
		public const string DEF_ADBRIX_BUY_MATERIAL_WIZ = "buy_material_wiz";
		public const string DEF_ADBRIX_BUY_MATERIAL_INT = "buy_material_int";
		public const string DEF_ADBRIX_BUY_MATERIAL_DEF = "buy_material_def";
		/// <summary>
		/// The two search keys differ only in their trailing 1 or 11.
		/// </summary>
		public const string DEF_ADBRIX_BUY_EQP_SEARCH1 = "buy_eqp_search1";
		public const string DEF_ADBRIX_BUY_EQP_SEARCH11 = "buy_eqp_search11";
		public const string DEF_ADBRIX_BUY_REINFORCE400 = "buy_reinforce400";
		public const string DEF_ADBRIX_BUY_CONVERT400 = "buy_convert400";
		public const string DEF_ADBRIX_BUY_PROMOTE200 = "buy_promote200";
		public const string DEF_ADBRIX_BUY_REMODEL200 = "buy_remodel200";
		public const string DEF_ADBRIX_BUY_SMELT200 = "buy_smelt200";
		public const string DEF_ADBRIX_BUY_JADESHOP_SILVER = "buy_jadeshop_silver";
		public const string DEF_ADBRIX_BUY_JADESHOP_DRUG = "buy_jadeshop_drug";
		public const string DEF_ADBRIX_BUY_JADESHOP_SEOSI = "buy_jadeshop_seosi";
		public const string DEF_ADBRIX_BUY_JADESHOP_RECRUIT = "buy_jadeshop_recruit";
		/// <summary>
		/// The buff keys come in pairs that differ only in their trailing _5 or _15.
		/// </summary>
		public const string DEF_ADBRIX_BUY_BUFF_EXP_5 = "buy_buff_exp_5";
		public const string DEF_ADBRIX_BUY_BUFF_EXP_15 = "buy_buff_exp_15";
		public const string DEF_ADBRIX_BUY_BUFF_SILVER_5 = "buy_buff_silver_5";
		public const string DEF_ADBRIX_BUY_BUFF_SILVER_15 = "buy_buff_silver_15";
		public const string DEF_ADBRIX_BUY_BUFF_CEXP_5 = "buy_buff_cexp_5";
		public const string DEF_ADBRIX_BUY_BUFF_CEXP_15 = "buy_buff_cexp_15";
		/// <summary>
		/// From here on the keys begin with act_; the corps keys come first, then the blacksmith
		/// keys.
		/// </summary>
		public const string DEF_ADBRIX_ACT_CORPS_CHALL10BUY = "act_corps_chall10buy";
		public const string DEF_ADBRIX_ACT_CORPS_DRUG2 = "act_corps_drug2";
		public const string DEF_ADBRIX_ACT_CORPS_DRUG3 = "act_corps_drug3";
		public const string DEF_ADBRIX_ACT_CORPS_2STARBUY = "act_corps_2starbuy";
		public const string DEF_ADBRIX_ACT_CORPS_3STARBUY = "act_corps_3starbuy";
		public const string DEF_ADBRIX_ACT_CORPS_COMPOSE100 = "act_corps_compose100";
		/// <summary>
		/// Four blacksmith keys: str and int, each alone and with a def suffix.
		/// </summary>
		public const string DEF_ADBRIX_ACT_BLACKSMITH_STR = "act_blacksmith_str";
		public const string DEF_ADBRIX_ACT_BLACKSMITH_INT = "act_blacksmith_int";
		public const string DEF_ADBRIX_ACT_BLACKSMITH_STRDEF = "act_blacksmith_strdef";
		public const string DEF_ADBRIX_ACT_BLACKSMITH_INTDEF = "act_blacksmith_intdef";
	}
}
