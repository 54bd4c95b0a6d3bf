// Stand-in for the game server: a campaign battle played as a plain script computed from the squad the
// client sent and the stage's TroopsPosition row, not the game's battle rules. The player's commanders in
// the squad in use fight the troop's commanders (TPOS_CORD_1-9) in turns, player's side first; each turn a
// commander hits the first standing enemy for twice its CMD_STR + CMD_INT with its first skill (HP: the
// commander's var 123 or 1000, the enemies share TPOS_POWER). The battle ends when a side is down, after the
// turns the squad screen shows (MaxTurns), or on giving up; a win clears the troop with a star per commander
// left standing (at most 3).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using DralaTec;
using LanvoTra;

static class Battle
{
	sealed class Unit { public long Id, Tid, Pos, Hp, MaxHp, Attack, Skill; public bool Left; }
	sealed class Fight { public long Nation, Troop, Order; public int Turn; public bool Choosing, Over; public List<Unit> Units = new List<Unit>(); public Action<bool, long> Finish; }

	static readonly ConditionalWeakTable<Session, Fight> s_Fights = new ConditionalWeakTable<Session, Fight>();
	// The client files the troop's commanders in the AI nation (GlobalVar.CONST_OTHERNATIONID) of the player.
	const long AINation = 2, FirstEnemyId = 900001;
	// The turn limit the squad screen (g10_5) shows: the client's CSBattleObjectMgr.GetBattleTurn_Max of world var
	// 12002 (1-4 the event battles' 36, 30, 36 and 24 turns).
	static long MaxTurns(Session s)
	{
		long world = Items.Var(s.Server.Data["world"], 12002);
		return world >= 1 && world <= 4 ? new long[] { 36, 30, 36, 24 }[world - 1] : world;
	}
	// How long the client takes to leave a battle scene for TEMP before the next battle is sent.
	static readonly TimeSpan Leaving = TimeSpan.FromSeconds(1);
	// User vars: player exp, recent troop, auto battle. Commander vars: nation, level, force (HP).
	const int PlayerExp = 10024, RecentTroop = 10038, Auto = 10124, CmdNation = 104, Level = 105, Force = 123;
	// Common.Survivor_Flag.DEAD.
	const long Dead = 2;

	static long Cmd(string column, long tid) => Shop.Int("Commander", column, tid);
	// The requests a battle's scene sends: this class's (auto and a skill choice are also sent from other screens).
	static readonly HashSet<long> s_InBattle = typeof(Battle).GetMethods(BindingFlags.Static | BindingFlags.NonPublic).SelectMany(m => m.GetCustomAttributes<OnAttribute>()).Select(a => a.Key).ToHashSet();

	// v64 stage nation, v64 troop, v64 continuous option, v64 dungeon: the battle's data, then GC_MAKE_START_BATTLE_UI;
	// refused with an error message for a troop not of the stage, too few orders or an empty squad.
	[On(PacketCommandID.PCCOMMAND_CS_USE_SCENARIO_COMMAND)]
	static void Start(Session s, Request r)
	{
		long nation = r.In.ReadVarint64(), troop = r.In.ReadVarint64();
		if (Dungeons.Start(s, nation, troop, r))
			return;
		long orders = Shop.Int("TroopsPosition", "TPOS_NEED_ORDER", troop);
		JsonObject squad = Squads.Current(s);
		string refusal = Shop.Int("TroopsPosition", "TPOS_NAT", troop) != nation ? "troop " + troop + " is not of stage " + nation
			: Shop.Var(s, Squads.Orders) < orders ? "not enough orders (" + orders + " needed)"
			: squad == null || !Squads.Members(squad).Any(m => Shop.Record(s, "commanders", m.Cmd) != null) ? "no commander in the squad" : null;
		if (refusal != null)
		{
			Items.Refuse(s, "Battle refused: " + refusal);
			return;
		}
		Shop.SetVars(s, (Squads.Orders, Shop.Var(s, Squads.Orders) - orders), (RecentTroop, troop));
		Begin(s, nation, troop, squad, BattleDetailType.BATTLE_DETAIL_TYPE_MAIN_STORY, Enemies(troop), null);
	}

