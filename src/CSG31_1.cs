/*
 * Runs a raid screen built from named NGUI controls. InitUIManager binds each control name to a
 * callback that returns either a text or a sprite name, with the kind reported in resultType, and
 * it wires the buttons and the six tab toggles. Picking a tab stores it in mCurrentTab and calls
 * RefreshGrid, which shows only the header and list whose child index equals the TableType value,
 * then asks UIPrefabManager to update a grid by a name that matches one of the branches in
 * UpdateGridControls. Those branches fill rows with keys taken from CSRaidInfo lists. On the State
 * tab a boss list is built instead, and selecting a boss row passes its raid id to
 * RefreshBossInfo. Row callbacks read the row key from keyValue, a second key from KeyVar and a
 * position value from xxxPar[0], and they colour names and numbers by how they relate to the local
 * player's guild.
 */
using System.Collections.Generic;

using UnityEngine;

using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// Screen controller on top of CSHUDController. It sets no text directly: every label and sprite
/// comes from the callbacks registered in InitUIManager, and each one returns a string and says in
/// resultType whether it is a localized text or an image name.
/// </summary>
public class CSG31_1 : CSHUDController
{

	/// <summary>
	/// Each value's integer is used in two places: it is the parameter each tab toggle sends to
	/// OnChangeTab, and it is the child index RefreshGrid activates under both the column group and
	/// the list. State is 0 and Reward is 5, so the order here must stay the same as the child
	/// order in the prefab.
	/// </summary>
	public enum TableType
	{
		State,GRank,Member,PRank,NRank,Reward
	}

	/// <summary>
	/// The selected tab. It starts on State. RefreshGrid() reads it to choose which table to show,
	/// and Onxxx_TipLabel reads it to choose the tip text.
	/// </summary>
	TableType mCurrentTab = TableType.State;

	////////////////////////////////////////////////
	protected override void OnDestroy()
	{
		// Release runs when the screen object is destroyed.
		Release();
	}

	////////////////////////////////////////////////
	protected override void InitUIManager()
	{
		// Base initialisation runs first; every Add below then binds one more control name to its
		// content callback.
		base.InitUIManager();

		////////////////////////////////////////////////
		//g31_1
		SpecialControlHandler.Add("g31_1_1_1_Title", Onxxx_TitleLabel);

		// The handler index runs opposite to the slot index in the control name: handlers ending
		// in 0 fill slot 0_2, handlers ending in 2 fill slot 0_0. The plus buttons in
		// InitButtonHandler are wired by slot, so a change to one side must be matched on the
		// other.
		SpecialControlHandler.Add("g31_1_1_2_0_2_1_Icon", Onxxx_ResourceIcon0);
		SpecialControlHandler.Add("g31_1_1_2_0_2_2_Label", Onxxx_ResourceLabel0);
		SpecialControlHandler.Add("g31_1_1_2_0_1_1_Icon", Onxxx_ResourceIcon1);
		SpecialControlHandler.Add("g31_1_1_2_0_1_2_Label", Onxxx_ResourceLabel1);
		SpecialControlHandler.Add("g31_1_1_2_0_0_1_Icon", Onxxx_ResourceIcon2);
		SpecialControlHandler.Add("g31_1_1_2_0_0_2_Label", Onxxx_ResourceLabel2);

		// Each tab is registered under two names, _1_Name and _2_Name, and both point to the same
		// callback, so the tab shows the same text in either of its two child labels.
		SpecialControlHandler.Add("g31_1_2_0_0_1_Name",Onxxx_TabLabel0);
		SpecialControlHandler.Add("g31_1_2_0_1_1_Name",Onxxx_TabLabel1);
		SpecialControlHandler.Add("g31_1_2_0_2_1_Name",Onxxx_TabLabel2);
		SpecialControlHandler.Add("g31_1_2_0_3_1_Name",Onxxx_TabLabel3);
		SpecialControlHandler.Add("g31_1_2_0_4_1_Name",Onxxx_TabLabel4);
		SpecialControlHandler.Add("g31_1_2_0_5_1_Name",Onxxx_TabLabel5);
		SpecialControlHandler.Add("g31_1_2_0_0_2_Name",Onxxx_TabLabel0);
		SpecialControlHandler.Add("g31_1_2_0_1_2_Name",Onxxx_TabLabel1);
		SpecialControlHandler.Add("g31_1_2_0_2_2_Name",Onxxx_TabLabel2);
		SpecialControlHandler.Add("g31_1_2_0_3_2_Name",Onxxx_TabLabel3);
		SpecialControlHandler.Add("g31_1_2_0_4_2_Name",Onxxx_TabLabel4);
		SpecialControlHandler.Add("g31_1_2_0_5_2_Name",Onxxx_TabLabel5);
		
		// Title of the boss panel, which RefreshGrid shows only on the State tab.
		SpecialControlHandler.Add("g31_1_2_3_0_0_Label", Onxxx_BossInfoTitleLabel);
		
		// Header controls of the selected boss. Their keyValue is the raid id that RefreshBossInfo
		// sends when a boss row is chosen; without a positive id most of them return an empty
		// string.
		SpecialControlHandler.Add("g31_1_2_3_1_1_1_Icon",Onxxx_RaidBossIcon);
		SpecialControlHandler.Add("g31_1_2_3_1_1_2_Result",Onxxx_RaidBossResult);
		SpecialControlHandler.Add("g31_1_2_3_1_2_Level",Onxxx_RaidBossLevel);
		SpecialControlHandler.Add("g31_1_2_3_1_3_Name",Onxxx_RaidBossName);
		SpecialControlHandler.Add("g31_1_2_3_1_4_Summoner",Onxxx_RaidBossSummoner);
		SpecialControlHandler.Add("g31_1_2_3_1_5_Time",Onxxx_RaidBossSummonTime);
		SpecialControlHandler.Add("g31_1_2_3_1_6_Last",Onxxx_RaidBossLast);
		
		// Boss list rows reuse the header callbacks, so a change to Onxxx_RaidBossIcon, Level,
		// Name or Result affects both the header and every row. The row's clear mark uses the same
		// callback as the header result icon.
		SpecialControlHandler.Add("g31_1_2_3_2_0_0_0_1_1_Icon",Onxxx_RaidBossIcon);
		SpecialControlHandler.Add("g31_1_2_3_2_0_0_0_2_Level",Onxxx_RaidBossLevel);
		SpecialControlHandler.Add("g31_1_2_3_2_0_0_0_3_Name",Onxxx_RaidBossName);
		SpecialControlHandler.Add("g31_1_2_3_2_0_0_0_4_ClearIcon",Onxxx_RaidBossResult);
		
		// State table: the column headers, then the row cells. Rows come from the StateGrid branch
		// of UpdateGridControls, where keyValue is a player id and KeyVar is the raid id, which
		// the try and point cells need.
		SpecialControlHandler.Add("g31_1_2_1_0_0_0_0_Name", Onxxx_RankColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_0_0_1_Name", Onxxx_NameColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_0_0_2_Name", Onxxx_LevelColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_0_0_3_Name", Onxxx_TryColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_0_0_4_Name", Onxxx_AccumDmgColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_1_0_0_1_Rank",Onxxx_RaidBossRank);
		SpecialControlHandler.Add("g31_1_2_1_1_0_0_2_Name",Onxxx_PlayerName);
		SpecialControlHandler.Add("g31_1_2_1_1_0_0_3_Level",Onxxx_PlayerLevel);
		SpecialControlHandler.Add("g31_1_2_1_1_0_0_4_Try",Onxxx_RaidBossTry);
		SpecialControlHandler.Add("g31_1_2_1_1_0_0_5_Point",Onxxx_RaidBossPoint);
		SpecialControlHandler.Add("g31_1_2_1_1_0_0_6_BG",Onxxx_g31_1_2_1_1_0_0_6_BG);

		// GRank table. Here every row key is a guild id, so the cells colour themselves with
		// GetLabelColor_GuildID instead of the player-based colouring.
		SpecialControlHandler.Add("g31_1_2_1_0_1_3_0_Name", Onxxx_RankColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_1_3_1_Name", Onxxx_GNameColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_1_3_2_Name", Onxxx_LevelColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_1_3_3_Name", Onxxx_MasterNameColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_1_3_4_Name", Onxxx_LastBossColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_1_3_5_Name", Onxxx_AccumDmgColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_1_1_0_1_Rank",Onxxx_GuildRank);
		SpecialControlHandler.Add("g31_1_2_1_1_1_0_2_GuildName",Onxxx_GuildName);
		SpecialControlHandler.Add("g31_1_2_1_1_1_0_3_Level",Onxxx_GuildLevel);
		SpecialControlHandler.Add("g31_1_2_1_1_1_0_4_MasterName",Onxxx_MasterName);
		SpecialControlHandler.Add("g31_1_2_1_1_1_0_5_Best",Onxxx_GuildBestStep);
		SpecialControlHandler.Add("g31_1_2_1_1_1_0_6_Point",Onxxx_RankedGuildPoint);
		SpecialControlHandler.Add("g31_1_2_1_1_1_0_7_BG",Onxxx_g31_1_2_1_1_1_0_7_BG);
		
		// Member table. Rows are keyed by player id and read the player's stats through
		// GetmyGuildRaidInfoByAID, so they need no raid id.
		SpecialControlHandler.Add("g31_1_2_1_0_2_0_0_Name", Onxxx_RankColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_2_0_1_Name", Onxxx_NameColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_2_0_2_Name", Onxxx_LevelColumnLabel);		
		SpecialControlHandler.Add("g31_1_2_1_0_2_0_3_Name", Onxxx_DutyColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_2_0_4_Name", Onxxx_TryColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_2_0_5_Name", Onxxx_AccumDmgColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_1_2_0_1_Rank",Onxxx_MemberRank);
		SpecialControlHandler.Add("g31_1_2_1_1_2_0_2_Name",Onxxx_PlayerName);
		SpecialControlHandler.Add("g31_1_2_1_1_2_0_3_Level",Onxxx_PlayerLevel);
		SpecialControlHandler.Add("g31_1_2_1_1_2_0_4_Duty",Onxxx_PlayerDuty);
		SpecialControlHandler.Add("g31_1_2_1_1_2_0_5_Try",Onxxx_MemberTryCount);
		SpecialControlHandler.Add("g31_1_2_1_1_2_0_6_Point",Onxxx_MemberDealPoint);
		SpecialControlHandler.Add("g31_1_2_1_1_2_0_7_BG",Onxxx_g31_1_2_1_1_2_0_7_BG);

		// PRank table. Shared column callbacks such as Onxxx_RankColumnLabel are registered again
		// under this table's own header names.
		SpecialControlHandler.Add("g31_1_2_1_0_3_2_0_Name", Onxxx_RankColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_3_2_1_Name", Onxxx_NameColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_3_2_2_Name", Onxxx_LevelColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_3_2_3_Name", Onxxx_GNameColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_3_2_4_Name", Onxxx_AccumDmgColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_1_3_0_1_Rank", Onxxx_PlayerRank);
		SpecialControlHandler.Add("g31_1_2_1_1_3_0_2_Name", Onxxx_PlayerName);
		SpecialControlHandler.Add("g31_1_2_1_1_3_0_3_Level", Onxxx_PlayerLevel);
		SpecialControlHandler.Add("g31_1_2_1_1_3_0_4_GuildName", Onxxx_PlayerGuildName);
		SpecialControlHandler.Add("g31_1_2_1_1_3_0_5_Point", Onxxx_RankedPlayerPoint);
		SpecialControlHandler.Add("g31_1_2_1_1_3_0_6_BG", Onxxx_g31_1_2_1_1_3_0_6_BG);
		
		// NRank table. It matches the PRank layout except for the last column, whose header and
		// values come from the nuking callbacks.
		SpecialControlHandler.Add("g31_1_2_1_0_4_2_0_Name", Onxxx_RankColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_4_2_1_Name", Onxxx_NameColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_4_2_2_Name", Onxxx_LevelColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_4_2_3_Name", Onxxx_GNameColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_0_4_2_4_Name", Onxxx_NukingDmgColumnLabel);
		SpecialControlHandler.Add("g31_1_2_1_1_4_0_1_Rank", Onxxx_PlayerRank);
		SpecialControlHandler.Add("g31_1_2_1_1_4_0_2_Name", Onxxx_PlayerName);
		SpecialControlHandler.Add("g31_1_2_1_1_4_0_3_Level", Onxxx_PlayerLevel);
		SpecialControlHandler.Add("g31_1_2_1_1_4_0_4_GuildName", Onxxx_PlayerGuildName);
		SpecialControlHandler.Add("g31_1_2_1_1_4_0_5_Point", Onxxx_RankedNukingPoint);
		SpecialControlHandler.Add("g31_1_2_1_1_4_0_6_BG", Onxxx_g31_1_2_1_1_4_0_6_BG);
		
		// Column headers of the Reward tab.
		SpecialControlHandler.Add("g31_1_2_1_0_5_0_0_Name", Onxxx_g31_1_2_1_0_5_0_0_Name);
		SpecialControlHandler.Add("g31_1_2_1_0_5_1_0_Name", Onxxx_g31_1_2_1_0_5_1_0_Name);
		
		// Section titles of the first reward block.
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_0_Label", Onxxx_g31_1_2_1_1_5_0_0_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_1_0_Label", Onxxx_g31_1_2_1_1_5_0_1_0_Label);
		
		// Icons for six single-slot reward rows. Each wrapper passes a fixed RaidReward row id
		// from 101 to 106 with slot index 1.
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_0_0_1_Icon", Onxxx_g31_1_2_1_1_5_0_2_0_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_1_0_1_Icon", Onxxx_g31_1_2_1_1_5_0_2_1_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_2_0_1_Icon", Onxxx_g31_1_2_1_1_5_0_2_2_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_3_0_1_Icon", Onxxx_g31_1_2_1_1_5_0_2_3_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_4_0_1_Icon", Onxxx_g31_1_2_1_1_5_0_2_4_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_5_0_1_Icon", Onxxx_g31_1_2_1_1_5_0_2_5_0_1_Icon);

		// Amounts for the same six rows, read from slot 1 of rows 101 to 106.
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_0_0_2_Label", Onxxx_g31_1_2_1_1_5_0_2_0_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_1_0_2_Label", Onxxx_g31_1_2_1_1_5_0_2_1_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_2_0_2_Label", Onxxx_g31_1_2_1_1_5_0_2_2_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_3_0_2_Label", Onxxx_g31_1_2_1_1_5_0_2_3_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_4_0_2_Label", Onxxx_g31_1_2_1_1_5_0_2_4_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_5_0_2_Label", Onxxx_g31_1_2_1_1_5_0_2_5_0_2_Label);

		// Rank range captions for rows 101 to 106.
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_0_1_Label", Onxxx_g31_1_2_1_1_5_0_2_0_1_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_1_1_Label", Onxxx_g31_1_2_1_1_5_0_2_1_1_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_2_1_Label", Onxxx_g31_1_2_1_1_5_0_2_2_1_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_3_1_Label", Onxxx_g31_1_2_1_1_5_0_2_3_1_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_4_1_Label", Onxxx_g31_1_2_1_1_5_0_2_4_1_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_2_5_1_Label", Onxxx_g31_1_2_1_1_5_0_2_5_1_Label);
		
