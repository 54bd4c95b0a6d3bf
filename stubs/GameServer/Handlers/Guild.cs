// Stand-in for the game server: guilds and the guild hall (list, search, found, join, leave, disband, posts,
// notice, flag, donation, attendance, level, skills, board, rename, entering the hall), kept in the player
// data file's "guilds" ({"id", "name", "notice", "intro", "vars", "members": [{"aid", "name", "user", "vars"}],
// "buildings", "board"}); a player's guild is the one listing the player among its members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using LanvoTra;

static class Guild
{
	// Guild vars: id, level, master, points, flag (3), members, active points, join state (1 open), founded.
	internal const int Id = 18002, Level = 18003, Master = 18005, Points = 18006, Flag1 = 18010, Flag2 = 18011, Flag3 = 18012,
		Count = 18015, Active = 18025, Open = 18026, Founded = 18027;
	// Member vars: aid, duty (1 master, 2 officer, 6 member, 8 applicant), total and recent contribution, last attendance.
	internal const int Aid = 18102, Duty = 18103, Total = 18105, Attend = 18106, Recent = 18108;
	internal const long MasterDuty = 1, MemberDuty = 6, Applicant = 8;
	// User vars of the player's guild and of being online; the guild point item a donation pays; guild list page size.
	internal const int UserGuild = 10018, Online = 10083;
	const long GuildCoin = 71026, PageSize = 10;

	internal static JsonArray All(Session s) => Mail.List(s, "guilds");
	internal static JsonNode Find(Session s, long id) => All(s).FirstOrDefault(g => (long)g["id"] == id);
	internal static JsonArray Members(JsonNode g) => (JsonArray)(g["members"] ??= new JsonArray());
	internal static JsonNode Member(JsonNode g, long aid) => g == null ? null : Members(g).FirstOrDefault(m => (long)m["aid"] == aid);
	internal static JsonNode Of(Session s, long aid) => All(s).FirstOrDefault(g => Member(g, aid) != null);
	internal static long V(JsonNode r, int var) => Items.Var(r, var);
	static long Gid(JsonNode g) => (long)g["id"];
	static IEnumerable<JsonNode> Joined(JsonNode g) => Members(g).Where(m => V(m, Duty) != Applicant);
	static long MaxMembers(JsonNode g) => Math.Min(30, 14 + V(g, Level));

	// The guild's vars, with its id, master and member count as they stand.
	static IEnumerable<(long, long)> GuildVars(JsonNode g) => Session.Vars(g).Where(v => v.Var != Id && v.Var != Master && v.Var != Count)
		.Concat(new (long, long)[] { (Id, Gid(g)), (Master, Joined(g).Where(m => V(m, Duty) == MasterDuty).Select(m => (long)m["aid"]).FirstOrDefault()), (Count, Joined(g).Count()) });
	static long GuildVar(JsonNode g, int var) => GuildVars(g).Where(v => v.Item1 == var).Select(v => v.Item2).FirstOrDefault();

	internal static void SendVars(Session s, JsonNode g) => s.SendCategory((Id, Gid(g)), (Id, Gid(g)), GuildVars(g));