	// The troop's commanders (TPOS_CORD_1-9) as (position, TID, HP); they share TPOS_POWER as HP.
	internal static IEnumerable<(long Pos, long Tid, long Hp)> Enemies(long troop) =>
		Enumerable.Range(1, 9).Select(p => ((long)p, Shop.Int("TroopsPosition", "TPOS_CORD_" + p, troop), Math.Max(1, Shop.Int("TroopsPosition", "TPOS_POWER", troop)))).Where(e => e.Item2 > 0);

	// A fight of the squad's commanders against the enemies shown as the battle type: its data, then
	// GC_MAKE_START_BATTLE_UI. finish(won, damage dealt) sends another family's result in the campaign's place;
	// foe is the AID of the player fought (battle var 14005, whom the HUD names), 0 for a troop.
	internal static void Begin(Session s, long nation, long troop, JsonObject squad, BattleDetailType type, IEnumerable<(long Pos, long Tid, long Hp)> enemies, Action<bool, long> finish, long foe = 0)
	{
		Fight f = new Fight { Nation = nation, Troop = troop, Finish = finish };
		foreach ((long id, long pos) in Squads.Members(squad).Where(m => m.Pos <= 9))
		{
			JsonObject c = Shop.Record(s, "commanders", id);
			if (c == null)
				continue;
			long tid = Items.Var(c, 103), hp = Items.Var(c, Force) > 0 ? Items.Var(c, Force) : 1000;
			f.Units.Add(new Unit { Id = id, Tid = tid, Pos = pos, Hp = hp, MaxHp = hp, Left = true });
		}
		foreach ((long pos, long tid, long hp) in enemies)
			f.Units.Add(new Unit { Id = FirstEnemyId + pos - 1, Tid = tid, Pos = pos, Hp = hp, MaxHp = hp });
		foreach (Unit u in f.Units)
		{
			u.Attack = 2 * (Cmd("CMD_STR", u.Tid) + Cmd("CMD_INT", u.Tid));
			u.Skill = Cmd("CMD_GET_SKILL_1", u.Tid);
		}
		// A battle asked for on the last one's result screen (a raid's or duel's repeat: the last one is over and the client
		// asked for nothing since but a battle's own requests) finds the client still in that battle's scene, whose reset
		// would drop the new battle's data: the client is first moved out (GC_FORCE_LEAVE_BATTLE, to TEMP, as the campaign's
		// repeat goes), and the battle follows once it is there. The campaign's result screens leave the scene themselves.
		bool again = finish != null && s_Fights.TryGetValue(s, out Fight last) && last.Over && s_InBattle.Contains(s.Previous.Key);
		s_Fights.AddOrUpdate(s, f);
		if (!again)
			Open(s, f, troop, type, foe);
		else
		{
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_FORCE_LEAVE_BATTLE_VAR0);
			s.Later(Leaving, () => Open(s, f, troop, type, foe));
		}
	}

	// The battle's data, then GC_MAKE_START_BATTLE_UI.
	static void Open(Session s, Fight f, long troop, BattleDetailType type, long foe)
	{
		foreach (Unit u in f.Units)
		{
			long home = u.Left ? (long)s.Player["nation"]["id"] : AINation;
			// The active skill slots (vars 127-131): the commander's own, or the two its TID learns.
			JsonObject c = u.Left ? Shop.Record(s, "commanders", u.Id) : null;
			IEnumerable<(long, long)> skills = Enumerable.Range(0, 5).Select(i => (127L + i, Items.Var(c, 127 + i) > 0 ? Items.Var(c, 127 + i) : i < 2 ? Cmd("CMD_GET_SKILL_" + (i + 1), u.Tid) : 0));
			s.SendCategory((NationVariable.NATION_EID, home), (CommanderVariable.COMMANDER_EID, u.Id),
				new (long, long)[] { (CommanderVariable.COMMANDER_EID, u.Id), (103, u.Tid), (CmdNation, home), (Level, u.Left ? Items.Var(c, Level) : Cmd("CMD_LV", u.Tid)), (Force, u.Hp) }.Concat(skills));
		}
		s.SendCategory((BattleFieldVariable.EID, troop), (BattleFieldVariable.EID, troop), new (long, long)[]
		{
			(BattleFieldVariable.EID, 0), (14003, troop), (14004, s.Aid), (14005, foe), (14006, 0), (14007, (long)type), (14011, MaxTurns(s))
		});
		// The turns in all, which the HUD's turn count reads with the turns left (14011); the client's var number
		// lies outside the block of the others, so it goes in a packet of its own.
		s.SendCategory((BattleFieldVariable.EID, troop), (BattleFieldVariable.EID, troop), new (long, long)[] { ((long)BATTLEDATA.WAYPOINT_NOW_MAX, MaxTurns(s)) });
		foreach (Unit u in f.Units)
			SendObject(s, u, ((long)ENUMLIST.COMMANDER_POSITION, u.Pos), ((long)ENUMLIST.COMMANDER_BACT, 1), ((long)ENUMLIST.COMMANDER_DEADF, 0));
		SendActionList(s, f);
		Tactics.SendBattle(s);
		s.SendCommand(PacketCommandID.PCCOMMAND_GC_MAKE_START_BATTLE_UI);
	}

	static void SendObject(Session s, Unit u, params (long, long)[] vars) =>
		s.SendCategory((BattleObjectVariable.EID, u.Id), (BattleObjectVariable.EID, u.Id), new (long, long)[] { (14203, u.Id) }.Concat(vars));

	static IEnumerable<Unit> Standing(Fight f) => f.Units.Where(u => u.Hp > 0);

	// The turn order from the current turn: the sides alternate, player's first, each in position order.
	static List<Unit> Order(Fight f)
	{
		List<Unit> l = Standing(f).Where(u => u.Left).OrderBy(u => u.Pos).ToList(), r = Standing(f).Where(u => !u.Left).OrderBy(u => u.Pos).ToList();
		List<Unit> all = new List<Unit>();
		for (int i = 0; i < Math.Max(l.Count, r.Count) * 2; i++)
		{
			List<Unit> side = (i + f.Turn) % 2 == 0 ? l : r;
			if (side.Count > 0)
				all.Add(side[(i / 2 + f.Turn / 2) % side.Count]);
		}
		return all;
	}

	// GC_UPDATE_SERVERACTION_VAR: (v32 index, v64 commander) of the coming turns, the acting one first.
	static void SendActionList(Session s, Fight f) =>
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_UPDATE_SERVERACTION_VAR, o =>
		{
			List<Unit> order = Order(f);
			for (int i = 0; i < order.Count; i++)
			{
				o.WriteVariant32(i);
				o.WriteVariant64(order[i].Id);
			}
		});

	// The turns left (battle var 14011), then the turn's commander on top (PCOMMAND_GC_DRAW_IMAGE_OF_TOPOBJECT
	// {v64 commander, v64 time, v64 image}).
	static void Top(Session s, Fight f)
	{
		s.SendCategory((BattleFieldVariable.EID, f.Troop), (BattleFieldVariable.EID, f.Troop), new (long, long)[] { (14011, MaxTurns(s) - f.Turn) });
		SendActionList(s, f);
		s.SendSerial(PacketCommandID.PCOMMAND_GC_DRAW_IMAGE_OF_TOPOBJECT_BIN_VAR3, o => { o.WriteVariant64(Order(f)[0].Id); o.WriteVariant64(0); o.WriteVariant64(0); });
	}

	// The turn's action: the player's commander waits for a skill (PCOMMAND_GC_BATTLE_CMDSKILL {v64 commander,
	// v64 skill}) unless the battle is on auto; the others act at once.
	static void Act(Session s, Fight f)
	{
		Unit u = Order(f)[0];
		if (u.Left && Shop.Var(s, Auto) != 1)
		{
			f.Choosing = true;
			s.SendSerial(PacketCommandID.PCOMMAND_GC_BATTLE_CMDSKILL_VAR2, o => { o.WriteVariant64(u.Id); o.WriteVariant64(u.Skill); });
		}
		else
			Hit(s, f, u, u.Skill, 0);
	}

	// The hit: type-4 command 218 (v64 attacker AID, attacker, target AID, target; v32 skill, result, last action,
	// second skill, amount (negative: damage), counter damage, order), GC_SKILL_DAMAGE {v64 target, skill, before,
	// after} and the target's force as commander and battle object data.
	static void Hit(Session s, Fight f, Unit u, long skill, long targetId)
	{
		f.Choosing = false;
		Unit t = Standing(f).Where(x => x.Left != u.Left).OrderBy(x => x.Id == targetId ? 0 : 1).ThenBy(x => x.Pos).First();
		long before = t.Hp, damage = Math.Min(t.Hp, Math.Max(1, u.Attack));
		t.Hp -= damage;
		f.Order++;
		MemoryStream ms = new MemoryStream();
		byte[] buf = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer o = new COutputBuffer(buf);
		foreach (long v in new[] { s.Aid, u.Id, s.Aid, t.Id })
			o.WriteVariant64(v);
		foreach (long v in new[] { skill > 0 ? skill : u.Skill, 1, 1, 0, -damage, 0, f.Order })
			o.WriteVariant32((int)v);
		s.SendCategory((NationVariable.NATION_EID, t.Left ? (long)s.Player["nation"]["id"] : AINation), (CommanderVariable.COMMANDER_EID, t.Id),
			new (long, long)[] { (CommanderVariable.COMMANDER_EID, t.Id), (Force, t.Hp) });
		SendObject(s, t, ((long)ENUMLIST.COMMANDER_DEADF, t.Hp > 0 ? 0 : Dead));
		s.SendCommandString(218, buf.Take(o.Length()).ToArray());
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SKILL_DAMAGE_VAR4, w => { w.WriteVariant64(t.Id); w.WriteVariant64(skill); w.WriteVariant64(before); w.WriteVariant64(t.Hp); });
		Console.WriteLine(s + " battle turn " + f.Turn + ": " + u.Id + " hits " + t.Id + " for " + damage + ", " + t.Hp + " left");
	}

	// v64 order (0: the scene is up, then BATTLE_ACTION_END: the intro is over): the first turn, then its action.
	[On(PacketCommandID.BATTLE_BATTLE_START_ACT_ENDED)]
	static void StartActEnded(Session s, Request r)
	{
		if (!s_Fights.TryGetValue(s, out Fight f) || f.Over)
			return;
		if (r.In.ReadVarint64() == 0)
			Top(s, f);
		else
			Act(s, f);
	}

	// v64 skill, v64 target: the player's choice for the waiting commander (skill 0: its own).
	[On(PacketCommandID.PCCOMMAND_CG_MESSAGE_USESKILL)]
	static void UseSkill(Session s, Request r)
	{
		long skill = r.In.ReadVarint64(), target = r.In.ReadVarint64();
		if (s_Fights.TryGetValue(s, out Fight f) && !f.Over && f.Choosing)
			Hit(s, f, Order(f)[0], skill, target);
	}

	// v64 order, v64 second skill: the hit is shown; the next turn, or the end.
	[On(PacketCommandID.PCCOMMAND_CS_BATTLE_ANIM_COMPLETE)]
	static void AnimComplete(Session s, Request r)
	{
		if (!s_Fights.TryGetValue(s, out Fight f) || f.Over || r.In.ReadVarint64() != f.Order)
			return;
		f.Turn++;
		if (!Standing(f).Any(u => !u.Left) || !Standing(f).Any(u => u.Left) || f.Turn >= MaxTurns(s))
			End(s, f, !Standing(f).Any(u => !u.Left), false);
		else
		{
			Tactics.Turn(s, f.Turn + 1);
			Top(s, f);
			Act(s, f);
		}
	}

	// v64 flag: auto battle on (1) or off, kept in user var 10124 -> GC_AUTOBATTLE {v64 state}.
	[On(PacketCommandID.PCCOMMAND_CG_SET_INACTIVE_FLAG)]
	[On(PacketCommandID.PCCOMMAND_CS_BATTLE_ENTRUST)]
	static void Entrust(Session s, Request r)
	{
		long on = r.In.ReadVarint64() == 1 ? 1 : 0;
		Shop.SetVars(s, (Auto, on));
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_AUTOBATTLE_VAR1, o => o.WriteVariant64(on));
	}

	[On(PacketCommandID.REQ_BATTLE_GIVEUP)]
	static void GiveUp(Session s, Request r)
	{
		if (s_Fights.TryGetValue(s, out Fight f) && !f.Over)
			End(s, f, false, true);
	}

	// v64 emotion (an Emotion row) -> GC_ACK_EMOTION {v64 emotion, v64 AID}.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_EMOTION_PAR1)]
	static void Emotion(Session s, Request r)
	{
		long emotion = r.In.ReadVarint64();
		if (Shop.Table("Emotion").ContainsKey(emotion.ToString()))
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_EMOTION_PAR2, o => { o.WriteVariant64(emotion); o.WriteVariant64(s.Aid); });
		else
			s.SendError("No emotion " + emotion);
	}

	// v64 supporter position -> GC_ACK_CHANGE_SUPPORTOR {v64 position}.
	[On(PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_SUPPORTOR)]
	static void ChangeSupporter(Session s, Request r)
	{
		long pos = r.In.ReadVarint64();
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_CHANGE_SUPPORTOR_VAR1, o => o.WriteVariant64(pos));
	}

	// GC_PVE_BATTLE_RESULT {v64 detail type, win, end condition, exp, exp, stars or clear time, drop count,
	// (v64 type, tid, amount, item uid)...}.
	internal static void SendResult(Session s, BattleDetailType type, bool won, BattleEndConditionType end, long exp, long third, List<(long Type, long Tid, long Amount)> drops) =>
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_PVE_BATTLE_RESULT, o =>
		{
			foreach (long v in new[] { (long)type, (long)(won ? BattleWinType.WIN_ON : BattleWinType.WIN_OFF), (long)end, exp, exp, third, drops.Count })
				o.WriteVariant64(v);
			foreach ((long kind, long tid, long amount) in drops)
				foreach (long v in new[] { kind, tid, amount, ((long?)Shop.Item(s, tid)?["id"]) ?? 0 })
					o.WriteVariant64(v);
		});

	// A troop's drops: the TroopsPosition items dropped at least half the time (TPOS_DROPITEM_PRO_n of 10000), given.
	internal static List<(long Type, long Tid, long Amount)> Rewards(Session s, long troop)
	{
		List<(long, long, long)> drops = new List<(long, long, long)>();
		for (int i = 1; i <= 3; i++)
		{
			long tid = Shop.Int("TroopsPosition", "TPOS_DROPITEM_" + i, troop), count = Shop.Int("TroopsPosition", "TPOS_DROPITEM_COUNT_" + i, troop);
			if (tid > 0 && Shop.Int("TroopsPosition", "TPOS_DROPITEM_PRO_" + i, troop) >= 5000)
			{
				Shop.Give(s, 2, tid, count);
				drops.Add((2, tid, Math.Max(1, count)));
			}
		}
		return drops;
	}

	// GC_PVE_BATTLE_RESULT {v64 battle type, win type, end type, player exp, commander exp, stars, drop count,
	// (v64 type, tid, amount, uid)...}, then GC_BATTLE_END {v64 winner: 1 the player}. A win clears the troop and
	// gives the player and each of the squad's commanders the troop's TPOS_DROP_EXP.
	static void End(Session s, Fight f, bool won, bool gaveUp)
	{
		f.Over = true;
		if (f.Finish != null)
		{
			f.Finish(won, f.Units.Where(u => !u.Left).Sum(u => u.MaxHp - u.Hp));
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_BATTLE_END_VAR1, o => o.WriteVariant64(won ? 1 : 0));
			return;
		}
		long stars = won ? Math.Min(3, Standing(f).Count(u => u.Left)) : 0, exp = won ? Shop.Int("TroopsPosition", "TPOS_DROP_EXP", f.Troop) : 0;
		List<(long Type, long Tid, long Amount)> drops = won ? Rewards(s, f.Troop) : new List<(long, long, long)>();
		if (won)
		{
			JsonObject t = Campaign.Troop(s, f.Troop);
			Items.Set(t, Campaign.Clears, 1);
			Items.Set(t, Campaign.Stars, Math.Max(stars, Items.Var(t, Campaign.Stars)));
			Campaign.SendTroop(s, f.Nation, t);
			Shop.SetVars(s, (PlayerExp, Shop.Var(s, PlayerExp) + exp));
			foreach (Unit u in f.Units.Where(u => u.Left))
				Commanders.GainExp(s, Shop.Record(s, "commanders", u.Id), exp);
		}
		BattleEndConditionType end = won ? BattleEndConditionType.BATTLE_END_CONDITION_TYPE_WIN : gaveUp ? BattleEndConditionType.BATTLE_END_CONDITION_TYPE_WITHDRAW
			: Standing(f).Any(u => u.Left) ? BattleEndConditionType.BATTLE_END_CONDITION_TYPE_TIMEOVER : BattleEndConditionType.BATTLE_END_CONDITION_TYPE_LOSE;
		SendResult(s, BattleDetailType.BATTLE_DETAIL_TYPE_MAIN_STORY, won, end, exp, stars, drops);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_BATTLE_END_VAR1, o => o.WriteVariant64(won ? 1 : 0));
		Console.WriteLine(s + " battle of troop " + f.Troop + (won ? " won, " + stars + " stars" : " lost"));
	}
}