		// Text labels whose content is fixed localized strings.
		SpecialControlHandler.Add("g31_1_2_1_1_5_0_3_0_Label", Onxxx_g31_1_2_1_1_5_0_3_0_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_0_Label", Onxxx_g31_1_2_1_1_5_1_0_Label);
		
		// Caption of the second reward block.
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_1_2_Label", Onxxx_g31_1_2_1_1_5_1_1_2_Label);
		
		// Seven groups follow, one per RaidReward row from 1 to 7. Each group has three slots with
		// an icon, an amount and a grade, plus one rank caption. The third number in each control
		// name is the row minus one, and the fourth number is the slot minus one.
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_0_0_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_0_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_0_1_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_0_1_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_0_2_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_0_2_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_0_0_2_Label", Onxxx_g31_1_2_1_1_5_1_2_0_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_0_1_2_Label", Onxxx_g31_1_2_1_1_5_1_2_0_1_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_0_2_2_Label", Onxxx_g31_1_2_1_1_5_1_2_0_2_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_0_0_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_0_0_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_0_1_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_0_1_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_0_2_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_0_2_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_0_3_Label", Onxxx_g31_1_2_1_1_5_1_2_0_3_Label);
		
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_1_0_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_1_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_1_1_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_1_1_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_1_2_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_1_2_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_1_0_2_Label", Onxxx_g31_1_2_1_1_5_1_2_1_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_1_1_2_Label", Onxxx_g31_1_2_1_1_5_1_2_1_1_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_1_2_2_Label", Onxxx_g31_1_2_1_1_5_1_2_1_2_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_1_0_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_1_0_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_1_1_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_1_1_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_1_2_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_1_2_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_1_3_Label", Onxxx_g31_1_2_1_1_5_1_2_1_3_Label);
		
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_2_0_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_2_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_2_1_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_2_1_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_2_2_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_2_2_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_2_0_2_Label", Onxxx_g31_1_2_1_1_5_1_2_2_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_2_1_2_Label", Onxxx_g31_1_2_1_1_5_1_2_2_1_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_2_2_2_Label", Onxxx_g31_1_2_1_1_5_1_2_2_2_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_2_0_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_2_0_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_2_1_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_2_1_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_2_2_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_2_2_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_2_3_Label", Onxxx_g31_1_2_1_1_5_1_2_2_3_Label);
		
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_3_0_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_3_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_3_1_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_3_1_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_3_2_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_3_2_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_3_0_2_Label", Onxxx_g31_1_2_1_1_5_1_2_3_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_3_1_2_Label", Onxxx_g31_1_2_1_1_5_1_2_3_1_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_3_2_2_Label", Onxxx_g31_1_2_1_1_5_1_2_3_2_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_3_0_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_3_0_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_3_1_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_3_1_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_3_2_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_3_2_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_3_3_Label", Onxxx_g31_1_2_1_1_5_1_2_3_3_Label);
		
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_4_0_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_4_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_4_1_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_4_1_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_4_2_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_4_2_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_4_0_2_Label", Onxxx_g31_1_2_1_1_5_1_2_4_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_4_1_2_Label", Onxxx_g31_1_2_1_1_5_1_2_4_1_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_4_2_2_Label", Onxxx_g31_1_2_1_1_5_1_2_4_2_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_4_0_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_4_0_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_4_1_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_4_1_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_4_2_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_4_2_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_4_3_Label", Onxxx_g31_1_2_1_1_5_1_2_4_3_Label);
		
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_5_0_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_5_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_5_1_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_5_1_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_5_2_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_5_2_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_5_0_2_Label", Onxxx_g31_1_2_1_1_5_1_2_5_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_5_1_2_Label", Onxxx_g31_1_2_1_1_5_1_2_5_1_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_5_2_2_Label", Onxxx_g31_1_2_1_1_5_1_2_5_2_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_5_0_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_5_0_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_5_1_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_5_1_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_5_2_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_5_2_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_5_3_Label", Onxxx_g31_1_2_1_1_5_1_2_5_3_Label);
		
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_6_0_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_6_0_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_6_1_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_6_1_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_6_2_1_Icon", Onxxx_g31_1_2_1_1_5_1_2_6_2_1_Icon);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_6_0_2_Label", Onxxx_g31_1_2_1_1_5_1_2_6_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_6_1_2_Label", Onxxx_g31_1_2_1_1_5_1_2_6_1_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_6_2_2_Label", Onxxx_g31_1_2_1_1_5_1_2_6_2_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_6_0_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_6_0_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_6_1_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_6_1_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_6_2_3_Grade", Onxxx_g31_1_2_1_1_5_1_2_6_2_3_Grade);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_2_6_3_Label", Onxxx_g31_1_2_1_1_5_1_2_6_3_Label);
		
		// Caption above the third reward block.
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_3_1_Label", Onxxx_g31_1_2_1_1_5_1_3_1_Label);
		
		// Rank captions for seven rows keyed 201 to 207.
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_0_0_Label", Onxxx_g31_1_2_1_1_5_1_4_0_0_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_1_0_Label", Onxxx_g31_1_2_1_1_5_1_4_1_0_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_2_0_Label", Onxxx_g31_1_2_1_1_5_1_4_2_0_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_3_0_Label", Onxxx_g31_1_2_1_1_5_1_4_3_0_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_4_0_Label", Onxxx_g31_1_2_1_1_5_1_4_4_0_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_5_0_Label", Onxxx_g31_1_2_1_1_5_1_4_5_0_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_6_0_Label", Onxxx_g31_1_2_1_1_5_1_4_6_0_Label);
		
		// Icons for the same rows 201 to 207, each read from reward slot 1.
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_0_1_Sprite", Onxxx_g31_1_2_1_1_5_1_4_0_1_Sprite);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_1_1_Sprite", Onxxx_g31_1_2_1_1_5_1_4_1_1_Sprite);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_2_1_Sprite", Onxxx_g31_1_2_1_1_5_1_4_2_1_Sprite);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_3_1_Sprite", Onxxx_g31_1_2_1_1_5_1_4_3_1_Sprite);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_4_1_Sprite", Onxxx_g31_1_2_1_1_5_1_4_4_1_Sprite);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_5_1_Sprite", Onxxx_g31_1_2_1_1_5_1_4_5_1_Sprite);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_6_1_Sprite", Onxxx_g31_1_2_1_1_5_1_4_6_1_Sprite);
		
		// Amounts for rows 201 to 207, each read from slot 1.
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_0_2_Label", Onxxx_g31_1_2_1_1_5_1_4_0_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_1_2_Label", Onxxx_g31_1_2_1_1_5_1_4_1_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_2_2_Label", Onxxx_g31_1_2_1_1_5_1_4_2_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_3_2_Label", Onxxx_g31_1_2_1_1_5_1_4_3_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_4_2_Label", Onxxx_g31_1_2_1_1_5_1_4_4_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_5_2_Label", Onxxx_g31_1_2_1_1_5_1_4_5_2_Label);
		SpecialControlHandler.Add("g31_1_2_1_1_5_1_4_6_2_Label", Onxxx_g31_1_2_1_1_5_1_4_6_2_Label);
				
		// Info panel that RefreshGrid shows on every tab except State. It holds the local guild's
		// and player's standings, read from the same lists the ranking grids use.
		SpecialControlHandler.Add("g31_1_2_2_0_0_Label", Onxxx_RaidInfoTitle);
		SpecialControlHandler.Add("g31_1_2_2_1_1_Name", Onxxx_GuildInfoTitle);
		SpecialControlHandler.Add("g31_1_2_2_1_2_0_Name", Onxxx_GuildRankLabel);
		SpecialControlHandler.Add("g31_1_2_2_1_3_0_Name", Onxxx_GuildAccumDmgLabel);
		SpecialControlHandler.Add("g31_1_2_2_1_2_1_Value", Onxxx_MyGuildRank);
		SpecialControlHandler.Add("g31_1_2_2_1_3_1_Value", Onxxx_MyGuildAccumDmg);
		SpecialControlHandler.Add("g31_1_2_2_2_1_Name", Onxxx_GuildRaidTitle);
		SpecialControlHandler.Add("g31_1_2_2_2_2_0_Name", Onxxx_GuildRaidBestLabel);
		SpecialControlHandler.Add("g31_1_2_2_2_3_0_Name", Onxxx_GuildRaidBestAccumLabel);
		SpecialControlHandler.Add("g31_1_2_2_2_2_1_Value", Onxxx_GuildRaidBest);
		SpecialControlHandler.Add("g31_1_2_2_2_3_1_Value", Onxxx_GuildRaidBestMember);
		SpecialControlHandler.Add("g31_1_2_2_2_3_2_Value", Onxxx_GuildRaidBestAccum);
		SpecialControlHandler.Add("g31_1_2_2_3_1_Name", Onxxx_MyRaidInfoTitle);
		SpecialControlHandler.Add("g31_1_2_2_3_2_0_Name", Onxxx_MyRaidPRankLabel);
		SpecialControlHandler.Add("g31_1_2_2_3_3_0_Name", Onxxx_MyRaidNRankLabel);
		SpecialControlHandler.Add("g31_1_2_2_3_4_0_Name", Onxxx_MyRaidNukingLabel);
		SpecialControlHandler.Add("g31_1_2_2_3_2_1_Value", Onxxx_MyRaidPRank);
		SpecialControlHandler.Add("g31_1_2_2_3_3_1_Value", Onxxx_MyRaidNRank);
		SpecialControlHandler.Add("g31_1_2_2_3_4_1_Value", Onxxx_MyRaidNukingDmg);
		
		// The tip label's text depends on mCurrentTab. OnChangeTab sends an update message to this
		// control after it switches tabs.
		SpecialControlHandler.Add("g31_1_2_1_3_TipLabel", Onxxx_TipLabel);
		
		// The summon button caption and the item cost shown beside it.
		SpecialControlHandler.Add("g31_1_2_4_0_Label", Onxxx_SummonBtnLabel);
		SpecialControlHandler.Add("g31_1_2_4_2_Count", Onxxx_SummonItemCount);
		
		SpecialControlHandler.Add("g31_1_2_5_1_Label", Onxxx_SummonItemOwned);

		// Buttons and toggles are wired only after all content callbacks have been added.
		InitButtonHandler();
		InitToggleHandler();
	}

	/// <summary>
	/// Binds buttons to handler methods by name string. The optional third argument goes to the
	/// handler as its parameter.
	/// </summary>
	private void InitButtonHandler()
	{
		EventButtonAdder("g31_1_1_0_BackBtn", "OnClickBackBtn");  // Back button.
		EventButtonAdder("g31_1_2_4_SummonBtn", "OnClickSummonBtn");
		
		// Each plus button passes its own integer to OnClickMoneyPlus. The button slots 0_0, 0_1
		// and 0_2 sit beside the labels that show gold, silver and GetString_AllOrder, in that
		// order.
		EventButtonAdder("g31_1_1_2_0_0_3_Btn", "OnClickMoneyPlus", 100);    // 골드 충전.
		EventButtonAdder("g31_1_1_2_0_1_3_Btn", "OnClickMoneyPlus", 20);    // 실버
		EventButtonAdder("g31_1_1_2_0_2_3_Btn", "OnClickMoneyPlus", 40);    // 보물
		
		EventButtonAdder("g31_1_1_2_3_ChatBtn", "OnClickChatting");         // 채팅버튼.
		EventButtonAdder("g31_1_1_2_2_OptionBtn", "OnClickOption");         // 옵션버튼.
		EventButtonAdder("g31_1_1_2_1_MessageBtn", "OnClickMail");          // 메일함.
	}

	/// <summary>
	/// Each tab toggle sends its TableType value as an int. OnChangeTab casts that int back into
	/// mCurrentTab.
	/// </summary>
	protected void InitToggleHandler()
	{
		EventToggleAdder("g31_1_2_0_0_Tab", "OnChangeTab", (int)TableType.State);
		EventToggleAdder("g31_1_2_0_1_Tab", "OnChangeTab", (int)TableType.GRank);
		EventToggleAdder("g31_1_2_0_2_Tab", "OnChangeTab", (int)TableType.Member);
		EventToggleAdder("g31_1_2_0_3_Tab", "OnChangeTab", (int)TableType.PRank);
		EventToggleAdder("g31_1_2_0_4_Tab", "OnChangeTab", (int)TableType.NRank);
		EventToggleAdder("g31_1_2_0_5_Tab", "OnChangeTab", (int)TableType.Reward);
	}

	/// <summary>
	/// Runs when a row toggle in a grid changes. When a selected row carries a positive key, it
	/// loads that raid's details through RefreshBossInfo.
	/// </summary>
	protected override void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		base.ToggleEventHandlerOnlyGrid(a_Param, a_GO);
	
		// Grid toggles fire both when a row is deselected and when it is selected; only the newly
		// selected one, with value true, continues.
		if (a_GO != null)
		{
			UIToggle gridToggle = a_GO.GetComponent<UIToggle>();
			if (gridToggle != null && gridToggle.value == true)
			{
				// The row's data is looked up by the toggle object's name. The stored key is the
				// raid id that the boss grid branch put into SortingData2.KeyValue.
				UIContents uiContents = GetUIContents(gridToggle.name);
				if (uiContents != null)
				{
					// A key of 0 or less means the row has no raid attached, and nothing is
					// refreshed.
					long keyVar = uiContents.GetKeyValue();
					if(keyVar > 0)
						RefreshBossInfo(keyVar);
				}
			}
		}
	}

	/// <summary>
	/// Fills grids by name once the base update has run. Every branch clears the builder's data
	/// with InitDataWithoutDelete, adds one SortingData2 per list entry and builds the table. A
	/// grid name matched by no branch, such as the Reward list, gets no rows from this method.
	/// </summary>
	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);

		// The boss list shown on the State tab. Each row key is a raid id from
		// GetMyGuildRaidInfoList.
		if (a_GO.name == "g31_1_2_3_2_0_0_Grid")
			{
			a_GridBuilder.InitDataWithoutDelete(this);
			List<long> list = CSRaidInfo.Instance.GetMyGuildRaidInfoList();
			for (int i = 0; i < list.Count; ++i)
			{
				SortingData2 sortingData = new SortingData2();
				// Only KeyValue is set here, so boss rows carry no rank. The boss callbacks look
				// up everything else from the raid id.
				sortingData.KeyValue = list[i];

				a_GridBuilder.AddData(i, sortingData);
			}

			a_GridBuilder.AddMakeTable(this, true);

			// Scrolls back to the start so that the rebuilt list shows its first row.
			UIScrollView scrollView = a_GridBuilder.GetComponentInParent<UIScrollView>();
			scrollView.ResetPosition();

			// Tries to load the first boss's details straight away. The handler acts only if that
			// row's toggle value is already true, so this call does not turn the toggle on by
			// itself.
			GameObject go = a_GridBuilder.GetChild(0);
			if (go != null)
			{
				UIToggle toggle = go.GetComponentInChildren<UIToggle>();
				if (toggle != null)
				{
					ToggleEventHandlerOnlyGrid(0, toggle.gameObject);
				}
			}
		}

		else if (a_GO.name == "g31_1_2_1_1_0_StateGrid")  // State
		{
			// Per-player results for one raid. a_KeyValue is the raid id, which RefreshBossInfo
			// passes to UpdateGrid.
			a_GridBuilder.InitDataWithoutDelete(this);
			
			CSRaidInfo.MyGuildRaidInfo raidinfo = CSRaidInfo.Instance.GetGuildRaidInfo(a_KeyValue);
			// An unknown raid id leaves the grid cleared but not rebuilt.
			if (raidinfo != null)
			{
				// The list holds player ids; the try and point cells look each one up with the
				// raid id.
				List<long> list = raidinfo.GetMyGuildraidInfoUserDealPoint();
				
				for (int i = 0; i < list.Count; ++i)
				{

					SortingData2 sortingData = new SortingData2();
					// par1 is the 1-based row position, so the first player gets 1. VarName keeps
					// the raid id on each row next to the player id in KeyValue.
					sortingData.par1 = (i + 1);
					sortingData.VarName = a_KeyValue;
					sortingData.KeyValue = list[i];
					a_GridBuilder.AddData(i, sortingData);
				}

				a_GridBuilder.AddMakeTable(this, false);
			}
		}
		else if (a_GO.name == "g31_1_2_1_1_1_GRankGrid")  // g rank
		{
			// Guild ranking. The row position is the rank, and each key is a guild id from
			// GetRaidGuildInfoList.
			a_GridBuilder.InitDataWithoutDelete(this);

			List<long> list = CSRaidInfo.Instance.GetRaidGuildInfoList();
			for (int i = 0; i < list.Count; ++i)
			{
				SortingData2 sortingData = new SortingData2();
				// The position is i + 1. Onxxx_MyGuildRank uses the same list index plus one, so
				// both places show the same rank for a guild.
				sortingData.par1 = (i + 1);
				sortingData.KeyValue = list[i];
				a_GridBuilder.AddData(i, sortingData);
			}

			a_GridBuilder.AddMakeTable(this, false);
		}
		else if (a_GO.name == "g31_1_2_1_1_2_MemberGrid")  // member
		{
			// Member list. Each key is a player id from GetMyGuildRaidInfoByAIDList.
			a_GridBuilder.InitDataWithoutDelete(this);

			List<long> list = CSRaidInfo.Instance.GetMyGuildRaidInfoByAIDList();
			for (int i = 0; i < list.Count; ++i)
			{
				SortingData2 sortingData = new SortingData2();
				sortingData.par1 = (i + 1);
				sortingData.KeyValue = list[i];
				a_GridBuilder.AddData(i, sortingData);
			}

			a_GridBuilder.AddMakeTable(this, false);
		}
		else if (a_GO.name == "g31_1_2_1_1_3_PRankGrid")  // p rank
		{
			// PRank list. Keys are player ids from GetRaidPersonalInfoList, the same list
			// Onxxx_MyRaidPRank searches.
			a_GridBuilder.InitDataWithoutDelete(this);

			List<long> list = CSRaidInfo.Instance.GetRaidPersonalInfoList();
			for (int i = 0; i < list.Count; ++i)
			{
				SortingData2 sortingData = new SortingData2();
				sortingData.par1 = (i + 1);
				sortingData.KeyValue = list[i];
				a_GridBuilder.AddData(i, sortingData);
			}

			a_GridBuilder.AddMakeTable(this, false);
		}
		else if (a_GO.name == "g31_1_2_1_1_4_NRankGrid")  // n rank
		{
			// NRank list. Keys are player ids from GetRaidFirstDPPersonalOrderList, the same list
			// Onxxx_MyRaidNRank searches.
			a_GridBuilder.InitDataWithoutDelete(this);

			List<long> list = CSRaidInfo.Instance.GetRaidFirstDPPersonalOrderList();
			for (int i = 0; i < list.Count; ++i)
			{
				SortingData2 sortingData = new SortingData2();
				sortingData.par1 = (i + 1);
				sortingData.KeyValue = list[i];
				a_GridBuilder.AddData(i, sortingData);
			}

			a_GridBuilder.AddMakeTable(this, false);
		}
	}

	////////////////////////////////////////////////
	//
	void OnClickBackBtn()
	{
		// Passes the back button to the shared back handling of the base class.
		OnBackButton();
	}
	void OnClickSummonBtn()
	{
		// Sends the summon request with a fixed argument. The screen is not changed here.
		TSingleton<CSGamePacket>.Instance.RequestSummonRaid(12);
		
	}

	/// <summary>
	/// Tab toggle handler. a_Param is the TableType value set in InitToggleHandler.
	/// </summary>
	void OnChangeTab(int a_Param, GameObject a_GO)
	{
		if (a_GO != null)
		{

			UIToggle tabToggle = a_GO.GetComponent<UIToggle>();
			// Tabs fire for both the tab being left and the tab being entered; only the one
			// turning on is handled.
			if (tabToggle != null && tabToggle.value == true)
			{
				// The tab index is logged only in debug builds.
				if (CSUtils.IsDebug())
				{
					Debug.Log(a_Param + "tab");
				}
				// The tab is stored before RefreshGrid and before the tip message, because both
				// read mCurrentTab.
				mCurrentTab = (TableType)a_Param;
				RefreshGrid();
				// Asks the g31_1 prefab to update the tip label so that it shows the text for the
				// new tab.
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g31_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g31_1_2_1_3_TipLabel");
			}
		}
	}

	
	////////////////////////////////////////////////
	//
	private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Fixed localized text. StringName tells the caller the returned string is text to show
		// rather than a sprite name.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__1");
		return ReturnString;
	}

	private string Onxxx_ResourceIcon0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// ImageName marks the returned string as a sprite name. The name comes from a constant.
		resultType = ScriptNameType.ImageName;
		string ReturnString = string.Empty;
		ReturnString = CSReadOnly.DEF_NAME_UI_1010;
		return ReturnString;
	}
	
	private string Onxxx_ResourceLabel0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		// The text comes straight from the player object, with no formatting applied here.
		return CSPlayer.Instance.GetString_AllOrder();
	}
	
	
	private string Onxxx_ResourceIcon1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string ReturnString = string.Empty;
		ReturnString = CSReadOnly.DEF_NAME_UI_1011;
		return ReturnString;
	}
	
	private string Onxxx_ResourceLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Silver shown with grouping separators and no decimals. For example 1234567 becomes
		// "1,234,567"; the separator depends on the current culture.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		long silver = CSPlayer.Instance.GetMySilver();


		// A negative value leaves the label empty. Zero is still shown as "0".
		if (silver >= 0)
		{
			ReturnString = string.Format("{0:N0}", silver);
		}

		return ReturnString;
	}
	
	private string Onxxx_ResourceIcon2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string ReturnString = string.Empty;
		ReturnString = CSReadOnly.DEF_NAME_UI_1012;
		return ReturnString;
	}
	
	/// <summary>
	/// Gold follows the same rules as silver: grouped with no decimals, and empty when negative.
	/// </summary>
	private string Onxxx_ResourceLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		long gold = CSPlayer.Instance.GetMyGold();


		if (gold >= 0)
		{
			ReturnString = string.Format("{0:N0}", gold);
		}
		
		return ReturnString;
	}
	
	////////////////////////////////////////////////
	//

	private string Onxxx_TabLabel0(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Text of the first tab. The control names of both tab states point here.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__2");
		return ReturnString;
	}
	private string Onxxx_TabLabel1(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Text of the second tab.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__3");
		return ReturnString;
	}
	private string Onxxx_TabLabel2(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Text of the third tab.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__4");
		return ReturnString;
	}
	private string Onxxx_TabLabel3(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Text of the fourth tab.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__5");
		return ReturnString;
	}
	private string Onxxx_TabLabel4(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Text of the fifth tab.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__6");
		return ReturnString;
	}
	private string Onxxx_TabLabel5(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Text of the sixth, Reward, tab. Its key number does not follow the run used by the other
		// tabs.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__43");
		return ReturnString;
	}
	private string Onxxx_RankColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The rank column header, shared by all five ranking tables.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__7");
		return ReturnString;
	}
	private string Onxxx_NameColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The name column header, shared by the State, Member, PRank and NRank tables.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__8");
		return ReturnString;
	}	
	private string Onxxx_LevelColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The level column header, shared by all five tables.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__9");
		return ReturnString;
	}
	private string Onxxx_AccumDmgColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The accumulated damage header. NRank uses the nuking header instead.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__10");
		return ReturnString;
	}
	private string Onxxx_NukingDmgColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Header of the last NRank column, whose values come from Onxxx_RankedNukingPoint.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__11");

		return ReturnString;
	}
	private string Onxxx_LastBossColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Header of the GRank column filled by Onxxx_GuildBestStep.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__12");
		return ReturnString;
	}
	private string Onxxx_TryColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The try-count header of the State and Member tables.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__13");
		return ReturnString;
	}
	private string Onxxx_DutyColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The duty header of the Member table, filled by Onxxx_PlayerDuty.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__14");
		return ReturnString;
	}
	private string Onxxx_GNameColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The guild-name header, used by the GRank, PRank and NRank tables.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__15");
		return ReturnString;
	}
	private string Onxxx_MasterNameColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// The master-name header of the GRank table.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__16");
		return ReturnString;
	}
	private string Onxxx_TotalPointColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__17");
		return ReturnString;
	}
	
	private string Onxxx_BossInfoTitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Title text of the boss panel.
		resultType = ScriptNameType.StringName;
		string ReturnString = string.Empty;
		ReturnString = CSUtils.GetLocalString("CSG31_1__18");
		return ReturnString;
	}

	
	/// <summary>
	/// Returns a localized prefix followed by the name of the player stored as the raid's
	/// CallerAID. The label stays empty when the raid id is not positive or the raid is not found.
	/// </summary>
	private string Onxxx_RaidBossSummoner(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		if (keyValue > 0)
		{
			CSRaidInfo.MyGuildRaidInfo info = CSRaidInfo.Instance.GetGuildRaidInfo(keyValue);
			if (info != null)
			{
				long user = info.CallerAID;
				label = CSUtils.GetLocalString("CSG31_1__19") + CSUsersInfo.Instance.GetPlayerName(user);
			}
		}

		return label;
	}
	/// <summary>
	/// Shows the raid's spawnTime after a localized prefix. The value is converted to a DateTime
	/// and formatted as month/day, then 24-hour hour:minute. An unknown raid gives an empty label.
	/// </summary>
	private string Onxxx_RaidBossSummonTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		if (keyValue > 0)
		{
			CSRaidInfo.MyGuildRaidInfo info = CSRaidInfo.Instance.GetGuildRaidInfo(keyValue);
			if (info != null)
			{
				long time = info.spawnTime;

				label = CSUtils.GetLocalString("CSG31_1__20") + string.Format("{0:MM/dd, HH:mm}", CSUtils.GetConvertedDateTimeFromLong(time));
			}
		}

		return label;
	}
	/// <summary>
	/// Shows the player recorded as LastAID. A LastAID of 0 or less means no such player, and the
	/// label stays empty.
	/// </summary>
	private string Onxxx_RaidBossLast(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		if (keyValue > 0)
		{
			CSRaidInfo.MyGuildRaidInfo info = CSRaidInfo.Instance.GetGuildRaidInfo(keyValue);
			if (info != null)
			{
				long userKeyValue = info.LastAID;
				if (userKeyValue > 0)
				{
					label = CSUtils.GetLocalString("CSG31_1__21") + CSUsersInfo.Instance.GetPlayerName(userKeyValue);
				}
			}
		}

		return label;
	}

	/// <summary>
	/// Starts from a fixed default sprite, so the icon shows something even without a raid id.
	/// </summary>
	private string Onxxx_RaidBossIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string ReturnString = string.Empty;
		ReturnString = "CMD_00208_MR";
		
		if (keyValue > 0)
		{
			// TroopsPosition 에서 TPOS_GENERAL_CMD 를 이용해서 Commander 의 인덱스를 얻어옴
			// Commander 에서 CMD_PORTRAIT_MR 의 문자열을 이용함
			CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(keyValue);
			// Two table lookups: the raid's troop position gives an index into CommanderTID, and
			// that row gives the portrait sprite.
			long troopPosID = raidInfo.TroopPosID;

			// Commander 를 가져오는 형태
			long cmdTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", troopPosID);
			// A missing or non-positive index keeps the default sprite.
			if (cmdTID > 0)
			{
				ReturnString = CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_PORTRAIT_MR", cmdTID);
			}
		}

		return ReturnString;
	}
	/// <summary>
	/// Shows the raid's current step after "Lv. ". For example, step 7 gives "Lv. 7".
	/// </summary>
	private string Onxxx_RaidBossLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		
		if (keyValue > 0)
		{
			CSRaidInfo.MyGuildRaidInfo info = CSRaidInfo.Instance.GetGuildRaidInfo(keyValue);
			long step = info.curStep;
			
			label = "Lv. " + step;
		}

		return label;
	}
	
	/// <summary>
	/// The boss name is the localized TPOS_STRING of the raid's troop position.
	/// </summary>
	private string Onxxx_RaidBossName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			CSRaidInfo.MyGuildRaidInfo info = CSRaidInfo.Instance.GetGuildRaidInfo(keyValue);
			long troopPosID = info.TroopPosID;
			// TroopsPosition 에서 TPOS_STRING 을 가져오기
			label = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", troopPosID);
		}
		return label;
	}
	
	/// <summary>
	/// Chooses the result sprite from finishingType. Types 1 and 2 both map to the same sprite. Any
	/// other type returns null, while a non-positive raid id returns an empty string.
	/// </summary>
	private string Onxxx_RaidBossResult(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string label = string.Empty;
		
		if (keyValue > 0)
		{
			CSRaidInfo.MyGuildRaidInfo info = CSRaidInfo.Instance.GetGuildRaidInfo(keyValue);
			long type = info.finishingType;
			
			if(type == 1) //e_Kill
			{
				label = "GuildRaid_1109";
			}
			else if (type == 2)//e_Success;
			{
				label = "GuildRaid_1109";
			}
			else
			{
				label = null;
			}
		}
		
		return label;
	}

	/// <summary>
	/// Needs both a player id and a position in xxxPar[0]. It appends a localized suffix to that
	/// number and colours the result for the player.
	/// </summary>
	private string Onxxx_RaidBossRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;


		if (keyValue > 0 && xxxPar != null && xxxPar.Count > 0)
		{
			long rank = xxxPar[0];
			label = GetConvertColorLabel(keyValue, rank + CSUtils.GetLocalString("CSG31_1__22"));
		}

		return label;
	}

	/// <summary>
	/// KeyVar is the raid id and keyValue the player id, as set on StateGrid rows. A missing record
	/// shows 0, not a blank.
	/// </summary>
	private string Onxxx_RaidBossTry(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		if (KeyVar > 0 && keyValue > 0)
		{
			// List<long> 형태로 잡고 테이블을 새로 만들어서 가져오는 형태
			CSRaidInfo.MyGuildRaidUserDealPoint point = CSRaidInfo.Instance.GetMyGuildRaidUserDealPoint(KeyVar, keyValue);
			long count = 0;
			if (point != null)
			{
				count = point.attackCount;
			}

			label = GetConvertColorLabel(keyValue, count.ToString());
		}

		return label;
	}

	/// <summary>
	/// The same lookup as the try cell. The damage is formatted with GetString_Currency, and a
	/// missing record shows as a formatted 0.
	/// </summary>
	private string Onxxx_RaidBossPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		if (KeyVar > 0 && keyValue > 0)
		{
			// List<long> 형태로 잡고 테이블을 새로 만들어서 가져오는 형태
			CSRaidInfo.MyGuildRaidUserDealPoint point = CSRaidInfo.Instance.GetMyGuildRaidUserDealPoint(KeyVar, keyValue);
			long dealPoint = 0;
			if (point != null)
			{
				dealPoint = point.dealPoint;
			}

			label = GetConvertColorLabel(keyValue, CSUtils.Instance.GetString_Currency(dealPoint));
		}

		return label;
	}

	/// <summary>
	/// Alternating row background: an even xxxPar[0] gets the sprite, and an odd one gets an empty
	/// name. So the values 0 and 2 are shaded, and 1 and 3 are not.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_0_0_6_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string label = string.Empty;

		// xxxPar 의 0번에는 스크롤 바의 인덱스가 들어가 있는 형태
		if (xxxPar != null && xxxPar.Count > 0)
		{
			long index = xxxPar[0];

			if ((index % 2) == 0)
			{
				label = "GuildRaid_1112";
			}
		}

		return label;
	}

	/// <summary>
	/// "-" is the fallback only when xxxPar is missing or empty. If a rank is present but the guild
	/// id is 0 or less, the colouring helper returns an empty string.
	/// </summary>
	private string Onxxx_GuildRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = "-";
		
		if (xxxPar != null && xxxPar.Count > 0)
		{
			long rank = xxxPar[0];
			label = GetLabelColor_GuildID(keyValue, rank.ToString());
		}

		return label;
	}

	/// <summary>
	/// Looks the guild up by row key. An unknown guild shows "-", and a non-positive key shows
	/// nothing.
	/// </summary>
	private string Onxxx_GuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		if (keyValue > 0)
		{
			Guild guild = GuildManager.Instance.Find_Guild(keyValue);
			if(guild != null)
			{
				label = GetLabelColor_GuildID(keyValue, guild.Name);
			}
			else
			{
				label = "-";
			}
		}
		
		return label;
	}
	/// <summary>
	/// Reads the guild level through GetData into val, then colours it by guild.
	/// </summary>
	private string Onxxx_GuildLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		if (keyValue > 0)
		{
			Guild guild = GuildManager.Instance.Find_Guild(keyValue);
			if (guild != null)
			{
				long val;
				guild.GetData((int)GUILD_DATA.FIN_LEVEL , out val);
				label = GetLabelColor_GuildID(keyValue, val.ToString());
			}
			else
			{
				label = "-";
			}
		}

		return label;
	}
	
	/// <summary>
	/// Resolves the guild master's player id and shows that player's name coloured by the guild. A
	/// master id of 0 or less shows "-".
	/// </summary>
	private string Onxxx_MasterName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		if (keyValue > 0)
		{
			long userKeyValue =  GuildManager.Instance.GetGuildMasterAID(keyValue);
			if(userKeyValue > 0)
			{
				label = GetLabelColor_GuildID(keyValue, CSUsersInfo.Instance.GetPlayerName(userKeyValue));
			}
			else
			{
				label = "-";
			}
		}
		
		return label;
	}
	

	/// <summary>
	/// Combines the localized name of the guild's troop position with its step, separated by a
	/// space, then colours the whole string by guild. A guild with no record leaves the cell empty.
	/// </summary>
	private string Onxxx_GuildBestStep(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		if (keyValue > 0)
		{
			// List<long> 형태로 잡고 테이블을 새로 만들어서 가져오는 형태
			CSRaidInfo.RaidGuildGlobalInfo guildinfo = CSRaidInfo.Instance.GetGetRaidGuildInfo(keyValue);
			if (guildinfo != null)
			{
				label = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", guildinfo.TroopPosID) + " " + guildinfo.curStep;
				label = GetLabelColor_GuildID(keyValue, label);
			}
		}

		return label;
	}

	/// <summary>
	/// Guild total damage, formatted and coloured by guild. Unlike the player point cells, a
	/// missing record gives an empty cell instead of 0.
	/// </summary>
	private string Onxxx_RankedGuildPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;


		if (keyValue > 0)
		{
			// List<long> 형태로 잡고 테이블을 새로 만들어서 가져오는 형태
			CSRaidInfo.RaidGuildGlobalInfo guildinfo = CSRaidInfo.Instance.GetGetRaidGuildInfo(keyValue);
			if (guildinfo != null)
			{
				label = GetLabelColor_GuildID(keyValue, CSUtils.Instance.GetString_Currency(guildinfo.dealPoint));
			}
		}

		return label;
	}

	/// <summary>
	/// The same even/odd shading as the State table, for GRank rows.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_1_0_7_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string label = string.Empty;

		// xxxPar 의 0번에는 스크롤 바의 인덱스가 들어가 있는 형태
		if (xxxPar != null && xxxPar.Count > 0)
		{
			long index = xxxPar[0];

			if ((index % 2) == 0)
			{
				label = "GuildRaid_1112";
			}
		}

		return label;
	}

	/// <summary>
	/// Member rank text from xxxPar[0], coloured by player. "-" is shown only when no position was
	/// passed.
	/// </summary>
	private string Onxxx_MemberRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = "-";
		
		if (xxxPar != null && xxxPar.Count > 0)
		{
			long rank = xxxPar[0];
			label = GetConvertColorLabel(keyValue, rank.ToString());
		}

		return label;
	}
	/// <summary>
	/// Attack count from the player's record in the local guild's raid data. A player without a
	/// record shows 0.
	/// </summary>
	private string Onxxx_MemberTryCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		if (keyValue > 0)
		{
			// List<long> 형태로 잡고 테이블을 새로 만들어서 가져오는 형태
			CSRaidInfo.MyGuildRaidUserDealPoint point = CSRaidInfo.Instance.GetmyGuildRaidInfoByAID(keyValue);
			int count = 0;
			if (point != null)
			{
				count = point.attackCount;
			}

			label = GetConvertColorLabel(keyValue, count.ToString());
		}

		return label;
	}
	/// <summary>
	/// The player's damage from the same per-player record, formatted with GetString_Currency. A
	/// missing record shows 0.
	/// </summary>
	private string Onxxx_MemberDealPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		if (keyValue > 0)
		{
			// List<long> 형태로 잡고 테이블을 새로 만들어서 가져오는 형태
			CSRaidInfo.MyGuildRaidUserDealPoint point = CSRaidInfo.Instance.GetmyGuildRaidInfoByAID(keyValue);
			long dealPoint = 0;
			if (point != null)
			{
				dealPoint = point.dealPoint;
			}

			label = GetConvertColorLabel(keyValue, CSUtils.Instance.GetString_Currency(dealPoint));
		}

		return label;
	}

	/// <summary>
	/// Even/odd row shading for the Member table.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_2_0_7_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string label = string.Empty;

		// xxxPar 의 0번에는 스크롤 바의 인덱스가 들어가 있는 형태
		if (xxxPar != null && xxxPar.Count > 0)
		{
			long index = xxxPar[0];

			if ((index % 2) == 0)
			{
				label = "GuildRaid_1112";
			}
		}

		return label;
	}

	/// <summary>
	/// The PRank and NRank position cell, coloured by player, with "-" when no position is
	/// supplied.
	/// </summary>
	private string Onxxx_PlayerRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		label = "-";
		
		if (xxxPar != null && xxxPar.Count > 0)
		{
			long rank = xxxPar[0];
			label = GetConvertColorLabel(keyValue, rank.ToString());
		}

		return label;
	}
	/// <summary>
	/// The player's name from CSUsersInfo, coloured according to how the player relates to the
	/// local guild.
	/// </summary>
	private string Onxxx_PlayerName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		if (keyValue > 0)
		{
			label = GetConvertColorLabel(keyValue, CSUsersInfo.Instance.GetPlayerName(keyValue));
		}
		
		return label;
	}
	/// <summary>
	/// The player's level from CSUsersInfo, converted to text and coloured the same way.
	/// </summary>
	private string Onxxx_PlayerLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		if (keyValue > 0)
		{
			label = GetConvertColorLabel(keyValue, CSUsersInfo.Instance.GetPlayerLevel(keyValue).ToString());
		}
		return label;
	}
	/// <summary>
	/// Shows "-" for a player with no guild id. A guild id whose guild is not found leaves the cell
	/// empty.
	/// </summary>
	private string Onxxx_PlayerGuildName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		
		if (keyValue > 0)
		{
			long id = CSPlayer.Instance.Get_GuildID(keyValue);
			if(id > 0)
			{
				Guild guild = GuildManager.Instance.Find_Guild(id);
				if (guild != null)
				{
					// 일단은 이름 형태로
					label = GetConvertColorLabel(keyValue, guild.Name);
				}
			}
			else
			{
				label ="-";
			}
		}
		
		return label;
	}
	/// <summary>
	/// Finds the player's guild member record, reads its position value and turns that into a
	/// localized grade name from the GuildMGrade table. A player who is not found gives an empty
	/// cell.
	/// </summary>
	private string Onxxx_PlayerDuty(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		if (keyValue > 0)
		{
			long guildID = CSPlayer.Instance.Get_GuildID(keyValue);
			GuildMember guildMember = GuildManager.Instance.Find_GuildMember(guildID, keyValue);
			if (guildMember != null)
			{
				long pos = guildMember.GetVarValue((int)GUILD_MEMBER_DATA.FIN_POSITION);

				string position = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", pos);
				label = GetConvertColorLabel(keyValue,position);
			}
		}

		return label;
	}

	/// <summary>
	/// Personal total damage from the PRank data. A missing record shows a formatted 0.
	/// </summary>
	private string Onxxx_RankedPlayerPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		
		if (keyValue > 0)
		{
			// List<long> 형태로 잡고 테이블을 새로 만들어서 가져오는 형태
			CSRaidInfo.RaidPersonalGlobalInfo personalinfo = CSRaidInfo.Instance.GetRaidPersonalInfo(keyValue);
			long point = 0;
			if (personalinfo != null)
			{
				point = personalinfo.dealPoint;
			}
			
			label = GetConvertColorLabel(keyValue, CSUtils.Instance.GetString_Currency(point));
		}
		
		return label;
	}

	/// <summary>
	/// Even/odd row shading for the PRank table.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_3_0_6_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string label = string.Empty;

		// keyValue 에는 GetRaidPersonalInfoList 에서 온 list 에서 온 AID 를 넣는다.
		// xxxPar 의 0번에는 스크롤 바의 인덱스가 들어가 있는 형태
		if (xxxPar != null && xxxPar.Count > 0)
		{
			long index = xxxPar[0];

			if ((index % 2) == 0)
			{
				label = "GuildRaid_1112";
			}
		}

		return label;
	}

	/// <summary>
	/// The player's nuking damage. The value is shown even when it is 0, whereas
	/// Onxxx_MyRaidNukingDmg shows "-" for 0.
	/// </summary>
	private string Onxxx_RankedNukingPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		
		if (keyValue > 0)
		{
			// List<long> 형태로 잡고 테이블을 새로 만들어서 가져오는 형태
			long point = CSRaidInfo.Instance.GetRaidFirstPoint(keyValue);
			label = GetConvertColorLabel(keyValue, CSUtils.Instance.GetString_Currency(point));
		}
		
		return label;
	}

	/// <summary>
	/// Even/odd row shading for the NRank table.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_4_0_6_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string label = string.Empty;

		// xxxPar 의 0번에는 스크롤 바의 인덱스가 들어가 있는 형태
		if (xxxPar != null && xxxPar.Count > 0)
		{
			long index = xxxPar[0];

			if ((index % 2) == 0)
			{
				label = "GuildRaid_1112";
			}
		}

		return label;
	}
	
	private string Onxxx_g31_1_2_1_0_5_0_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// First Reward tab column header, a fixed localized string.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__44");
		return label;
	}
	private string Onxxx_g31_1_2_1_0_5_1_0_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Second Reward tab column header.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__45");
		return label;
	}
	
	private string Onxxx_g31_1_2_1_1_5_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Title of the first reward block.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__47");
		return label;
	}
	
	private string Onxxx_g31_1_2_1_1_5_0_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Subtitle of the first reward block.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = CSUtils.GetLocalString("CSG31_1__48");
		return label;
	}
	
	/// <summary>
	/// Icon wrappers for single-slot rows 101 to 106. Each passes its row id and slot 1 to
	/// Onxxx_RewardIconGroup.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_0_2_0_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 101, 1, KeyVar, keyValue, out resultType ,xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 102, 1, KeyVar, keyValue, out resultType ,xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_2_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 103, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_3_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 104, 1, KeyVar, keyValue, out resultType ,xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_4_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 105, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_5_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 106, 1, KeyVar, keyValue, out resultType ,xxxPar);
	}
	
	/// <summary>
	/// Amount wrappers for the same rows, using slot 1.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_0_2_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 101, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_1_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 102, 1, KeyVar, keyValue, out resultType ,xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_2_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 103, 1, KeyVar, keyValue, out resultType ,xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_3_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 104, 1, KeyVar, keyValue, out resultType ,xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_4_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 105, 1, KeyVar, keyValue, out resultType ,xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_5_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 106, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	/// <summary>
	/// Rank caption wrappers for rows 101 to 106. A caption covers the whole row, so no slot index
	/// is passed.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_0_2_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 101, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 102, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 103, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 104, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 105, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_0_2_5_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 106, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	private string Onxxx_g31_1_2_1_1_5_0_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Fixed text below the first block.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__51");
		return label;
	}
	
	private string Onxxx_g31_1_2_1_1_5_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Title of the second reward block.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__52");
		return label;
	}
	
	private string Onxxx_g31_1_2_1_1_5_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Caption inside the second block.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__53");
		return label;
	}
	
	/// <summary>
	/// Row 1 of the second block: three icons for slots 1 to 3.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_2_0_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 1, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_0_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 1, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_0_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 1, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	/// <summary>
	/// Row 1 amounts, slots 1 to 3.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_2_0_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 1, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_0_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 1, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_0_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 1, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	/// <summary>
	/// Row 1 grade stars, slots 1 to 3. These draw through a side effect instead of returning text.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_2_0_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 1, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_0_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 1, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_0_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 1, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	/// <summary>
	/// Row 1 rank caption.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_2_0_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	/// <summary>
	/// Row 2 wrappers. They follow the row 1 pattern: icons, amounts and grades for slots 1 to 3,
	/// then the rank caption.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_2_1_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 2, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_1_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 2, 2, KeyVar, keyValue, out resultType  , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_1_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 2, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_1_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 2, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_1_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 2, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_1_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 2, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_1_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 2, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_1_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 2, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_1_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 2, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_1_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	/// <summary>
	/// Row 3 wrappers, using the same slot layout.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_2_2_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 3, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_2_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 3, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_2_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 3, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_2_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 3, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 3, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_2_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 3, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_2_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 3, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_2_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 3, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_2_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 3, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_2_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	/// <summary>
	/// Row 4 wrappers.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_2_3_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 4, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_3_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 4, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_3_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 4, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_3_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 4, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_3_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 4, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_3_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 4, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_3_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 4, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_3_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 4, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_3_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 4, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_3_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 4, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	/// <summary>
	/// Row 5 wrappers.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_2_4_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 5, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_4_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 5, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_4_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 5, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_4_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 5, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_4_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 5, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_4_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 5, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_4_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 5, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_4_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 5, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_4_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 5, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_4_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 5, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	/// <summary>
	/// Row 6 wrappers.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_2_5_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 6, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_5_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 6, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_5_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 6, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_5_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 6, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_5_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 6, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_5_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 6, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_5_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 6, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_5_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 6, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_5_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 6, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_5_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 6, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	/// <summary>
	/// Row 7 wrappers, the last row of the second block.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_2_6_0_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 7, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_6_1_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 7, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_6_2_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 7, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_6_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 7, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_6_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 7, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_6_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 7, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_6_0_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 7, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_6_1_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 7, 2, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_6_2_3_Grade(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardGradeGroup(cgo, 7, 3, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_2_6_3_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 7, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	private string Onxxx_g31_1_2_1_1_5_1_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Caption above the third reward block.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = CSUtils.GetLocalString("CSG31_1__56");
		return label;
	}
	
	/// <summary>
	/// Rank captions for rows 201 to 207 of the third block.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_4_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 201, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 202, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 203, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 204, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 205, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 206, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_6_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardRankGroup(cgo, 207, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	/// <summary>
	/// Icons for rows 201 to 207, slot 1 only.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_4_0_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 201, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_1_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 202, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_2_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 203, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_3_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 204, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_4_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 205, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_5_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 206, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_6_1_Sprite(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardIconGroup(cgo, 207, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	/// <summary>
	/// Amounts for rows 201 to 207, slot 1 only.
	/// </summary>
	private string Onxxx_g31_1_2_1_1_5_1_4_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 201, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 202, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_2_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 203, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 204, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_4_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 205, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_5_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 206, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	private string Onxxx_g31_1_2_1_1_5_1_4_6_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		return Onxxx_RewardAmountGroup(cgo, 207, 1, KeyVar, keyValue, out resultType , xxxPar);
	}
	
	//////////////////////////////////////
	//
	private string Onxxx_RewardIconGroup(GameObject cgo, long TID, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Builds the sprite name for one reward slot. The slot index is appended to the column
		// names, so index 2 reads RAIDREWARD_CLASS_TYPE_2 and the matching detail column of row
		// TID.
		resultType = ScriptNameType.ImageName;
		string imgName = string.Empty;

		long type1 = CSVDataParser.Instance.GetCSVIntData("RaidReward", "RAIDREWARD_CLASS_TYPE_" + index, TID);

		long detailType1 = CSVDataParser.Instance.GetCSVIntData("RaidReward", "RAIDREWARD_DEATIL_TYPE_" + index, TID);
		// Class type 2 treats the detail value as an item id, 3 casts it to a MoneyType, and 1
		// passes it to CSCMDBasicInfo for an icon. Any other type, including an empty slot,
		// returns an empty sprite name.
		if (type1 == 2)
		{
			imgName = CSItemBasicInfo.Instance.GetItemIconName_TID(detailType1);
		}
		else if (type1 == 3)
		{
			imgName= TSingleton<CSUIManagerUtils>.Instance.GetMoneyIconString((MoneyType)detailType1);
		}
		else if (type1 == 1)
		{
			imgName = CSCMDBasicInfo.Instance.GetCMDIconName_TID(detailType1);
		}

		return imgName;
	}
	
	private string Onxxx_RewardAmountGroup(GameObject cgo, long TID, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Reads the slot's count column for row TID.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		long amount = CSVDataParser.Instance.GetCSVIntData("RaidReward", "RAIDREWARD_COUNT_" + index, TID);

		// A count of 0 or less leaves the label empty, so an unused slot shows no amount. For
		// example, 1500 is formatted by GetString_Currency.
		if (amount > 0)
		{
			label = CSUtils.Instance.GetString_Currency(amount);
		}

		return label;
	}
	
	private string Onxxx_RewardRankGroup(GameObject cgo, long TID, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Builds a rank range caption for one RaidReward row and wraps it according to the row's
		// rank type.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;

		// RANK_FROM and RANK_TO set the range of ranks the reward covers.
		long floor = CSVDataParser.Instance.GetCSVIntData("RaidReward", "RAIDREWARD_RANK_FROM", TID);
		long ceil = CSVDataParser.Instance.GetCSVIntData("RaidReward", "RAIDREWARD_RANK_TO", TID);

		string rankLabel = string.Empty;
		// A single rank uses the one-argument template; a range uses the two-argument one. For
		// example, from 4 to 10 fills the second template with 4 and 10, while from 1 to 1 fills
		// the first with 1.
		if (floor == ceil)
		{
			rankLabel = CSUtils.GetLocalString("CSG31_1__49");
			rankLabel = string.Format(rankLabel, floor);
		}
		else
		{
			rankLabel = CSUtils.GetLocalString("CSG31_1__50");
			rankLabel = string.Format(rankLabel, floor, ceil);
		}


		// Rank types 0 and 1 put the range inside different localized templates, and 2 uses the
		// range alone. Any other value leaves the caption empty.
		long rankType = CSVDataParser.Instance.GetCSVIntData("RaidReward", "RAIDREWARD_RANK_TYPE", TID);

		if (rankType == 0)
		{
			label = CSUtils.GetLocalString("CSG31_1__55");
			label = string.Format(label, rankLabel);
		}
		else if (rankType == 1)
		{
			label = CSUtils.GetLocalString("CSG31_1__54");
			label = string.Format(label, rankLabel);
		}
		else if (rankType == 2)
		{
			label = rankLabel;
		}

		return label;	
	}

	private string Onxxx_RewardGradeGroup(GameObject cgo, long TID, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns an empty string with kind None because the grade is drawn directly:
		// UpdateStarGrid receives the control object and the grade number.
		resultType = ScriptNameType.None;
		string label = string.Empty;
		

		long type1 = CSVDataParser.Instance.GetCSVIntData("RaidReward", "RAIDREWARD_CLASS_TYPE_" + index, TID);
		
		long detailTypeIndex = CSVDataParser.Instance.GetCSVIntData("RaidReward", "RAIDREWARD_DEATIL_TYPE_" + index, TID);
		long gradeNum = 0;
		// Only item and CSCMDBasicInfo rewards, class types 2 and 1, have a grade. Money and empty
		// slots keep grade 0, which is what the star grid is given.
		if (type1 == 2)
		{
			gradeNum = CSItemBasicInfo.Instance.GetItemCurrGrade_TID(detailTypeIndex);
		}
		else if (type1 == 1)
		{
			gradeNum = CSCMDBasicInfo.Instance.GetCMDGrade_BYTID(detailTypeIndex);
		}

		//grade star
		TSingleton<CSUIManagerUtils>.Instance.UpdateStarGrid(cgo, gradeNum, 0, string.Empty, string.Empty);

		return label;	
	}

	private string Onxxx_RaidInfoTitle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Title of the info panel shown on the non-State tabs.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__23");
		return label;
	}
	
	private string Onxxx_GuildInfoTitle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Title of the guild section in that panel.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__24");
		return label;
	}
	private string Onxxx_GuildRankLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Caption for the guild rank value.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__25");
		return label;
	}
	private string Onxxx_GuildAccumDmgLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Caption for the guild damage value.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__26");
		return label;
	}

	/// <summary>
	/// The local guild's rank is its index in GetRaidGuildInfoList plus one, the same numbering the
	/// GRank grid uses. A guild at index 2 shows "3" and a suffix. No guild, or a guild missing
	/// from the list, shows "-".
	/// </summary>
	private string Onxxx_MyGuildRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = "-";
		
		long guildID = CSPlayer.Instance.Get_GuildID_Me();
		if(guildID > 0)
		{
			List<long> list = CSRaidInfo.Instance.GetRaidGuildInfoList();
			int bit = list.IndexOf(guildID);
			
			if (bit >= 0)
			{
				label = (bit + 1).ToString() + CSUtils.GetLocalString("CSG31_1__27");
			}
		}
		
		return label;
	}
	/// <summary>
	/// The local guild's total damage. Having no guild shows "-", while a guild with no record
	/// shows a formatted 0.
	/// </summary>
	private string Onxxx_MyGuildAccumDmg(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = "-";
		
		long guildID = CSPlayer.Instance.Get_GuildID_Me();
		if(guildID > 0)
		{
			// List<long> 형태로 잡고 테이블을 새로 만들어서 가져오는 형태
			CSRaidInfo.RaidGuildGlobalInfo guildinfo = CSRaidInfo.Instance.GetGetRaidGuildInfo(guildID);
			long dealPoint = 0;
			if (guildinfo != null)
			{
				dealPoint = guildinfo.dealPoint;
			}
			
			label = CSUtils.Instance.GetString_Currency(dealPoint);
		}
		
		return label;
	}
	
	private string Onxxx_GuildRaidTitle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Title of the guild raid section.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = CSUtils.GetLocalString("CSG31_1__28");
		return label;
	}
	private string Onxxx_GuildRaidBestLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Caption for the best stage value.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__29");
		return label;
	}
	private string Onxxx_GuildRaidBestAccumLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Caption for the best member's damage value.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__30");
		return label;
	}
	/// <summary>
	/// Uses the first entry of the local guild's raid list and shows its troop position name and
	/// step, separated by a space. An empty list or an unknown raid shows "-".
	/// </summary>
	private string Onxxx_GuildRaidBest(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = "-";
		
		List<long> list = CSRaidInfo.Instance.GetMyGuildRaidInfoList();
		if (list != null && list.Count > 0)
		{
			CSRaidInfo.MyGuildRaidInfo raidinfo = CSRaidInfo.Instance.GetGuildRaidInfo(list[0]);
			if (raidinfo != null)
			{
				long step = raidinfo.curStep;
				long postion = raidinfo.TroopPosID;
				label = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", postion);
				label = label + " " + step;
			}
		}
		
		return label;
	}
	/// <summary>
	/// Uses the first entry of the by-player list and shows that player's name. This cell and the
	/// next one rely on the list's first entry being the player to feature.
	/// </summary>
	private string Onxxx_GuildRaidBestMember(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = "-";
		
		List<long> list = CSRaidInfo.Instance.GetMyGuildRaidInfoByAIDList();
		if (list != null && list.Count > 0)
		{
			CSRaidInfo.MyGuildRaidUserDealPoint raidInfo = CSRaidInfo.Instance.GetmyGuildRaidInfoByAID(list[0]);
			if (raidInfo != null)
			{
				long aid = raidInfo.AID;
				label = CSUsersInfo.Instance.GetPlayerName(aid);
			}
		}
		
		return label;
	}
	/// <summary>
	/// Damage of the same first player from the by-player list, formatted with GetString_Currency,
	/// or "-" when the list is empty.
	/// </summary>
	private string Onxxx_GuildRaidBestAccum(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = "-";
		
		List<long> list = CSRaidInfo.Instance.GetMyGuildRaidInfoByAIDList();
		if (list != null && list.Count > 0)
		{
			CSRaidInfo.MyGuildRaidUserDealPoint raidInfo = CSRaidInfo.Instance.GetmyGuildRaidInfoByAID(list[0]);
			if (raidInfo != null)
			{
				long step = raidInfo.dealPoint;
				label = CSUtils.Instance.GetString_Currency(step);
			}
		}
		
		return label;
	}
	private string Onxxx_MyRaidInfoTitle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Title of the personal raid section.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__31");
		return label;
	}
	private string Onxxx_MyRaidPRankLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Caption for the personal PRank value.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__32");
		return label;
	}
	private string Onxxx_MyRaidNRankLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Caption for the personal NRank value.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__33");
		return label;
	}
	private string Onxxx_MyRaidNukingLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Caption for the personal nuking value.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		label = CSUtils.GetLocalString("CSG31_1__34");
		return label;
	}
	/// <summary>
	/// The local player's position in the PRank list plus one, followed by a suffix. A player who
	/// is not listed shows "-".
	/// </summary>
	private string Onxxx_MyRaidPRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = "-";
		
		long aid = CSPlayer.Instance.GetMyAID();
		if (aid > 0)
		{
			List<long> list = CSRaidInfo.Instance.GetRaidPersonalInfoList();
			int bit = list.IndexOf(aid);
			
			if (bit >= 0)
			{
				label = (bit + 1).ToString() + CSUtils.GetLocalString("CSG31_1__35");
			}
		}
		
		return label;
	}
	/// <summary>
	/// The same lookup against the NRank list. Index 0 shows "1" with its suffix.
	/// </summary>
	private string Onxxx_MyRaidNRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = "-";
		
		long aid = CSPlayer.Instance.GetMyAID();
		if (aid > 0)
		{
			List<long> list = CSRaidInfo.Instance.GetRaidFirstDPPersonalOrderList();
			int bit = list.IndexOf(aid);
			
			if (bit >= 0)
			{
				label = (bit + 1).ToString() + CSUtils.GetLocalString("CSG31_1__36");
			}
		}
		
		return label;
	}
	/// <summary>
	/// The local player's nuking damage. A value of 0 or less keeps "-".
	/// </summary>
	private string Onxxx_MyRaidNukingDmg(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = "-";
		
		long aid = CSPlayer.Instance.GetMyAID();
		if (aid > 0)
		{
			// List<long> 형태로 잡고 테이블을 새로 만들어서 가져오는 형태
			long point = CSRaidInfo.Instance.GetRaidFirstPoint(aid);
			if(point > 0)
				label =  CSUtils.Instance.GetString_Currency(point);
		}
		
		return label;
	}

	/// <summary>
	/// The tip text depends on the current tab. The State tab also appends the raid end time from
	/// GlobalInfo. The Reward tab matches no branch and shows an empty tip.
	/// </summary>
	private string Onxxx_TipLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		if (mCurrentTab == TableType.State)// 공략현황
		{
			label = CSUtils.GetLocalString("CSG31_1__37") + GlobalInfo.Instance.GetFIN_GLOVAR_GUILDRAID_ENDTIME();
		}
		else if(mCurrentTab == TableType.GRank) // G ranking
		{
			label = CSUtils.GetLocalString("CSG31_1__38");
		}
		else if(mCurrentTab == TableType.Member) // 팀원별 공적
		{
			label = CSUtils.GetLocalString("CSG31_1__39");
		}
		else if(mCurrentTab == TableType.PRank) // P ranking
		{
			label = CSUtils.GetLocalString("CSG31_1__40");
		}
		else if(mCurrentTab == TableType.NRank) // N ranking
		{
			label = CSUtils.GetLocalString("CSG31_1__41");
		}
		
		return label;
	}
	private string Onxxx_SummonBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Caption of the summon button.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		label = CSUtils.GetLocalString("CSG31_1__42");
		return label;
	}
	/// <summary>
	/// Cost of the next summon. The level is taken from the first entry of the local guild's raid
	/// list, and the cost is then looked up with GetSummonItemCount for type 0.
	/// </summary>
	private string Onxxx_SummonItemCount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		// 우선 첫번째 꺼를 가져옴
		
		List<long> list = CSRaidInfo.Instance.GetMyGuildRaidInfoList();
		if (list != null && list.Count > 0)
		{
			CSRaidInfo.MyGuildRaidInfo raidinfo = CSRaidInfo.Instance.GetGuildRaidInfo(list[0]);
			if (raidinfo != null)
			{
				long lv = 0;
				// A raid finished with type 1 moves to the next level, so step 3 gives level 4.
				// Type 2 stays at the current step. Any other type leaves the level at 0, which
				// only gets a cost if a RaidSummon row covers level 0.
				if (raidinfo.finishingType == 1)
				{
					// 클리어 한 정보(e_Kill)가 온다면 현재 보스 레벨 + 1
					lv = raidinfo.curStep + 1;
				}
				else if (raidinfo.finishingType == 2)
				{
					// e_Success 가 온다면 현재 보스 레벨
					lv = raidinfo.curStep;
				}

				// A raid id that is not found skips this step and leaves the label empty.
				label = GetSummonItemCount(lv,0).ToString();
			}
		}
		else // 우선은 1로만 체크함
		{
			// With no raids in the list, the cost for level 1 is shown.
			label = GetSummonItemCount(1,0).ToString();
		}
		
		return label;
	}
	private string Onxxx_SummonItemOwned(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// How many of a fixed item id the player owns, formatted into a localized template.
		resultType = ScriptNameType.StringName;
		string label = string.Empty;
		
		long itemCount = CSItemBasicInfo.Instance.GetItemAmountTID(71025);
		
		label = CSUtils.GetLocalString("CSG31_1__46");
		label = string.Format(label, CSUtils.Instance.GetString_Currency(itemCount));
		
		return label;
	}

	/// <summary>
	/// Finds the cost for an enemy level in the RaidSummon table. Type 0 selects the summon-item
	/// count column, and any other type selects the entry-item count column.
	/// </summary>
	private long GetSummonItemCount(long level, long type)
	{
		long result = 0;
		
		List<long> list = CSVDataParser.Instance.GetColumnKeyList("RaidSummon");
		string resultType = string.Empty;
		
		if (type == 0)
			resultType = "RAIDSUMMON_SUMMONTEM_COUNT";
		else
			resultType = "RAIDSUMMON_ENTERITEM_COUNT";
		
		// Rows are checked in the order GetColumnKeyList returns them, and the first row whose
		// range covers the level wins. With rows 1–10 and 11–20, level 11 matches the second row.
		for (int i = 0; i < list.Count; ++i)
		{
			long floor = CSVDataParser.Instance.GetCSVIntData("RaidSummon", "RAIDSUMMON_ENEMYLV_FROM", list[i]);
			long ceil = CSVDataParser.Instance.GetCSVIntData("RaidSummon", "RAIDSUMMON_ENEMYLV_TO", list[i]);
			
			// Both ends of the range are inclusive.
			if (floor <= level && level <= ceil)
			{
				result = CSVDataParser.Instance.GetCSVIntData("RaidSummon", resultType, list[i]);
				break;
			}
		}
		
		// A level that no row covers returns 0.
		return result;
	}
	//////////////////////////////////////////
	//
	private void RefreshGrid(TableType type)
	{		
		// Column group 초기화
		Transform tr = base.GetUIGameObject("g31_1_2_1_0_ColumnGroup");
		
		// List 초기화
		Transform trList = base.GetUIGameObject("g31_1_2_1_1_List");

		// 보스는 상황에 따름.
		Transform trRaidOff = base.GetUIGameObject("g31_1_2_2_Raid");
		// RefreshGrid hides every header and list, shows the pair at the tab's index, switches
		// between the info panel and the boss panel, requests a grid update and resizes the scroll
		// area.
		Transform trBossOff = base.GetUIGameObject("g31_1_2_3_Boss");

		// Every column header group is turned off first, so exactly one is active once the
		// selected one is turned on again.
		int cnt = tr.childCount;
		for (int i = 0; i < cnt; ++i)
		{
			GameObject go = tr.GetChild(i).gameObject;
			go.SetActive(false);
		}

		cnt = trList.childCount;
		for (int i = 0; i < cnt; ++i)
		{
			GameObject go = trList.GetChild(i).gameObject;
			go.SetActive(false);
		}
		
		// List 먼저 
		Transform selectTr = tr.GetChild((int)type);
		// The child index is the TableType value, so the header and list children must stay in
		// enum order.
		if (selectTr == null)
			return;

		Transform selectListTr = trList.GetChild((int)type);
		if (selectListTr == null)
			return;

		GameObject selectGo = selectTr.gameObject;
		GameObject selectGoList = selectListTr.gameObject;
		GameObject selectGoInfo = trRaidOff.gameObject;
		GameObject selectGoBossInfo = trBossOff.gameObject;

		selectGo.SetActive(true);
		selectGoList.SetActive(true);
			
		// All tabs except State show the info panel and update their own list grid by object name.
		// The name must match a branch in UpdateGridControls, or no rows are built.
		if(type != TableType.State)
		{
			selectGoInfo.SetActive(true);
			selectGoBossInfo.SetActive(false);
			TSingleton<UIPrefabManager>.Instance.UpdateGrid("g31_1", selectGoList.name, 0);
		}
		else
		{
			// The State tab hides the info panel, shows the boss panel and rebuilds the boss list.
			// Its branch then passes the first boss, when that row is selected, on to the State
			// grid.
			selectGoInfo.SetActive(false);
			selectGoBossInfo.SetActive(true);
			TSingleton<UIPrefabManager>.Instance.UpdateGrid("g31_1", "g31_1_2_3_2_0_0_Grid", 0);
		}

		// 탭에 따라서 스크롤 영역의 사이즈 자체를 바꾼다.
		UIScrollView scroll = trList.GetComponent<UIScrollView>();
		// The clip region changes only when the list object has a UIScrollView.
		if (scroll)
		{
			UIPanel panel = scroll.panel;
			// The Reward tab gets a taller clip region: 380 high with y at -30, against 344 with y
			// at -48 for the other tabs. The x position and the width of 626 are the same for all
			// tabs.
			switch(type){
			case TableType.Reward:
				panel.baseClipRegion = new Vector4(-160, -30, 626, 380); break;
			default:
				panel.baseClipRegion = new Vector4(-160, -48, 626, 344); break;
			}
			
			// The scroll position is reset after the clip change so that the content lines up with
			// the new region.
			selectGoList.GetComponentInParent<UIScrollView>().ResetPosition();

		}
		
	}
	
	/// <summary>
	/// Rebuilds the per-player State grid for this raid and sends the raid id to the boss header
	/// group, so that its callbacks show this raid.
	/// </summary>
	private void RefreshBossInfo(long raidID)
	{
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("g31_1",  "g31_1_2_1_1_0_StateGrid", raidID);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g31_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, raidID, "g31_1_2_3_1_Info");
	}
	
	//////////////////////////////////////////
	//
	public void RefreshGrid()
	{
		// Redraws the stored tab. It is public so that code outside this class can refresh after
		// data changes.
		RefreshGrid(mCurrentTab);
	}
	
	public void InitUI()
	{
		// The raid user list is initialised before RefreshGrid, which fills the grids from
		// CSRaidInfo lists.
		CSRaidInfo.Instance.InitMyGuildRaidUserList();
		
		RefreshGrid();
		
		string labelString = CSUtils.GetLocalString("CSG31_1__1");
		// Sets the screen title from the same key as Onxxx_TitleLabel.
		SetTitle(labelString);

		// Opens the shared top HUD for this screen in its Default type.
		TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
	}

	
	/// <summary>
	/// Colours a player-related value only when that player is a member of the local guild.
	/// Everyone else, and every player when the local player has no guild, gets the text unchanged.
	/// </summary>
	string GetConvertColorLabel(long a_AID, string a_Value)
	{
		string label = a_Value;
		
		Guild myGuild = GuildManager.Instance.GetMyGuild();

		if (myGuild != null)
		{
			// Membership is checked with Find_Member on the local guild; a null result leaves the
			// plain text.
			GuildMember guildMember = myGuild.Find_Member(a_AID);

			if (guildMember != null)
			{
				label = GetLabelColor_AID(a_AID, a_Value);
			}
		}

		return label;
	}
	
	/// <summary>
	/// Wraps the text in NGUI colour tags and closes it with "[-]". The local player is checked
	/// first, so their own rows always get the bright green tag.
	/// </summary>
	string GetLabelColor_AID(long a_AID, string a_Text)
	{
		string label = string.Empty;
		
		if (CSPlayer.Instance.GetMyAID() == a_AID)
		{
			label = label + "[" + CSReadOnly.COLOR_HEX_GREEN_BRIGHT + "]";
		}
		else
		{
			// For other players, the two guild ids are compared. A match gives the fixed hex tag,
			// and anything else gives white.
			long myGuildID = GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
			long guildID = GuildManager.Instance.GetGuildID(a_AID);
			
			if (myGuildID == guildID)
			{
				label += "[063ACFFF]";
			}
			else
			{
				label = label + "[" + CSReadOnly.COLOR_HEX_WHITE + "]";
			}
		}
		
		
		// Text is appended after the opening tag and closed with "[-]", which ends the colour for
		// the text that follows.
		label += a_Text;
		label += "[-]";
		
		return label;
	}
	
	/// <summary>
	/// Guild-keyed version of the colouring. The local guild gets the fixed hex tag and other
	/// guilds get white.
	/// </summary>
	string GetLabelColor_GuildID(long a_GuildID, string text)
	{
		string label = string.Empty;
		// A guild id of 0 or less returns an empty string and drops the text entirely. This is why
		// a GRank cell with a non-positive key shows nothing instead of "-".
		if (a_GuildID > 0)
		{
			long myGuildID = GuildManager.Instance.GetGuildID(CSPlayer.Instance.GetMyAID());
			long guildID = a_GuildID;
			
			
			if (myGuildID == guildID)
			{
				label += "[063ACFFF]";
			}
			else
			{
				label = label + "[" + CSReadOnly.COLOR_HEX_WHITE + "]";
			}
			
			
			label += text;
			label += "[-]";
		}
		
		return label;
	}
}
