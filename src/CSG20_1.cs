/*
 * Drives a six-tab ranking screen covering fame, free-war, chaos guild, raid, PVP and shared
 * free-war rankings. It binds named UI controls to handler methods that return the text or image
 * each control shows. Selecting a tab stores its number in mCurrTab and calls RequestRankList,
 * which either sends a server request or, when that tab's cached key list already exists, calls
 * RefreshGrid to show the matching header group and list child. UpdateGridControls fills the
 * per-tab key list on first use and adds one row per positive key with its 1-based position. Row
 * handlers then receive each row's key, a player AID or a guild ID on the chaos tab, and tint and
 * outline the label when it belongs to the local player or the local player's guild.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSG20_1 : CSHUDController
{
	/// <summary>
	/// Selected tab number, 1 to 6 as passed by the tab toggles; it stays 0 until a toggle turns
	/// on. OnClickUserInfoBtn, the my-rank label and the no-argument RefreshGrid all read it, so it
	/// must be set before any of them runs for a new tab.
	/// </summary>
	long mCurrTab = 0;

	/// <summary>
	/// Cached player AIDs of the free-war ranking. Null means not loaded yet: RequestRankList sends
	/// the free-war request while it is null and only redraws once it is set. UpdateGridControls
	/// sets it on the first build of the free-war grid.
	/// </summary>
	List<long> mFreewarList = null;
	/// <summary>
	/// Free-war data object the cached list was taken from. The free-war row handlers look up
	/// order, wins, losses and points for a row's AID in it, and the my-rank label reads the local
	/// player's order from it. It stays null when no free-war data existed at build time.
	/// </summary>
	CSRankManager.FreeWarBasicInfo mFreewarInfo = null;

	/// <summary>
	/// Same role as mFreewarList for the shared free-war grid, with the same null-means-not-loaded
	/// rule, filled from the shared free-war data on its first build.
	/// </summary>
	List<long> mShareFreewarList = null;
	/// <summary>
	/// Source of the shared free-war rows' order, server ID, name, wins, losses and points; set
	/// together with mShareFreewarList and left null when no shared data existed at build time.
	/// </summary>
	CSRankManager.FreeWarBasicInfo mShareFreewarInfo = null;

	/// <summary>
	/// Remaining per-tab key caches, each null until UpdateGridControls first builds its grid.
	/// mChaosList holds guild IDs, while the raid, fame and duel lists hold player AIDs, as their
	/// row handlers use them.
	/// </summary>
	List<long> mRaidList = null;
	List<long> mChaosList = null;
	List<long> mFameList = null;
	List<long> mDuelList = null;

	public CSG20_1()
	{

	}
	
	/// <summary>
	/// When Unity destroys this component, Release is called.
	/// </summary>
	protected override void OnDestroy()
	{
		Release();
	}

	//----------------------------------------------------------------------
	protected override void InitUIManager()
	{
		// Base setup runs before the handlers are registered. Each handler is keyed by the control
		// name that the UI manager matches, so a handler's own name does not have to equal its key
		// string, as the title entry on the next line shows.
		base.InitUIManager();
		
		// The title control and the three currency icon/label pairs of the top bar.
		SpecialControlHandler.Add("g20_1_0_5_Title", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_1_1_Title));
		SpecialControlHandler.Add("g20_1_0_1_0_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_0_1_0_1_Icon));
		SpecialControlHandler.Add("g20_1_0_1_0_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_0_1_0_2_Label));
		SpecialControlHandler.Add("g20_1_0_1_1_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_0_1_1_1_Icon));
		SpecialControlHandler.Add("g20_1_0_1_1_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_0_1_1_2_Label));
		SpecialControlHandler.Add("g20_1_0_1_2_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_0_1_2_1_Icon));
		SpecialControlHandler.Add("g20_1_0_1_2_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_0_1_2_2_Label));

		// Tab captions: each tab has two caption controls, this set and the set below, and both
		// are bound to the same handler, so a tab shows one localized text in both places.
		SpecialControlHandler.Add("g20_1_2_0_0_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_0_1_Name));
		SpecialControlHandler.Add("g20_1_2_0_1_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_1_1_Name));
		SpecialControlHandler.Add("g20_1_2_0_2_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_2_1_Name));
		SpecialControlHandler.Add("g20_1_2_0_3_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_3_1_Name));
		SpecialControlHandler.Add("g20_1_2_0_4_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_4_1_Name));
		SpecialControlHandler.Add("g20_1_2_0_5_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_5_1_Name));

		// Second caption control of each tab, sharing the handler of the matching entry above.
		SpecialControlHandler.Add("g20_1_2_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_0_1_Name));
		SpecialControlHandler.Add("g20_1_2_0_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_1_1_Name));
		SpecialControlHandler.Add("g20_1_2_0_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_2_1_Name));
		SpecialControlHandler.Add("g20_1_2_0_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_3_1_Name));
		SpecialControlHandler.Add("g20_1_2_0_4_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_4_1_Name));
		SpecialControlHandler.Add("g20_1_2_0_5_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_0_5_1_Name));
		
		// Label stating the local player's position on the current tab; RefreshGrid sends it an
		// update message after every tab change so it follows mCurrTab.
		SpecialControlHandler.Add("g20_1_2_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_3_Label));

		//free war
		SpecialControlHandler.Add("g20_1_2_2_1_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_0_0_Name));
		// Free-war column headers are the g20_1_2_2_1_* controls and the free-war row cells are
		// the g20_1_2_4_1_0_* controls; the same header and row numbering split holds for every
		// tab registered below.
		SpecialControlHandler.Add("g20_1_2_2_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_1_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_1_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_2_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_1_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_3_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_1_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_4_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_1_5_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_5_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_1_6_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_6_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_1_7_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_7_0_Name));

		// Free-war row cells. Each handler runs per grid row with that row's key in keyValue and
		// returns text, an image name, or nothing for the info button.
		SpecialControlHandler.Add("g20_1_2_4_1_0_1_Rank", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_0_1_Rank));
		SpecialControlHandler.Add("g20_1_2_4_1_0_2_Server", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_0_2_Server));
		SpecialControlHandler.Add("g20_1_2_4_1_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_0_3_Name));
		SpecialControlHandler.Add("g20_1_2_4_1_0_4_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_0_4_Level));
		SpecialControlHandler.Add("g20_1_2_4_1_0_5_Win", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_0_5_Win));
		SpecialControlHandler.Add("g20_1_2_4_1_0_6_Lose", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_0_6_Lose));
		SpecialControlHandler.Add("g20_1_2_4_1_0_7_Point", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_0_7_Point));
		SpecialControlHandler.Add("g20_1_2_4_1_0_8_InfoBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_0_8_InfoBtn));
		SpecialControlHandler.Add("g20_1_2_4_1_0_9_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_0_9_BG));
		SpecialControlHandler.Add("g20_1_2_4_1_0_10_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_0_10_0_Icon));
		

		//raid
		SpecialControlHandler.Add("g20_1_2_2_3_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_0_0_Name));
		// Raid column headers; the raid rows are the g20_1_2_4_3_0_* controls below, built by the
		// g20_1_2_4_3_Grid branch of UpdateGridControls.
		SpecialControlHandler.Add("g20_1_2_2_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_1_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_3_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_2_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_3_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_3_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_3_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_4_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_3_5_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_5_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_3_6_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_1_6_0_Name));

		// Raid row cells, keyed by player AID.
		SpecialControlHandler.Add("g20_1_2_4_3_0_1_Rank", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_3_0_1_Rank));
		SpecialControlHandler.Add("g20_1_2_4_3_0_2_Server", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_3_0_1_Rank));
		SpecialControlHandler.Add("g20_1_2_4_3_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_3_0_3_Name));
		SpecialControlHandler.Add("g20_1_2_4_3_0_4_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_3_0_4_Level));
		SpecialControlHandler.Add("g20_1_2_4_3_0_5_Guild", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_3_0_5_Guild));
		SpecialControlHandler.Add("g20_1_2_4_3_0_6_Point", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_3_0_6_Point));
		SpecialControlHandler.Add("g20_1_2_4_3_0_7_InfoBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_3_0_7_InfoBtn));
		SpecialControlHandler.Add("g20_1_2_4_3_0_8_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_3_0_8_BG));
		SpecialControlHandler.Add("g20_1_2_4_3_0_9_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_3_0_9_0_Icon));

		//chaos
		SpecialControlHandler.Add("g20_1_2_2_2_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_0_0_Name));
		// Chaos column headers. The chaos row cells below carry guild IDs, so their handlers use
		// the guild-based color and outline helpers instead of the per-player ones.
		SpecialControlHandler.Add("g20_1_2_2_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_1_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_2_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_2_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_2_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_3_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_2_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_4_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_2_5_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_5_0_Name));
		SpecialControlHandler.Add("g20_1_2_2_2_6_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_6_0_Name));

		// Chaos row cells, keyed by guild ID.
		SpecialControlHandler.Add("g20_1_2_4_2_0_1_Rank", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_0_1_Rank));
		SpecialControlHandler.Add("g20_1_2_4_2_0_2_Server", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_0_1_Rank));
		SpecialControlHandler.Add("g20_1_2_4_2_0_3_Guild", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_0_3_Guild));
		SpecialControlHandler.Add("g20_1_2_4_2_0_4_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_0_4_Level));
		SpecialControlHandler.Add("g20_1_2_4_2_0_5_Leader", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_0_5_Leader));
		SpecialControlHandler.Add("g20_1_2_4_2_0_6_Point", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_0_6_Point));
		SpecialControlHandler.Add("g20_1_2_4_2_0_7_InfoBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_0_7_InfoBtn));
		SpecialControlHandler.Add("g20_1_2_4_2_0_8_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_0_8_BG));
		// Two layered images form each guild's flag, a base and an icon, each read from its own
		// guild data slot.
		SpecialControlHandler.Add("g20_1_2_4_2_0_9_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_0_9_0_BG));
		SpecialControlHandler.Add("g20_1_2_4_2_0_9_1_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_2_0_9_1_Icon));

		//Hall of fame
		SpecialControlHandler.Add("g20_1_2_2_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_0_0_Name));
		// Hall-of-fame column headers; the rows are the g20_1_2_4_0_0_* controls below.
		SpecialControlHandler.Add("g20_1_2_2_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_0_1_Name));
		SpecialControlHandler.Add("g20_1_2_2_0_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_0_2_Name));
		SpecialControlHandler.Add("g20_1_2_2_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_0_3_Name));
		SpecialControlHandler.Add("g20_1_2_2_0_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_0_4_Name));
		SpecialControlHandler.Add("g20_1_2_2_0_5_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_0_5_Name));
		SpecialControlHandler.Add("g20_1_2_2_0_6_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_0_6_Name));

		// Hall-of-fame row cells, keyed by player AID, with the displayed rank taken from the
		// row's position value.
		SpecialControlHandler.Add("g20_1_2_4_0_0_1_Rank", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_0_1_Rank));
		SpecialControlHandler.Add("g20_1_2_4_0_0_2_Server", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_0_2_Server));
		SpecialControlHandler.Add("g20_1_2_4_0_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_0_3_Name));
		SpecialControlHandler.Add("g20_1_2_4_0_0_4_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_0_4_Level));
		SpecialControlHandler.Add("g20_1_2_4_0_0_5_Guild", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_0_5_Guild));
		SpecialControlHandler.Add("g20_1_2_4_0_0_6_Point", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_0_6_Point));
		SpecialControlHandler.Add("g20_1_2_4_0_0_7_InfoBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_0_7_InfoBtn));
		SpecialControlHandler.Add("g20_1_2_4_0_0_8_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_0_8_BG));
		SpecialControlHandler.Add("g20_1_2_4_0_0_9_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_0_0_9_0_Icon));

		//arena
		SpecialControlHandler.Add("g20_1_2_2_4_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_4_0_Name));
		// PVP column headers, eight in all; the row cells are the g20_1_2_4_4_0_* controls below.
		SpecialControlHandler.Add("g20_1_2_2_4_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_4_1_Name));
		SpecialControlHandler.Add("g20_1_2_2_4_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_4_2_Name));
		SpecialControlHandler.Add("g20_1_2_2_4_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_4_3_Name));
		SpecialControlHandler.Add("g20_1_2_2_4_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_4_4_Name));
		SpecialControlHandler.Add("g20_1_2_2_4_5_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_4_5_Name));
		SpecialControlHandler.Add("g20_1_2_2_4_6_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_4_6_Name));
		SpecialControlHandler.Add("g20_1_2_2_4_7_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_4_7_Name));

		// PVP row cells, keyed by player AID, including a Defense cell filled from player data.
		SpecialControlHandler.Add("g20_1_2_4_4_0_1_Rank", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_4_0_1_Rank));
		SpecialControlHandler.Add("g20_1_2_4_4_0_2_Server", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_4_0_2_Server));
		SpecialControlHandler.Add("g20_1_2_4_4_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_4_0_3_Name));
		SpecialControlHandler.Add("g20_1_2_4_4_0_4_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_4_0_4_Level));
		SpecialControlHandler.Add("g20_1_2_4_4_0_5_Point", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_4_0_5_Point));
		SpecialControlHandler.Add("g20_1_2_4_4_0_6_Defense", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_4_0_6_Defense));
		SpecialControlHandler.Add("g20_1_2_4_4_0_7_Guild", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_4_0_7_Guild));
		SpecialControlHandler.Add("g20_1_2_4_4_0_8_InfoBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_4_0_8_InfoBtn));
		SpecialControlHandler.Add("g20_1_2_4_4_0_9_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_4_0_9_BG));
		SpecialControlHandler.Add("g20_1_2_4_4_0_10_0_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_4_0_10_0_Icon));

		// share freewar
		SpecialControlHandler.Add("g20_1_2_2_5_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_5_0_Name));
		// Shared free-war headers, six in all.
		SpecialControlHandler.Add("g20_1_2_2_5_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_5_1_Name));
		SpecialControlHandler.Add("g20_1_2_2_5_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_5_2_Name));
		SpecialControlHandler.Add("g20_1_2_2_5_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_5_3_Name));
		SpecialControlHandler.Add("g20_1_2_2_5_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_5_4_Name));
		SpecialControlHandler.Add("g20_1_2_2_5_5_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_2_5_5_Name));

		// Shared free-war row cells: unlike the other tabs there is no level, guild or info-button
		// cell, and the Server cell shows a server name looked up from the row's server ID.
		SpecialControlHandler.Add("g20_1_2_4_5_0_1_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_5_0_1_BG));
		SpecialControlHandler.Add("g20_1_2_4_5_0_2_Rank", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_5_0_2_Rank));
		SpecialControlHandler.Add("g20_1_2_4_5_0_3_Server", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_5_0_3_Server));
		SpecialControlHandler.Add("g20_1_2_4_5_0_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_5_0_4_Name));
		SpecialControlHandler.Add("g20_1_2_4_5_0_6_Win", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_5_0_6_Win));
		SpecialControlHandler.Add("g20_1_2_4_5_0_7_Lose", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_5_0_7_Lose));
		SpecialControlHandler.Add("g20_1_2_4_5_0_8_Point", new UIManager2.ProcessSpecialControlFn(Onxxx_g20_1_2_4_5_0_8_Point));

		// Toggle and button events are wired after all control handlers are registered and before
		// the first tab is opened below.
		InitToggleHandler();
		InitButtonHandler();

		{
			// Opens the first tab at startup by calling the toggle handler directly. OnChangeTab
			// acts only if this toggle's value is already true at this point.
			Transform tr  = GetUIGameObject("g20_1_2_0_0_Tab");
			OnChangeTab(1,tr.gameObject);
		}
	}

	protected void InitToggleHandler()
	{
		// Each tab toggle passes its 1-based tab number. That number becomes mCurrTab, selects the
		// case in RequestRankList (number minus one) and selects the list child shown by
		// RefreshGrid (also number minus one).
		EventToggleAdder("g20_1_2_0_0_Tab", "OnChangeTab", 1);
		EventToggleAdder("g20_1_2_0_1_Tab", "OnChangeTab", 2);
		EventToggleAdder("g20_1_2_0_2_Tab", "OnChangeTab", 3);
		EventToggleAdder("g20_1_2_0_3_Tab", "OnChangeTab", 4);
		EventToggleAdder("g20_1_2_0_4_Tab", "OnChangeTab", 5);
		EventToggleAdder("g20_1_2_0_5_Tab", "OnChangeTab", 6);
	}
	
	protected void InitButtonHandler()
	{
		// Top bar buttons. Each of the three plus buttons passes its own number to
		// OnClickMoneyPlus.
		EventButtonAdder("g20_1_0_0_BackBtn", "OnClickCloseBtn");
		EventButtonAdder("g20_1_0_1_0_3_Btn", "OnClickMoneyPlus", 100);
		EventButtonAdder("g20_1_0_1_1_3_Btn", "OnClickMoneyPlus", 20);
		EventButtonAdder("g20_1_0_1_2_3_Btn", "OnClickMoneyPlus", 40);

		// Chat, option and mail buttons have no parameter.
		EventButtonAdder("g20_1_0_2_ChatBtn", "OnClickChatting");
		EventButtonAdder("g20_1_0_3_OptionBtn", "OnClickOption");
		EventButtonAdder("g20_1_0_4_MessageBtn", "OnClickMail");

		// Info buttons pass the clicked GameObject so OnClickUserInfoBtn can read the row key from
		// its UIContents. Five tabs register one here; the shared free-war grid has none.
		EventButtonAdder_ParamGameObject("g20_1_2_4_0_0_7_InfoBtn", "OnClickUserInfoBtn");
		EventButtonAdder_ParamGameObject("g20_1_2_4_1_0_8_InfoBtn", "OnClickUserInfoBtn");
		EventButtonAdder_ParamGameObject("g20_1_2_4_2_0_7_InfoBtn", "OnClickUserInfoBtn");
		EventButtonAdder_ParamGameObject("g20_1_2_4_3_0_7_InfoBtn", "OnClickUserInfoBtn");
		EventButtonAdder_ParamGameObject("g20_1_2_4_4_0_8_InfoBtn", "OnClickUserInfoBtn");
	}

	//----------------------------------------------------------------------
	public override	void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		// Builds the rows of whichever ranking grid is being updated. It picks the cached key list
		// by the grid object's name, loads that list from its manager on first use, adds one row
		// per positive key, rebuilds the table and resets the scroll view. Nothing happens when
		// either argument is null.
		if(a_GO != null && a_GridBuilder != null)
		{
			// Called on the builder before any AddData and before AddMakeTable, so this must stay
			// ahead of the row loop.
			a_GridBuilder.InitDataWithoutDelete(this);

			// Always 0 here, so every list is shown from its first entry.
			int iFirstIndex = 0;
			// Starts as an empty list, so a grid whose name matches no branch below builds a table
			// with no rows.
			List<long> iKeyList = new List<long>();
			
			if (a_GO.name == "g20_1_2_4_1_Grid")
			{
				// Null means not loaded. Once set, even to an empty list, the tab counts as loaded
				// and RequestRankList redraws from the cache instead of requesting again.
				if (mFreewarList == null)
				{
					// Uses the newest free-war data set by its latest number. If that set exists,
					// its AID list is taken with argument 100, and the set itself is kept for the
					// row handlers and the my-rank label.
					long latestBasicNum = CSRankManager.Instance.GetLatestFreeWarBasicNumber();
					CSRankManager.FreeWarBasicInfo freewarBasicInfo = CSRankManager.Instance.GetFreeWarBasicInfo(latestBasicNum);
					if (freewarBasicInfo != null)
					{
						mFreewarList = freewarBasicInfo.GetFreeWarOneUserAIDList(100);
						mFreewarInfo = freewarBasicInfo;
					}
					else
					{
						// No data set: an empty list is cached so the grid shows no rows, and
						// mFreewarInfo stays null.
						mFreewarList = new List<long>();
					}
				}

				iKeyList = mFreewarList;

			}
			else if (a_GO.name == "g20_1_2_4_5_Grid")
			{
				// Same load-once pattern as the free-war branch, using the shared free-war latest
				// number and data set.
				if (mShareFreewarList == null)
				{
					long latestBasicNum = CSRankManager.Instance.GetLatestShareFreeWarBasicNumber();
					CSRankManager.FreeWarBasicInfo freewarBasicInfo = CSRankManager.Instance.GetShareFreeWarBasicInfo(latestBasicNum);
					if (freewarBasicInfo != null)
					{
						mShareFreewarList = freewarBasicInfo.GetFreeWarOneUserAIDList(100);
						mShareFreewarInfo = freewarBasicInfo;
					}
					else
					{
						mShareFreewarList = new List<long>();
					}
				}

				iKeyList = mShareFreewarList;
			}
			else if (a_GO.name == "g20_1_2_4_3_Grid")
			{
				// Raid, chaos, fame and PVP lists are taken directly from their managers on the
				// first build. This method does not fetch them again while they are cached.
				if (mRaidList == null)
				{
					mRaidList	=	CSRaidInfo.Instance.GetRaidFirstDPPersonalOrderList();
				}
				
				iKeyList	=	mRaidList;
			}
			else if (a_GO.name == "g20_1_2_4_2_Grid")
			{				
				
				// This list holds guild IDs, not player AIDs; the chaos row handlers treat
				// keyValue as a guild ID.
				if (mChaosList == null)
				{
					mChaosList	=	CSRankManager.Instance.GetChaosGuildRankList();
				}
				
				iKeyList	=	mChaosList;
			}
			else if (a_GO.name == "g20_1_2_4_0_Grid")
			{				
				if (mFameList == null)
				{
					mFameList	=	CSRankManager.Instance.GetFameRKList();
				}
				
				iKeyList	=	mFameList;
			}
			else if (a_GO.name == "g20_1_2_4_4_Grid")
			{				
				if (mDuelList == null)
				{
					mDuelList	=	CSRankManager.Instance.GetPVPRKList();
				}
				
				iKeyList	=	mDuelList;
			}

			// Row key i is the list index and VarName is i + 1, the 1-based position. Keys of 0 or
			// less are skipped without renumbering: for [5, 0, 9] rows are added at 0 (key 5,
			// position 1) and at 2 (key 9, position 3).
			for(int i = iFirstIndex; i < iKeyList.Count; ++i)
			{
				long iUserAID = iKeyList[i];
				
				if(iUserAID > 0)
				{
					LanvoTra.SortingData2 newData = new LanvoTra.SortingData2();
					newData.KeyValue	=	iUserAID;
					newData.VarName		=	i + 1;
					a_GridBuilder.AddData(i, newData);
				}
			}
			
			// Builds the visible table from the rows added above.
			a_GridBuilder.AddMakeTable(this, false);

			// The scroll view of the list is reset after the table is rebuilt, so a newly shown or
			// refreshed list starts at its initial position with scrollbars sized to the new
			// content.
			GameObject scrollUIGO	=	GetUIGameObject("g20_1_2_4_List").gameObject;
			
			UIScrollView view	=	scrollUIGO.GetComponent<UIScrollView>();
			
			if(view != null)
			{
				view.ResetPosition();
				view.UpdateScrollbars();
			}
		}
	}

	//----------------------------------------------------------------------
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_go)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_go);
		
		if(a_go != null)
		{
			UIToggle iToggle	=	a_go.GetComponent<UIToggle>();
			
			// Acts only for the toggle being switched on, and only if it has UIContents to read a
			// key from.
			if(iToggle != null && iToggle.value == true)
			{
				UIContents iGridOnlyContents = GetUIContents(iToggle.name);
				
				if (iGridOnlyContents != null)
				{
					long	iScenarioNumber		=	iGridOnlyContents.GetKeyValue();				

					if(iScenarioNumber > 0)
					{
					}	
				}
			}
		}
	}

	//----------------------------------------------------------------------
	private void OnClickCloseBtn()
	{
		// Removes this UI through UIPrefabManager, identified by this GameObject's name.
		TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
	}
	
	private void OnClickUserInfoBtn(GameObject go)
	{
		// Reads the row key from the clicked button's UIContents.
		UIContents contents = go.GetComponent<UIContents>();
		long targetAID		= contents.GetKeyValue();

		// On tab 3 the rows are chaos guilds, so the key is a guild ID and a guild detail request
		// is sent. On every other tab the key is a player AID and goes to RequestScoutUserInfo.
		if (mCurrTab == 3)
		{
			LanvoTra.PlayerData.GuildManager.Instance.Request_Guild_Detail(targetAID);
		}
		else
		{
			CSGameConnector.Instance.RequestScoutUserInfo(targetAID);
		}

		// Debug-only trace of the key that was requested.
		if (CSUtils.IsDebug()) Debug.Log("PCCOMMAND_CG_REQ_OTHERPLAYERINFO_CMD_ITEM_PAR1 " + targetAID);
	}

	private void OnChangeTab(int a_Param,GameObject a_GO)
	{
		if(a_GO != null)
		{
			UIToggle iToggle = a_GO.GetComponent<UIToggle>();
			
			// This handler can also run for a toggle that is turning off. Only the toggle whose
			// value is now true updates mCurrTab and asks for its ranking.
			if(iToggle != null && iToggle.value == true)
			{
				if (CSUtils.IsDebug()) Debug.Log(a_Param + "tab");
				// mCurrTab is set before RequestRankList because RefreshGrid() and the my-rank
				// label both read it.
				mCurrTab = a_Param;
				RequestRankList(a_Param);
			}
		}
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_1_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Title text comes from the localized string key rather than from the control.
		resultType			=	ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__1");
	}

	//------------------------------------------------
	// keyValue = item tid
	string	Onxxx_g20_1_0_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		// Sprite name constant for the gold slot; the label next to it shows the player's gold.
		resultType				= ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1012;
	}

	// keyValue = item tid
	string	Onxxx_g20_1_0_1_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType					= ScriptNameType.StringName;
		string str					= string.Empty;
		long gold					= CSPlayer.Instance.GetMyGold();
		// A negative amount leaves the label empty. Otherwise N0 adds group separators and drops
		// decimals, e.g. 1234567 becomes 1,234,567 in a culture that groups with commas.
		if(gold >= 0)
			str						= string.Format("{0:N0}", gold);
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_0_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType				= ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1011;
	}

	string	Onxxx_g20_1_0_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType					= ScriptNameType.StringName;
		string str					= string.Empty;
		long silver					= CSPlayer.Instance.GetMySilver();
		// Same rule for silver: a negative value leaves the label blank, and any other value gets
		// group separators.
		if(silver >= 0)
			str						= string.Format("{0:N0}", silver);
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_0_1_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType				= ScriptNameType.ImageName;
		return CSReadOnly.DEF_NAME_UI_1010;
	}

	string	Onxxx_g20_1_0_1_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
	{
		resultType					= ScriptNameType.StringName;
		string str					= string.Empty;
		// Text for the third slot comes from CSPlayer as is, with no sign check or formatting
		// here.
		return CSPlayer.Instance.GetString_AllOrder();
	}
	

	//------------------------------------------------
	string	Onxxx_g20_1_2_0_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Tab captions, one localized key per tab, for tabs 1 to 6 in order.
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__2");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_0_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__3");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_0_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__4");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_0_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__5");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_0_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__33");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_0_5_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__38");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Builds a prefix for the current tab and then either the local player's rank with a
		// localized suffix or a not-ranked text.
		resultType				= ScriptNameType.StringName;
		string scenarioName		= string.Empty;
		long nMyRank				=	0;

		// Fame: the rank is the index of the local AID in the manager's current fame list plus
		// one. IndexOf gives -1 when the AID is absent, so an unlisted player ends with rank 0.
		if (mCurrTab == 1)
		{
			scenarioName	+= CSUtils.GetLocalString("CSG20_1__6");
			
			List<long> fameList = CSRankManager.Instance.GetFameRKList();
			
			if (fameList != null)
			{
				
				nMyRank	= fameList.IndexOf(CSPlayer.Instance.GetMyAID());
				nMyRank++;
			}
		}
		else if (mCurrTab == 2)
		{
			scenarioName	+= CSUtils.GetLocalString("CSG20_1__6");

			// Free war: the rank is the server-given order from mFreewarInfo, which is set only
			// after the free-war grid has been built with data. Before that, or when the player
			// has no entry, the rank stays 0.
			if (mFreewarInfo != null)
			{
				CSRankManager.FreeWarOneUserInfo userInfo = mFreewarInfo.GetFreeWarOneUserInfo(CSPlayer.Instance.GetMyAID());
				
				if (userInfo != null)
				{
					nMyRank = userInfo.order;
				}
			}
		}
		else if (mCurrTab == 3)
		{
			scenarioName	+= CSUtils.GetLocalString("CSG20_1__8");
			
			// Chaos: the local player's guild ID is looked up, since this list holds guild IDs; a
			// guild not in the list gives 0.
			List<long> chaosList = CSRankManager.Instance.GetChaosGuildRankList();

			if (chaosList != null)
			{
				nMyRank = chaosList.IndexOf(CSPlayer.Instance.Get_GuildID_Me());
				nMyRank++;
			}
		}
		else if (mCurrTab == 4)
		{
			scenarioName	+= CSUtils.GetLocalString("CSG20_1__7");
			
			// Raid: the same IndexOf-plus-one rule is applied over the manager's current raid
			// order list.
			List<long> raidList = CSRaidInfo.Instance.GetRaidFirstDPPersonalOrderList();
			
			if (raidList != null)
			{
				nMyRank = raidList.IndexOf(CSPlayer.Instance.GetMyAID());
				nMyRank++;
			}
		}
		
		// Tabs 5 and 6 have no branch above, so nMyRank stays 0 for them. A rank of 0 or above 100
		// shows the not-ranked text; e.g. index 4 gives rank 5, which is shown.
		if (nMyRank == 0 || nMyRank > 100)
		{
			scenarioName += CSUtils.GetLocalString("CSG20_1__9");


		}
		else
		{
			// Number first, then the localized suffix: rank 5 produces "5" followed by that text.
			scenarioName += nMyRank + CSUtils.GetLocalString("CSG20_1__10");
		}

		return scenarioName;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Free-war column captions in display order. Several localized keys are shared with other
		// tabs' headers.
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__11");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__34");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__20");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_3_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__13");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_4_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__14");
	}
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_5_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__15");
	}
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_6_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__16");
	}
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_7_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__17");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_0_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Shows the row's order as stored in mFreewarInfo plus a localized suffix, not the grid
		// position, so it follows the server's order value.
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if (keyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mFreewarInfo.GetFreeWarOneUserInfo(keyValue);
			
			if (userInfo != null)
			{
				str = userInfo.order + CSUtils.GetLocalString("CSG20_1__18");
				// The color tag wraps the text, and the outline is set on the cell's own label;
				// both use the same rule of local player or local guild member.
				str = SetLabelColor(keyValue, str);
				SetLabelEffect(cgo, keyValue);
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_0_2_Server(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if (keyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mFreewarInfo.GetFreeWarOneUserInfo(keyValue);
			
			if (userInfo != null)
			{
				str = userInfo.order + CSUtils.GetLocalString("CSG20_1__18");
				str = SetLabelColor(keyValue, str);
				SetLabelEffect(cgo, keyValue);
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Player name is looked up by AID in CSUsersInfo, then tinted and outlined by the
			// shared helpers.
			string NameData = CSUsersInfo.Instance.GetPlayerName(keyValue);
			
			str = SetLabelColor(keyValue, NameData);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			long Level = CSUsersInfo.Instance.GetPlayerLevel(keyValue);
			
			// A level of 0 or less leaves the cell empty and leaves the outline as it was.
			if (Level > 0)
			{
				str = SetLabelColor(keyValue, Level.ToString());
				SetLabelEffect(cgo, keyValue);
			}
			
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_0_5_Win(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Wins, losses and points read the same per-AID entry of mFreewarInfo that the rank
			// cell uses, formatted with GetString_Currency.
			CSRankManager.FreeWarOneUserInfo userInfo = mFreewarInfo.GetFreeWarOneUserInfo(keyValue);
			str = CSUtils.Instance.GetString_Currency(userInfo.wincount);
			str = SetLabelColor(keyValue, str);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_0_6_Lose(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mFreewarInfo.GetFreeWarOneUserInfo(keyValue);
			str = CSUtils.Instance.GetString_Currency(userInfo.losecount);
			str = SetLabelColor(keyValue, str);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_0_7_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;

		if(keyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mFreewarInfo.GetFreeWarOneUserInfo(keyValue);
			str = CSUtils.Instance.GetString_Currency(userInfo.gainpoint);
			str = SetLabelColor(keyValue, str);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_0_8_InfoBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Returns ScriptNameType.None with an empty string, because this handler only switches the
		// button on or off and supplies no text or image.
		resultType				= ScriptNameType.None;

		string str				= string.Empty;

		if(keyValue > 0)
		{
			// Hides the info button on the local player's own row and shows it on every other row.
			// A key of 0 or less leaves its active state unchanged.
			if(keyValue == CSPlayer.Instance.GetMyAID())
			{
				cgo.SetActive(false);
			}
			else
			{
				cgo.SetActive(true);
			}
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_0_9_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		// Only positive even KeyVar values get the alternate background sprite; 0 and odd values
		// get an empty image name. With KeyVar as the 1-based position from UpdateGridControls,
		// rows 2, 4, 6 and so on are shaded.
		if(KeyVar > 0 && KeyVar % 2 == 0)
		{
			str = "Ranking_1010";
		}
		
		return str;
	}

	string	Onxxx_g20_1_2_4_1_0_10_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Portrait: reads player data slot 10084 and looks that value up in the
			// CMD_PORTRAIT_MR column of the CommanderTID table. With no player info loaded for the
			// AID, the icon name stays empty.
			LanvoTra.PlayerData.PlayerInfoManager iPlayerInstance=	CSPlayer.Instance.GetPlayerInfo(keyValue);

			if(iPlayerInstance != null)
			{
				long iPotrait	= iPlayerInstance.GetPlayerData(0, 10084);
				str	 = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", iPotrait);
			}
		}
		
		return str;
	}

	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Raid column captions in display order.
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__19");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__34");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__20");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_3_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__21");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_4_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__22");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_5_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__23");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_1_6_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__24");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_3_0_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		

		// Raid rank is recomputed from the manager's current raid order list rather than the
		// cached mRaidList. Index 0 shows 1 with the suffix, and an AID no longer in the list
		// leaves the cell empty.
		if(keyValue > 0)
		{
			List<long> raidList = CSRaidInfo.Instance.GetRaidFirstDPPersonalOrderList();

			int nIndex     = raidList.IndexOf(keyValue);

			if(nIndex >= 0)
			{
				str	= (nIndex + 1) + CSUtils.GetLocalString("CSG20_1__25");

				str = SetLabelColor(keyValue, str);
				SetLabelEffect(cgo, keyValue);
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_3_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Raid name cell: player name by AID, then tinted and outlined.
			str = CSUsersInfo.Instance.GetPlayerName(keyValue);
			str = SetLabelColor(keyValue, str);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_3_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Same level rule as the other tabs: a level of 0 or less leaves the cell blank.
			long Level = CSUsersInfo.Instance.GetPlayerLevel(keyValue);
			
			if (Level > 0)
			{
				str = SetLabelColor(keyValue, Level.ToString());
				SetLabelEffect(cgo, keyValue);
			}
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_3_0_5_Guild(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Guild name is found by the member's AID. A player with no guild found shows a dash,
			// still tinted, and the outline is set in both cases.
			LanvoTra.PlayerData.Guild Info = LanvoTra.PlayerData.GuildManager.Instance.GetGuildByAID(keyValue);
			
			if (Info != null)
			{
				str = SetLabelColor(keyValue, Info.Name);
			}
			else
			{
				str = SetLabelColor(keyValue, "-");
			}
			
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_3_0_6_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Raid point for this AID comes from CSRaidInfo and is formatted by
			// GetString_Currency.
			long RaidPoint = CSRaidInfo.Instance.GetRaidFirstPoint(keyValue);
			string totalPoint = CSUtils.Instance.GetString_Currency(RaidPoint);
			
			str = SetLabelColor(keyValue, totalPoint);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_3_0_7_InfoBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.None;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Hidden on the local player's own raid row, shown elsewhere, untouched for
			// non-positive keys.
			if(keyValue == CSPlayer.Instance.GetMyAID())
			{
				cgo.SetActive(false);
			}
			else
			{
				cgo.SetActive(true);
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_3_0_8_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		// Same alternate-row background rule as the free-war rows.
		if(KeyVar > 0 && KeyVar % 2 == 0)
		{
			str = "Ranking_1010";
		}
		
		return str;
	}

	string	Onxxx_g20_1_2_4_3_0_9_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Same portrait lookup as the free-war icon cell.
			LanvoTra.PlayerData.PlayerInfoManager iPlayerInstance=	CSPlayer.Instance.GetPlayerInfo(keyValue);
			
			if(iPlayerInstance != null)
			{
				long iPotrait	= iPlayerInstance.GetPlayerData(0, 10084);
				str	 = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", iPotrait);
			}
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Chaos column captions in display order.
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__26");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__34");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_2_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__27");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_3_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__28");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_4_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__29");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_5_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__30");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_6_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__31");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_0_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if (keyValue > 0)
		{
			// Keys here are guild IDs. The rank is the position in the manager's current chaos
			// guild list plus one, and tint and outline mark only the local player's guild.
			List<long> chaosRank = CSRankManager.Instance.GetChaosGuildRankList();
			
			int nIndex = chaosRank.IndexOf(keyValue);
			
			if(nIndex >= 0)
			{
				str = (nIndex + 1) + CSUtils.GetLocalString("CSG20_1__32");
				str = SetLabelColorByGuild(keyValue, str);
				SetLabelEffectByGuild(cgo, keyValue);
			}
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_0_3_Guild(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// The guild is looked up by guild ID through Find_Guild, unlike the player tabs, which
			// use GetGuildByAID. An unknown guild leaves the cell empty, with no dash.
			LanvoTra.PlayerData.Guild Info = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
			
			if (Info != null)
			{
				str = SetLabelColorByGuild(keyValue, Info.Name);
				SetLabelEffectByGuild(cgo, keyValue);
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		// There is no keyValue > 0 check here; the guild lookup alone decides. Guild data slot
		// 18003 is shown as a plain number without group separators.
		LanvoTra.PlayerData.Guild Info = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
		
		if (Info != null)
		{
			long nLevel = 0;
			Info.GetData(18003, out nLevel);
			
			str = nLevel.ToString();
			
			str = SetLabelColorByGuild(keyValue, str);
			SetLabelEffectByGuild(cgo, keyValue);
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_0_5_Leader(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		// Leader name comes from the guild master's AID; a non-positive AID leaves the cell empty.
		long LeaderAID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildMasterAID(keyValue);
		
		if(LeaderAID > 0)
		{
			str = CSUsersInfo.Instance.GetPlayerName(LeaderAID);
			str = SetLabelColorByGuild(keyValue, str);
			SetLabelEffectByGuild(cgo, keyValue);
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_0_6_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Chaos points are looked up per guild ID in CSRankManager and formatted by
			// GetString_Currency.
			long ChaosPoint = CSRankManager.Instance.GetChaosGuildPoint(keyValue);
			string totalPoint = CSUtils.Instance.GetString_Currency(ChaosPoint);

			str = SetLabelColorByGuild(keyValue, totalPoint);
			SetLabelEffectByGuild(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_0_7_InfoBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.None;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Hides the info button on the local player's own guild row, comparing against the
			// guild ID of the local AID.
			long nMyGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
			if(keyValue == nMyGuildID)
			{
				cgo.SetActive(false);
			}
			else
			{
				cgo.SetActive(true);
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_2_0_8_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		// Same alternate-row background rule as the other tabs.
		if(KeyVar > 0 && KeyVar % 2 == 0)
		{
			str = "Ranking_1010";
		}
		
		return str;
	}

	string	Onxxx_g20_1_2_4_2_0_9_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		if (keyValue > 0)
		{
			// Flag base image: guild data slot 18010 is looked up in the GFG_IMG_PATH column of
			// the GuildFlag table. An unknown guild or a non-positive key gives an empty image
			// name.
			LanvoTra.PlayerData.Guild data = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
			
			if (data != null)
			{
				long nValue = 0;				
				data.GetData(18010, out nValue);
				
				string FlagBaseIamge = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", nValue);
				
				str = FlagBaseIamge;
			}
		}
		
		return str;
	}

	string	Onxxx_g20_1_2_4_2_0_9_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Flag icon image: same table and column as the base, but the value comes from guild
			// data slot 18011.
			LanvoTra.PlayerData.Guild data = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
			
			if(data != null)
			{
				long nValue	= 0;			
				data.GetData(18011, out nValue);
				
				string FlagIconImage = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", nValue);
				
				str = FlagIconImage;
			}
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_2_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Hall-of-fame column captions in display order.
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__26");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_0_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__34");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_0_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__20");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__28");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_0_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__27");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_0_5_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__36");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_0_6_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__24");
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_0_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		// Fame rank shows KeyVar as the position, so a key skipped for being 0 leaves a gap in the
		// numbering. Both KeyVar and keyValue must be positive for any text.
		if (KeyVar > 0 && keyValue > 0)
		{
			str = KeyVar.ToString() + CSUtils.GetLocalString("CSG20_1__32");
			str = SetLabelColor(keyValue, str);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_0_2_Server(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if (KeyVar > 0 && keyValue > 0)
		{
			str = KeyVar.ToString() + CSUtils.GetLocalString("CSG20_1__32");
			str = SetLabelColor(keyValue, str);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Fame name cell: player name by AID, tinted and outlined like the other player tabs.
			string NameData = CSUsersInfo.Instance.GetPlayerName(keyValue);
			
			str = SetLabelColor(keyValue, NameData);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Level of 0 or less leaves the cell blank.
			long Level = CSUsersInfo.Instance.GetPlayerLevel(keyValue);
			
			if (Level > 0)
			{
				str = SetLabelColor(keyValue, Level.ToString());
				SetLabelEffect(cgo, keyValue);
			}
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_0_5_Guild(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Same guild-or-dash rule as the raid guild cell.
			LanvoTra.PlayerData.Guild Info = LanvoTra.PlayerData.GuildManager.Instance.GetGuildByAID(keyValue);
			
			if (Info != null)
			{
				str = SetLabelColor(keyValue, Info.Name);
			}
			else
			{
				str = SetLabelColor(keyValue, "-");
			}
			
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_0_6_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Fame points come from the ACC_Fame field of the per-AID fame entry; a missing entry
			// leaves the cell empty.
			CSRankManager.FameRank_INFO iop = CSRankManager.Instance.GetFameRank(keyValue);
			if(iop != null)
			{
				str = CSUtils.Instance.GetString_Currency(iop.ACC_Fame);
			
				str = SetLabelColor(keyValue, str);
				SetLabelEffect(cgo, keyValue);
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_0_7_InfoBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.None;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Hidden on the local player's own row.
			long nMyAid = CSPlayer.Instance.GetMyAID();
			if(keyValue == nMyAid)
			{
				cgo.SetActive(false);
			}
			else
			{
				cgo.SetActive(true);
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_0_0_8_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		// Alternate-row background for the fame grid.
		if(KeyVar > 0 && KeyVar % 2 == 0)
		{
			str = "Ranking_1010";
		}
		
		return str;
	}

	string	Onxxx_g20_1_2_4_0_0_9_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Same portrait lookup through player data slot 10084 and the CommanderTID table.
			LanvoTra.PlayerData.PlayerInfoManager iPlayerInstance=	CSPlayer.Instance.GetPlayerInfo(keyValue);
			
			if(iPlayerInstance != null)
			{
				long iPotrait    = iPlayerInstance.GetPlayerData(0, 10084);
				str              = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", iPotrait);
			}
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_2_4_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// PVP column captions in display order, eight columns.
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__26");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__34");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_4_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__20");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_4_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__28");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_4_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__16");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_4_5_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__37");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_4_6_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__27");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_4_7_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__24");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_4_0_1_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		// PVP rank uses KeyVar as the displayed position, with the same gap behaviour for skipped
		// keys as the fame tab.
		if (KeyVar > 0 && keyValue > 0)
		{
			str = KeyVar.ToString() + CSUtils.GetLocalString("CSG20_1__32");
			str = SetLabelColor(keyValue, str);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_4_0_2_Server(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if (KeyVar > 0 && keyValue > 0)
		{
			str = KeyVar.ToString() + CSUtils.GetLocalString("CSG20_1__32");
			str = SetLabelColor(keyValue, str);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_4_0_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// PVP name cell: player name by AID.
			string NameData = CSUsersInfo.Instance.GetPlayerName(keyValue);
			
			str = SetLabelColor(keyValue, NameData);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_4_0_4_Level(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Level of 0 or less leaves the cell blank.
			long Level = CSUsersInfo.Instance.GetPlayerLevel(keyValue);
			
			if (Level > 0)
			{
				str = SetLabelColor(keyValue, Level.ToString());
				SetLabelEffect(cgo, keyValue);
			}
			
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_4_0_5_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// PVP points come from the ACC_RP field of the per-AID PVP entry; a missing entry
			// leaves the cell empty.
			CSRankManager.PVPRank_INFO iop = CSRankManager.Instance.GetPVPRank(keyValue);
			if(iop!=null)
			{
				str = CSUtils.Instance.GetString_Currency(iop.ACC_RP);
			
				str = SetLabelColor(keyValue, str);
				SetLabelEffect(cgo, keyValue);
			}
		}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_4_0_6_Defense(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Player data slot 10141 is formatted with thousands separators. As in the portrait
			// cells, a player whose info is not loaded leaves the cell empty.
			LanvoTra.PlayerData.PlayerInfoManager iPlayerInstance = CSPlayer.Instance.GetPlayerInfo(keyValue);

			if(iPlayerInstance != null)
			{
				long nPlayCount = iPlayerInstance.GetPlayerData(0, 10141);

				str = string.Format("{0:N0}", nPlayCount);
				str = SetLabelColor(keyValue, str);
				SetLabelEffect(cgo, keyValue);
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_4_0_7_Guild(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Same guild-or-dash rule as the fame and raid guild cells.
			LanvoTra.PlayerData.Guild Info = LanvoTra.PlayerData.GuildManager.Instance.GetGuildByAID(keyValue);
			
			if (Info != null)
			{
				str = SetLabelColor(keyValue, Info.Name);
			}
			else
			{
				str = SetLabelColor(keyValue, "-");
			}
			
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_4_0_8_InfoBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.None;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Hidden on the local player's own PVP row.
			long nMyAid = CSPlayer.Instance.GetMyAID();
			if(keyValue == nMyAid)
			{
				cgo.SetActive(false);
			}
			else
			{
				cgo.SetActive(true);
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_4_0_9_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		// Alternate-row background for the PVP grid.
		if(KeyVar > 0 && KeyVar % 2 == 0)
		{
			str = "Ranking_1010";
		}
		
		return str;
	}
	
	string	Onxxx_g20_1_2_4_4_0_10_0_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Same portrait lookup as the other player tabs.
			LanvoTra.PlayerData.PlayerInfoManager iPlayerInstance=	CSPlayer.Instance.GetPlayerInfo(keyValue);
			
			if(iPlayerInstance != null)
			{
				long iPotrait	= iPlayerInstance.GetPlayerData(0, 10084);
				str	 = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", iPotrait);
			}
		}
		
		return str;
	}


	//------------------------------------------------
	string	Onxxx_g20_1_2_2_5_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		// Shared free-war captions use their own six localized keys.
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__39");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_5_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__40");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_5_2_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__41");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_5_3_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__42");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_5_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__43");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_2_5_5_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG20_1__44");
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_5_0_1_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.ImageName;
		
		string str				= string.Empty;
		
		// Alternate-row background for the shared free-war grid; here it is the first registered
		// cell of the row.
		if(KeyVar > 0 && KeyVar % 2 == 0)
		{
			str = "Ranking_1010";
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_5_0_2_Rank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if (keyValue > 0)
		{
			// Rank text comes from the shared data's order with the same suffix as the free-war
			// rank cell.
			CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(keyValue);
			
			if (userInfo != null)
			{
				str = userInfo.order + CSUtils.GetLocalString("CSG20_1__18");
				str = SetLabelColor(keyValue, str);
				SetLabelEffect(cgo, keyValue);
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_5_0_3_Server(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if (keyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(keyValue);
			
			if (userInfo != null)
			{
				// Server name is looked up from the row's server ID; an unknown server ID leaves
				// the cell empty.
				long nServerID				=	userInfo.serverID;
				
				LanvoTra.CSGlobalGameServerInfo.GameServerData GameServerData	=	LanvoTra.CSGlobalGameServerInfo.Instance.GetGameServerData(nServerID);
				
				if(GameServerData != null)
				{
					str = GameServerData.ServerName;
					str = SetLabelColor(keyValue, str);
					SetLabelEffect(cgo, keyValue);
				}
			}
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_5_0_4_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;

		if (keyValue > 0)
    	{
    		CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(keyValue);
    		
			if (userInfo != null)
			{
				// The stored name is split on ")" and the second piece is kept: "abc)Hero" shows
				// "Hero", a name without ")" is shown whole, and "a)b)c" shows "b".
				str = userInfo.name;
				string[] name = str.Split(new string[1] { ")" }, System.StringSplitOptions.None);
				if (name.Length > 1)
				{
					str = name[1];
				}

				str = SetLabelColor(keyValue, str);
				SetLabelEffect(cgo, keyValue);
			}
    	}
		
		return str;
	}

	//------------------------------------------------
	string	Onxxx_g20_1_2_4_5_0_6_Win(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			// Win, loss and point cells read the shared free-war entry for the row's AID and
			// format the value with GetString_Currency.
			CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(keyValue);
			str = CSUtils.Instance.GetString_Currency(userInfo.wincount);
			str = SetLabelColor(keyValue, str);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_5_0_7_Lose(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(keyValue);
			str = CSUtils.Instance.GetString_Currency(userInfo.losecount);
			str = SetLabelColor(keyValue, str);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	string	Onxxx_g20_1_2_4_5_0_8_Point(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar) {
		resultType				= ScriptNameType.StringName;
		
		string str				= string.Empty;
		
		if(keyValue > 0)
		{
			CSRankManager.FreeWarOneUserInfo userInfo = mShareFreewarInfo.GetFreeWarOneUserInfo(keyValue);
			str = CSUtils.Instance.GetString_Currency(userInfo.gainpoint);
			str = SetLabelColor(keyValue, str);
			SetLabelEffect(cgo, keyValue);
		}
		
		return str;
	}
	
	//------------------------------------------------
	void InitColumnUI(long type)
	{
		// Shows exactly one header group: every child of the column group is hidden, then child
		// type - 1 is activated. For type 3 with six children, child index 2 is left active.
		Transform parent = GetUIGameObject("g20_1_2_2_ColumnGroup");

		int iMaxCount = parent.childCount;
		for(int i = 0; i < iMaxCount; ++i)
		{
			Transform temp = parent.GetChild(i);
			temp.gameObject.SetActive(false);
		}

		// A type above the child count leaves every header group hidden.
		if(type <= iMaxCount)
		{
			GameObject go	=	parent.GetChild((int)type - 1).gameObject;
			go.SetActive(true);
		}
	}

	void RefreshGrid(long type)
	{
		// Header columns are switched first. Then every list child is hidden and child type - 1
		// shown, so only one ranking grid is visible at a time.
		InitColumnUI(type);

		Transform parent = GetUIGameObject("g20_1_2_4_List");

		int iMaxCount = parent.childCount;
		for(int i = 0; i < iMaxCount; ++i)
		{
			Transform temp = parent.GetChild(i);
			temp.gameObject.SetActive(false);
		}

		if(type <= iMaxCount)
		{
			GameObject go	=	parent.GetChild((int)type - 1).gameObject;
			go.SetActive(true);

			// A grid update is requested only for the child that was just shown, identified by its
			// name.
			TSingleton<UIPrefabManager>.Instance.UpdateGrid("g20_1", go.name, 0);
		}
		

		// After the grid, update messages go to the my-rank label and three other named controls
		// so that they reflect the new mCurrTab.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g20_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g20_1_2_3_Label");
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g20_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g20_1_2_7_0_First");
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g20_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g20_1_2_7_1_Second");
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g20_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g20_1_2_7_2_Third");
	}

	void RequestRankList(long type)
	{
		// Types outside 1 to 6 do nothing. Each case sends its server request only while that
		// tab's cache is null; otherwise it redraws from the cache. Caches are filled only when
		// UpdateGridControls builds the grid, so until then each selection of the tab sends the
		// request again.
		if(type >= 1 && type <= 6)
		{
			switch(type - 1)
			{
			// Tab 1 uses the fame list. While it is not cached, only the request is sent, and no
			// redraw happens in this method.
			case 0: //명예의 전당
				{
					if(mFameList == null)
					{
						CSRankManager.Instance.RequestACCRankList();
					}
					else
					{
						RefreshGrid();
					}
				}
				break;
				
			case 1: //자유전
				{
					// Tab 2 uses the free-war list, requested through CSGamePacket.
					if (mFreewarList == null)
					{
						TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_FREEWAR_ONBOARD_BIN_VAR0();
					}
					else
					{
						RefreshGrid();
					}
				}
				break;
			case 2: //혼돈의 수호전
				{
					// Tab 3 uses the chaos guild list, requested through CSRankManager.
					if (mChaosList == null)
					{
						CSRankManager.Instance.RequestChaosRankList();
					}
					else
					{
						RefreshGrid();
					}
				}
				break;
			case 3: //레이드
				{
					// Tab 4 uses the raid list, requested through CSRaidInfo.
					if (mRaidList == null)
					{
						CSRaidInfo.Instance.RequestRankList();
					}
					else
					{
						RefreshGrid();
					}
				}
				break;
			case 4: //PVP
				{
					if (mDuelList == null)
					{
						// Tab 5 (PVP) sets RankUpdateIndex to 0 before asking for the rank list.
						CSRankManager.Instance.RankUpdateIndex = 0;
						TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_RANK_LIST_PAR1();
					}
					else
					{
						RefreshGrid();
					}
				}
				break;
			case 5: //share freewar
				{
					if (mShareFreewarList == null)
					{
						// Tab 6 starts the shared free-war ranking request with argument 0.
						TSingleton<CSGamePacket>.Instance.PCCOMMAND_CG_REQ_SHAREFREEWAR_RANKING_START_VAR1(0);
					}
					else
					{
						RefreshGrid();
					}
				}
				break;

			default:
				break;
			}
		}
	}

	/// <summary>
	/// Wraps text in an NGUI color tag closed by [-]. The local player's row gets one tag, members
	/// of the local player's guild get another, and everyone else gets COLOR_HEX_BLACK.
	/// </summary>
	string SetLabelColor(long keyValue, string text)
	{
		string str = string.Empty;

		if(CSPlayer.Instance.GetMyAID() == keyValue)
		{
			str += "[14DD22FF]";
		}
		else
		{
			long nMyGuildID	= LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
			long nGuildID	= LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(keyValue);

			// A local guild ID of 0 is tested before the equality check, so a row whose guild ID
			// is also 0 is not treated as a guild-mate.
			if(nMyGuildID == 0)
			{
				str += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
			}
			else if(nMyGuildID == nGuildID)
			{
				str += "[4BDBD9FF]";
			}
			else
			{
				str += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
			}
		}

		str += text;
		str += "[-]";
		
		return str;
	}
	
	void SetLabelEffect(GameObject labelObj, long keyValue)
	{
		string str				= string.Empty;
		
		bool bEffect			= false;
		
		// The outline marks the same rows that SetLabelColor tints: the local player and, when the
		// local guild ID is non-zero, members of that guild. Other rows get None explicitly, so a
		// label filled again for another row loses any previous outline.
		if(CSPlayer.Instance.GetMyAID() == keyValue)
		{
			bEffect				= true;
		}
		else
		{
			long nMyGuildID		= LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
			long nGuildID		= LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(keyValue);
			
			if(nMyGuildID != 0 && nMyGuildID == nGuildID)
			{
				bEffect			= true;
			}
		}
		
		UILabel label			= labelObj.GetComponent<UILabel>();
		
		// Objects without a UILabel, such as image cells, are left unchanged.
		if(label)
		{
			if(bEffect)
			{
				label.effectStyle	= UILabel.Effect.Outline;
			}
			else
			{
				label.effectStyle	= UILabel.Effect.None;
			}
		}
	}
	
	/// <summary>
	/// Guild variant for rows keyed by guild ID: keyValue is compared directly with the local guild
	/// ID. The local guild gets the tag that SetLabelColor uses for the local player's own row, and
	/// a local guild ID of 0 never matches.
	/// </summary>
	string SetLabelColorByGuild(long keyValue, string text)
	{
		string str = string.Empty;

		long nMyGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
		long nGuildID = keyValue;

		if (nMyGuildID == 0)
		{
			str += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
		}
		else if (nMyGuildID == nGuildID)
		{
			str += "[14DD22FF]";
		}
		else
		{
			str += "[" + CSReadOnly.COLOR_HEX_BLACK + "]";
		}

		str += text;
		str += "[-]";

		return str;
	}

	/// <summary>
	/// Guild variant of SetLabelEffect: the outline appears only on the local guild's row, and only
	/// when the local guild ID is non-zero.
	/// </summary>
	void SetLabelEffectByGuild(GameObject labelObj, long keyValue)
	{
		string str = string.Empty;

		bool bEffect = false;

		long nMyGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
		long nGuildID = keyValue;

		if (nMyGuildID != 0 && nMyGuildID == nGuildID)
		{
			bEffect = true;
		}

		UILabel label = labelObj.GetComponent<UILabel>();

		if (label)
		{
			if (bEffect)
			{
				label.effectStyle = UILabel.Effect.Outline;
			}
			else
			{
				label.effectStyle = UILabel.Effect.None;
			}
		}
	}

	/// <summary>
	/// Redraws the tab stored in mCurrTab from its cached list, using the same header and list
	/// switching as a tab change.
	/// </summary>
	public void RefreshGrid()
	{
		RefreshGrid(mCurrTab);
	}

	/// <summary>
	/// Sets the localized title and opens the default top HUD for this screen.
	/// </summary>
	public void InitUI()
	{
		string title = CSUtils.GetLocalString("CSG20_1__1");
		SetTitle(title);
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
	}
}