	// GuildManager.OnReceive_GuildInfo: the list row of a guild, with its name.
	internal static void SendInfo(Session s, JsonNode g) => s.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_GUILDINFO_BIN_VAR2, o =>
	{
		o.WriteVariant64(Gid(g));
		foreach (int v in new[] { Flag1, Flag2, Flag3, Level, Active, Count, Open, Founded, 18024, Master })
			o.WriteVariant64(GuildVar(g, v));
		o.WriteUnicodeString((string)g["name"] ?? "");
	});

	// A member: the player's name and user vars (with the guild), then the member record.
	internal static void SendMember(Session s, JsonNode g, JsonNode m)
	{
		long aid = (long)m["aid"];
		Mail.SendName(s, aid, (string)m["name"]);
		JsonNode p = (JsonNode)s.Server.Player(aid) ?? Mail.List(s, "people").FirstOrDefault(x => (long)x["aid"] == aid);
		IEnumerable<(long, long)> user = (p == null ? new (long, long)[0] : Session.Vars(p)).Concat(Session.Vars(new JsonObject { ["vars"] = m["user"]?.DeepClone() }));
		s.SendCategory((UserVariable.USER_EID, aid), (UserVariable.USER_EID, aid), new (long, long)[] { (Online, aid == s.Aid ? 1 : 0) }.Concat(user.Where(v => v.Item1 != UserGuild)).Append((UserGuild, Gid(g))), aid == s.Aid ? 0 : aid);
		s.SendCategory((Id, Gid(g)), (Aid, aid), new[] { ((long)Aid, aid), (GuildWar.State, 0), (GuildWar.Role, 0) }.Concat(Session.Vars(m)));
	}

	// The whole guild: row, vars, notice and introduction, members, buildings.
	internal static void SendAll(Session s, JsonNode g)
	{
		SendInfo(s, g);
		SendVars(s, g);
		SendText(s, g, "notice", PacketCommandID.PCCOMMAND_GC_SENDING_GUILDNOTICE_BIN_VAR5);
		SendText(s, g, "intro", PacketCommandID.PCCOMMAND_GC_SENDING_GUILDINTRODUCING_BIN_VAR5);
		foreach (JsonNode m in Members(g))
			SendMember(s, g, m);
		foreach (JsonNode b in (JsonArray)g["buildings"] ?? new JsonArray())
			s.SendCategory((Id, Gid(g)), (18202, (long)b["id"]), new[] { (18202L, (long)b["id"]) }.Concat(Session.Vars(b)));
	}

	static void SendText(Session s, JsonNode g, string key, PacketCommandID id) =>
		s.SendSerial(id, o => { o.WriteVariant64(Gid(g)); o.WriteUnicodeString((string)g[key] ?? ""); });

	// One var of a guild changed (GC_SENDING_GUILDINFO {v64 guild, v64 var, v64 value}).
	static void SetGuildVar(Session s, JsonNode g, int var, long value)
	{
		Items.Set(g, var, value);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDING_GUILDINFO_BIN_VAR5, o => { o.WriteVariant64(Gid(g)); o.WriteVariant64(var); o.WriteVariant64(value); });
	}

	static void SetUserGuild(Session s, long gid) => s.SendCategory((UserVariable.USER_EID, s.Aid), (UserVariable.USER_EID, s.Aid), new (long, long)[] { (UserGuild, gid) });

	// The player's guild and duty, or a refusal.
	static bool Mine(Session s, out JsonNode g, out JsonNode me, long maxDuty = MemberDuty)
	{
		g = Of(s, s.Aid);
		me = Member(g, s.Aid);
		if (me != null && V(me, Duty) <= maxDuty)
			return true;
		Items.Refuse(s, me == null || V(me, Duty) == Applicant ? "You are not in a guild" : "Your post in the guild does not allow this");
		return false;
	}

	// v64 AID: the player's guild (lobby entry), or guild 0.
	[On(PacketCommandID.kR_RequestMyGuildInfo)]
	static void MyGuild(Session s, Request r)
	{
		JsonNode g = Of(s, s.Aid);
		if (g != null)
			SendAll(s, g);
		else
			SetUserGuild(s, 0);
		GuildWar.SendState(s);
		Castle.SendCastles(s);
	}

	// No body: rows of guilds open to join (not the player's), their ids, then the list screen.
	[On(PacketCommandID.kR_RequestGuildList_Recommand)]
	static void Recommended(Session s, Request r)
	{
		JsonNode[] list = All(s).Where(g => Member(g, s.Aid) == null && V(g, Open) == 1 && Joined(g).Count() < MaxMembers(g)).Take((int)PageSize).ToArray();
		SendRows(s, list, PacketCommandID.PCCOMMAND_GC_RECOMMENDEDGUILDLIST_BIN);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_RECOMMENDEDGUILDLIST_BIN);
	}

	// The rows, each after its master's name (the lists show it).
	static void SendRows(Session s, JsonNode[] list, PacketCommandID ids)
	{
		foreach (JsonNode g in list)
		{
			foreach (JsonNode m in Joined(g).Where(m => V(m, Duty) == MasterDuty))
				Mail.SendName(s, (long)m["aid"], (string)m["name"]);
			SendInfo(s, g);
		}
		if (list.Length > 0)
			s.SendSerial(ids, o => { foreach (JsonNode g in list) o.WriteVariant64(Gid(g)); });
	}

	// v64 page (from 1): that page of all guilds by level, then {v64 page, v64 pages}.
	[On(PacketCommandID.kR_RequestGuildList)]
	static void List(Session s, Request r)
	{
		JsonNode[] all = All(s).OrderByDescending(g => V(g, Level)).ThenBy(Gid).ToArray();
		long pages = Math.Max(1, (all.Length + PageSize - 1) / PageSize), page = Math.Clamp(r.In.ReadVarint64(), 1, pages);
		SendRows(s, all.Skip((int)((page - 1) * PageSize)).Take((int)PageSize).ToArray(), PacketCommandID.PCCOMMAND_GC_GUILDLIST_BIN);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_GUILDLIST_BIN_VAR2, o => { o.WriteVariant64(page); o.WriteVariant64(pages); });
	}

	// unicode name: the guild of that name (GC_FINDED_GUILD {v64 guild}, 0 when none).
	[On(PacketCommandID.kR_RequestFind_Guild)]
	static void Search(Session s, Request r)
	{
		string name = r.In.ReadUnicodeString().Trim();
		JsonNode g = All(s).FirstOrDefault(x => string.Equals((string)x["name"], name, StringComparison.OrdinalIgnoreCase));
		if (g != null)
			SendInfo(s, g);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_FINDED_GUILD_BIN_VAR1, o => o.WriteVariant64(g == null ? 0 : Gid(g)));
	}

	// v64 guild: its members, then the screen of the guild (GC_SENDCOMPLETE_GUILDPLAYERLIST {v64 guild}).
	[On(PacketCommandID.kR_GuildDetail)]
	static void Detail(Session s, Request r)
	{
		JsonNode g = Find(s, r.In.ReadVarint64());
		if (g == null)
		{
			Items.Refuse(s, "No such guild");
			return;
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_GUILDPLAYERLIST_BIN_VAR8_ET, o => { o.WriteVariant64(Gid(g)); o.WriteUnicodeString((string)g["name"] ?? ""); });
		SendAll(s, g);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_GUILDPLAYERLIST_BIN_VAR1, o => o.WriteVariant64(Gid(g)));
	}

	// v64 flag background, v64 flag shape, v64 flag 3, unicode name, unicode introduction: a new guild with the
	// player as master and its skills at level 1 (GC_COMPLETE_MAKEGUILD {v64 guild}); refused in a guild, for an empty or taken name.
	[On(PacketCommandID.kR_MakeGuild)]
	static void Found(Session s, Request r)
	{
		long f1 = r.In.ReadVarint64(), f2 = r.In.ReadVarint64(), f3 = r.In.ReadVarint64();
		string name = r.In.ReadUnicodeString().Trim(), intro = r.In.ReadUnicodeString();
		JsonNode old = Of(s, s.Aid);
		string why = old != null && V(Member(old, s.Aid), Duty) != Applicant ? "You are already in a guild"
			: name.Length == 0 ? "The guild needs a name"
			: All(s).Any(g => string.Equals((string)g["name"], name, StringComparison.OrdinalIgnoreCase)) ? "That guild name is taken" : null;
		if (why != null)
		{
			Items.Refuse(s, why);
			return;
		}
		if (old != null)
			Members(old).Remove(Member(old, s.Aid));
		long gid = All(s).Select(Gid).DefaultIfEmpty(0).Max() + 1;
		JsonObject g = new JsonObject
		{
			["id"] = gid, ["name"] = name, ["intro"] = intro, ["notice"] = "",
			["vars"] = new JsonObject { [Level.ToString()] = 1L, [Points.ToString()] = 0L, [Flag1.ToString()] = f1, [Flag2.ToString()] = f2, [Flag3.ToString()] = f3, [Open.ToString()] = 1L, [Founded.ToString()] = Shop.Time(DateTime.Now) },
			["members"] = new JsonArray(new JsonObject { ["aid"] = s.Aid, ["vars"] = new JsonObject { [Duty.ToString()] = MasterDuty } }),
			// The first level of every GuildSkill, which the skill screen lists and raises.
			["buildings"] = new JsonArray(Shop.Keys("GuildSkill").Where(k => Shop.Int("GuildSkill", "GLDSKL_CURLV", k) == 1).Select(k => (JsonNode)new JsonObject { ["id"] = k, ["vars"] = new JsonObject() }).ToArray())
		};
		All(s).Add(g);
		SendAll(s, g);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_COMPLETE_MAKEGUILD_BIN_VAR2, o => o.WriteVariant64(gid));
	}

	// No body (after founding): the hall is the guild itself here, nothing to make.
	[On(PacketCommandID.kR_GuildAgit_Create)]
	static void HallMade(Session s, Request r) { }

	// v64 guild: joins an open guild, else applies (duty 8) (GC_SUCCESS_REQUEST_APPLYING {v64 guild, v64 AID});
	// refused in a guild or for a full one.
	[On(PacketCommandID.kR_ApplyForGuild)]
	static void Apply(Session s, Request r)
	{
		JsonNode g = Find(s, r.In.ReadVarint64());
		string why = g == null ? "No such guild" : Of(s, s.Aid) != null ? "You are already in a guild or applying to one"
			: Joined(g).Count() >= MaxMembers(g) ? "The guild is full" : null;
		if (why != null)
		{
			Items.Refuse(s, why);
			return;
		}
		JsonObject m = new JsonObject { ["aid"] = s.Aid, ["vars"] = new JsonObject { [Duty.ToString()] = V(g, Open) == 1 ? MemberDuty : Applicant } };
		Members(g).Add(m);
		SendAll(s, g);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SUCCESS_REQUEST_APPLYING_TOGUILD_PAR2, o => { o.WriteVariant64(Gid(g)); o.WriteVariant64(s.Aid); });
	}

	// No body: leaves the guild or withdraws the application (GC_WITHDRAW_GUILD {v64 guild, v64 AID}); the master
	// must hand over the post or disband.
	[On(PacketCommandID.kR_Withdraw)]
	static void Leave(Session s, Request r)
	{
		JsonNode g = Of(s, s.Aid), me = Member(g, s.Aid);
		if (me == null || (V(me, Duty) == MasterDuty && Joined(g).Count() > 1))
		{
			Items.Refuse(s, me == null ? "You are not in a guild" : "The master hands over the guild before leaving");
			return;
		}
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_WITHDRAW_GUILD_BIN_VAR2, o => { o.WriteVariant64(Gid(g)); o.WriteVariant64(s.Aid); });
		Members(g).Remove(me);
		if (!Members(g).Any())
			All(s).Remove(g);
		SetUserGuild(s, 0);
	}

	// v64 guild: the master disbands it (GC_NOTIFYLOG_DELETE_GUILD {v64 guild, v64 AID}).
	[On(PacketCommandID.kR_RequestGuildDismantlement)]
	static void Disband(Session s, Request r)
	{
		long gid = r.In.ReadVarint64();
		if (!Mine(s, out JsonNode g, out _, MasterDuty))
			return;
		if (Gid(g) != gid)
		{
			Items.Refuse(s, "Not your guild");
			return;
		}
		All(s).Remove(g);
		SetUserGuild(s, 0);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_NOTIFYLOG_DELETE_GUILD_BIN_PAR1, o => { o.WriteVariant64(gid); o.WriteVariant64(s.Aid); });
	}

	// v64 AID: an officer or the master turns an applicant away, or the master bans a member (both
	// GC_BANNED_USER {v64 guild, v64 AID}).
	[On(PacketCommandID.kR_Rejection)]
	[On(PacketCommandID.kR_RequestGuildBanning)]
	static void Ban(Session s, Request r)
	{
		long aid = r.In.ReadVarint64();
		if (!Mine(s, out JsonNode g, out JsonNode me, 2))
			return;
		JsonNode m = Member(g, aid);
		if (m == null || V(m, Duty) <= V(me, Duty))
		{
			Items.Refuse(s, "That member cannot be removed");
			return;
		}
		Members(g).Remove(m);
		SendVars(s, g);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_BANNED_USER_BIN_VAR2, o => { o.WriteVariant64(Gid(g)); o.WriteVariant64(aid); });
	}

	// v64 AID, v64 duty: an officer or the master appoints a junior member to a junior post, within the
	// GuildMGrade row's GLDMG_MAX (GC_SENDING_MEMDUTY {v64 guild, v64 AID, v64 duty}).
	[On(PacketCommandID.kR_RequestMemDutyChange)]
	static void Appoint(Session s, Request r)
	{
		long aid = r.In.ReadVarint64(), duty = r.In.ReadVarint64();
		if (!Mine(s, out JsonNode g, out JsonNode me, 2))
			return;
		JsonNode m = Member(g, aid);
		long max = Shop.Int("GuildMGrade", "GLDMG_MAX", duty);
		if (m == null || V(m, Duty) <= V(me, Duty) || duty <= V(me, Duty) || duty > Applicant || (max > 0 && Members(g).Count(x => V(x, Duty) == duty) >= max))
		{
			Items.Refuse(s, "That post cannot be given");
			return;
		}
		SetDuty(s, g, m, duty);
	}

	static void SetDuty(Session s, JsonNode g, JsonNode m, long duty)
	{
		Items.Set(m, Duty, duty);
		s.SendCategory((Id, Gid(g)), (Aid, (long)m["aid"]), new (long, long)[] { (Duty, duty) });
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_SENDING_MEMDUTY_BIN_VAR3, o => { o.WriteVariant64(Gid(g)); o.WriteVariant64((long)m["aid"]); o.WriteVariant64(duty); });
	}

	// v64 AID: the master hands the guild to a member and takes that member's post.
	[On(PacketCommandID.kR_RequestGuildLeaderDelegation)]
	static void HandOver(Session s, Request r)
	{
		long aid = r.In.ReadVarint64();
		if (!Mine(s, out JsonNode g, out JsonNode me, MasterDuty))
			return;
		JsonNode m = Member(g, aid);
		if (m == null || m == me || V(m, Duty) == Applicant)
		{
			Items.Refuse(s, "The guild can only go to a member");
			return;
		}
		long duty = V(m, Duty);
		SetDuty(s, g, m, MasterDuty);
		SetDuty(s, g, me, duty);
		SendVars(s, g);
	}

	// v64 guild, unicode text: an officer or the master writes the notice / the introduction; the text as it
	// stands comes back either way (the screen sends it whenever its edit toggle turns off).
	[On(PacketCommandID.kR_RequestGuildNotice)]
	[On(PacketCommandID.kR_RequestGuildIntroduction)]
	static void Text(Session s, Request r)
	{
		JsonNode g = Find(s, r.In.ReadVarint64());
		string text = r.In.ReadUnicodeString();
		if (g == null)
			return;
		bool notice = r.Id == (long)PacketCommandID.kR_RequestGuildNotice;
		if (V(Member(g, s.Aid), Duty) is long duty && duty > 0 && duty <= 2)
			g[notice ? "notice" : "intro"] = text;
		SendText(s, g, notice ? "notice" : "intro", notice ? PacketCommandID.PCCOMMAND_GC_SENDING_GUILDNOTICE_BIN_VAR5 : PacketCommandID.PCCOMMAND_GC_SENDING_GUILDINTRODUCING_BIN_VAR5);
	}

	// v64 guild, v64 state (1 open): an officer or the master opens or closes joining.
	[On(PacketCommandID.kR_GuildJoinCondition)]
	static void JoinState(Session s, Request r)
	{
		r.In.ReadVarint64();
		long state = r.In.ReadVarint64();
		if (Mine(s, out JsonNode g, out _, 2))
			SetGuildVar(s, g, Open, state == 1 ? 1 : 0);
	}

	// v64 background, v64 shape: the master changes the flag to GuildFlag rows of those types open at the
	// guild's level (GC_COMPLTE_CHANGE_GUILDSFLAG).
	[On(PacketCommandID.kR_ChangeMarkForGuild)]
	static void Flag(Session s, Request r)
	{
		long bg = r.In.ReadVarint64(), shape = r.In.ReadVarint64();
		if (!Mine(s, out JsonNode g, out _, MasterDuty))
			return;
		if (new[] { bg, shape }.Any(f => Shop.Str("GuildFlag", "GFG_TYPE", f) == null || Shop.Int("GuildFlag", "GFG_GLEVLE", f) > V(g, Level)))
		{
			Items.Refuse(s, "That flag is not open to the guild");
			return;
		}
		Items.Set(g, Flag1, bg);
		Items.Set(g, Flag2, shape);
		SendVars(s, g);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_COMPLTE_CHANGE_GUILDSFLAG_VAR0);
	}

	// v64 silver: paid into the guild at 10 silver a point, to the guild's points, the member's contributions
	// and the player's guild point item (GC_ACK_GUILD_CONTRIBUTION).
	[On(PacketCommandID.kR_GuildDonate)]
	static void Donate(Session s, Request r)
	{
		long silver = r.In.ReadVarint64(), points = silver / 10;
		if (!Mine(s, out JsonNode g, out JsonNode me))
			return;
		if (points <= 0 || !Shop.Pay(s, 20, silver))
		{
			Items.Refuse(s, points <= 0 ? "Donate at least 10 silver" : "Not enough silver");
			return;
		}
		Items.Set(g, Points, V(g, Points) + points);
		Items.Set(me, Total, V(me, Total) + points);
		Items.Set(me, Recent, V(me, Recent) + points);
		Items.Give(s, GuildCoin, points);
		SendVars(s, g);
		SendMember(s, g, me);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_GUILD_CONTRIBUTION_BIN_VAR0);
	}

	// No body: once a day, the member's attendance time (GC_ACK_ATTENDANCE).
	[On(PacketCommandID.kR_GuildAttendance)]
	static void Attendance(Session s, Request r)
	{
		if (!Mine(s, out JsonNode g, out JsonNode me))
			return;
		if (DateTime.Now - new DateTime(V(me, Attend)).AddYears(1600) < TimeSpan.FromDays(1))
		{
			Items.Refuse(s, "Attendance is taken once a day");
			return;
		}
		Items.Set(me, Attend, Shop.Time(DateTime.Now));
		SendMember(s, g, me);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_ATTENDANCE_BIN_VAR0);
	}

	// No body: the master raises the guild a level for the GuildExp row of its level in points
	// (GC_UPGRADED_GUILDLV {v64 level}).
	[On(PacketCommandID.KR_GUILDROOM_LEVELUP)]
	static void LevelUp(Session s, Request r)
	{
		if (!Mine(s, out JsonNode g, out _, MasterDuty))
			return;
		long level = V(g, Level), cost = Shop.Int("GuildExp", "GLDEXP_EXP", level);
		if (cost <= 0 || V(g, Points) < cost)
		{
			Items.Refuse(s, cost <= 0 ? "The guild is at its highest level" : "Not enough guild points");
			return;
		}
		Items.Set(g, Points, V(g, Points) - cost);
		Items.Set(g, Level, level + 1);
		SendVars(s, g);
		s.SendSerial(PacketCommandID.PCCOMMAND_GC_UPGRADED_GUILDLV_BIN_VAR1, o => o.WriteVariant64(level + 1));
	}

	// v64 skill, v64 next row: the master learns a GuildSkill row (a building of that id): the next row of a
	// skill the guild has, or a first level, for the row's GLDSKL_COST_VALUE in points once the guild's level
	// reaches GLDSKL_LV_VALUE; the row it replaces goes (GC_DELETED_GUILDSKILL {v64 row}).
	[On(PacketCommandID.KR_GUILDBUILDING_LEVELUP)]
	static void SkillUp(Session s, Request r)
	{
		long skill = r.In.ReadVarint64(), next = r.In.ReadVarint64();
		if (!Mine(s, out JsonNode g, out _, MasterDuty))
			return;
		JsonArray built = (JsonArray)(g["buildings"] ??= new JsonArray());
		JsonNode old = built.FirstOrDefault(b => (long)b["id"] == skill);
		long learn = old != null ? next : skill, cost = Shop.Int("GuildSkill", "GLDSKL_COST_VALUE", learn);
		if (Shop.Str("GuildSkill", "GLDSKL_NAME", learn) == null || (old == null && Shop.Int("GuildSkill", "GLDSKL_CURLV", learn) > 1)
			|| built.Any(b => (long)b["id"] == learn) || V(g, Level) < Shop.Int("GuildSkill", "GLDSKL_LV_VALUE", learn) || V(g, Points) < cost)
		{
			Items.Refuse(s, "The guild cannot learn that skill now");
			return;
		}
		if (old != null)
		{
			built.Remove(old);
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_DELETED_GUILDSKILL_BIN_VAR1, o => o.WriteVariant64(skill));
		}
		built.Add(new JsonObject { ["id"] = learn, ["vars"] = new JsonObject() });
		Items.Set(g, Points, V(g, Points) - cost);
		SendVars(s, g);
		s.SendCategory((Id, Gid(g)), (18202, learn), new[] { (18202L, learn) });
	}

	// No body: the board's posts ({v64 author, v64 number, v64 time, unicode text} each), then the board screen.
	[On(PacketCommandID.PCCOMMAND_CG_GET_GUILDBOARD_BIN)]
	static void Board(Session s, Request r)
	{
		if (!Mine(s, out JsonNode g, out _, Applicant - 1))
			return;
		JsonArray board = (JsonArray)(g["board"] ??= new JsonArray());
		if (board.Count > 0)
			s.SendSerial(PacketCommandID.PCCOMMANDID_GC_GUILDBOARD_BIN_VAR1_L, o =>
			{
				foreach (JsonNode p in board)
				{
					o.WriteVariant64((long)p["aid"]);
					o.WriteVariant64((long)p["no"]);
					o.WriteVariant64((long)p["time"]);
					o.WriteUnicodeString((string)p["text"]);
				}
			});
		s.SendSerial(PacketCommandID.PCCOMMANDID_GC_ACK_GET_GUILDBOARD_BIN_VAR0);
	}

	// unicode text: a new post (sent as the board's post list) then GC_ACK_WRITE_GUILDBOARD; refused when empty.
	[On(PacketCommandID.PCCOMMAND_CG_WRITE_GUILDBOARD_BIN)]
	static void Write(Session s, Request r)
	{
		string text = r.In.ReadUnicodeString();
		if (!Mine(s, out JsonNode g, out _))
			return;
		if (text.Trim().Length == 0)
		{
			Items.Refuse(s, "The post is empty");
			return;
		}
		JsonArray board = (JsonArray)(g["board"] ??= new JsonArray());
		JsonObject p = new JsonObject { ["no"] = board.Select(x => (long)x["no"]).DefaultIfEmpty(0).Max() + 1, ["aid"] = s.Aid, ["time"] = Shop.Time(DateTime.Now), ["text"] = text };
		board.Add(p);
		s.SendSerial(PacketCommandID.PCCOMMANDID_GC_GUILDBOARD_BIN_VAR1_L, o => { o.WriteVariant64(s.Aid); o.WriteVariant64((long)p["no"]); o.WriteVariant64((long)p["time"]); o.WriteUnicodeString(text); });
		s.SendSerial(PacketCommandID.PCCOMMANDID_GC_ACK_WRITE_GUILDBOARD_BIN_VAR0);
	}

	// v64 number: the author, an officer or the master deletes a post (GC_ACK_DELETE_GUILDBOARD {v64 number}).
	[On(PacketCommandID.PCCOMMAND_CG_DELETE_GUILDBOARD_BIN)]
	static void Delete(Session s, Request r)
	{
		long no = r.In.ReadVarint64();
		if (!Mine(s, out JsonNode g, out JsonNode me))
			return;
		JsonArray board = (JsonArray)(g["board"] ??= new JsonArray());
		JsonNode p = board.FirstOrDefault(x => (long)x["no"] == no);
		if (p == null || ((long)p["aid"] != s.Aid && V(me, Duty) > 2))
		{
			Items.Refuse(s, "That post cannot be deleted");
			return;
		}
		board.Remove(p);
		s.SendSerial(PacketCommandID.PCCOMMANDID_GC_ACK_DELETE_GUILDBOARD_BIN_VAR1, o => o.WriteVariant64(no));
	}

	// v64 guild, v64 type: into a guild's hall (the guild's data, then the command that changes scene);
	// refused for another guild's hall when the player is not in a guild.
	[On(PacketCommandID.kR_GuildAgit_Enter)]
	static void Enter(Session s, Request r)
	{
		JsonNode g = Find(s, r.In.ReadVarint64());
		if (g == null)
		{
			Items.Refuse(s, "No such guild");
			return;
		}
		SendAll(s, g);
		// The day's turn (global var 12006), which the attendance button compares with the member's last medal turn.
		s.SendCategory((PacketCommandVariables.c_Catagorie_gloabalInfo_ID, 0), (PacketCommandVariables.c_Catagorie_gloabalInfo_ID, 0),
			new (long, long)[] { (12006, Shop.Time(DateTime.Now) / TimeSpan.TicksPerDay) });
		s.Player["hall"] = Gid(g);
		Raid.SendHall(s, Gid(g));
		s.SendCommand(PacketCommandID.PCOMMANDID_GC_ENTER_OTHERGUILDAGIT_PAR1, Gid(g));
	}

	// v64 option (0 to the lobby, 1 to another hall): out of the hall; to the lobby the scene changes.
	[On(PacketCommandID.kR_GuildAgit_Exit)]
	static void Exit(Session s, Request r)
	{
		long option = r.In.ReadVarint64();
		bool inHall = s.Player.Remove("hall");
		if (option == 0 && inHall)
			s.SendSerial(PacketCommandID.PCCOMMAND_GC_CHANGE_SCENE_BIN_VAR1, o => o.WriteVariant64(1));
	}
}
