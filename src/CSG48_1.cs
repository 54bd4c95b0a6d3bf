/*
 * Drives a four-page guild war screen: a summary page with the top three guilds and the reward
 * state, a ranking grid of guilds, a grid of the player's own guild members' war results, and an
 * edit page where applicants are accepted or refused and participants' war roles are changed.
 * InitUIManager maps each named control to a callback that computes its text, sprite path or
 * button state from GuildManager, CSPlayer, CSUsersInfo and GlobalInfo whenever the UI framework
 * refreshes that control. Tab toggles and SelectTab set mCurrentTab, and RefreshTabContents then
 * shows the matching child page, rebuilds it through UpdateTab and hides the other pages. Clicks
 * send apply, accept, refuse and role-change requests through CSGamePacket. The role editor keeps
 * the clicked row in mSelectEditPosObj from the moment the g48_6 picker opens until OnClickRole
 * closes it.
 */
using System;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using LanvoTra;

/// <summary>
/// A HUD window whose content is built entirely from the callbacks and handlers registered below.
/// Callers open it and then call InitUI, which selects the first page.
/// </summary>
public class CSG48_1 : CSHUDController
{
    /// <summary>
    /// Index of the page now shown, from 0 to 3. It equals both the toggle parameter given in
    /// InitToggleHandler and the child position under g48_1_3_Group that RefreshTabContents
    /// switches on.
    /// </summary>
    int mCurrentTab = 0;
    /// <summary>
    /// Set to the grid found by UpdateGWarInfoList or UpdateApplicantList, whichever of them ran
    /// last.
    /// </summary>
    UIReuseGrid mApplicantGrid;
    /// <summary>
    /// Set to the participant grid each time UpdateParticipantList finds it.
    /// </summary>
    UIReuseGrid mParticipantGrid;
    /// <summary>
    /// The participant row whose role button opened the g48_6 picker. OnClickRole reads the member
    /// id from this row and then clears the field, so it is non-null only while a picker is open.
    /// </summary>
    UnityEngine.GameObject mSelectEditPosObj = null;
    
    /// <summary>
    /// Hands teardown to Release, which is inherited, when the Unity object is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Fills SpecialControlHandler with control-name-to-callback pairs. Each callback receives the
    /// control object, a key name, a key value and a parameter list. It returns a string and sets
    /// resultType to say whether that string is text (StringName), a sprite path (ImageName) or
    /// nothing to apply (None).
    /// </summary>
    protected override void InitUIManager()
    {
        // The base setup runs before any handler is registered, so base setup is already in place
        // when these entries are added.
        base.InitUIManager();
        
        // Labels for the four tab toggles. Each tab has two label controls (a "_1_Name" and a
        // "_0_0_Name" variant), and both are wired to the same callback, so the two always show
        // the same string.
        SpecialControlHandler.Add("g48_1_2_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_0_1_Name));
        SpecialControlHandler.Add("g48_1_2_1_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_1_1_Name));
        SpecialControlHandler.Add("g48_1_2_2_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_2_1_Name));
        SpecialControlHandler.Add("g48_1_2_3_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_3_1_Name));
        SpecialControlHandler.Add("g48_1_2_0_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_0_1_Name));
        SpecialControlHandler.Add("g48_1_2_1_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_1_1_Name));
        SpecialControlHandler.Add("g48_1_2_2_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_2_1_Name));
        SpecialControlHandler.Add("g48_1_2_3_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_2_3_1_Name));

        // Static headings for page 0. Each returns a fixed localized string.
        SpecialControlHandler.Add("g48_1_3_0_0_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_0_0_1_Label));
        SpecialControlHandler.Add("g48_1_3_0_0_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_0_1_1_Label));
        SpecialControlHandler.Add("g48_1_3_0_0_2_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_0_2_1_Label));
        SpecialControlHandler.Add("g48_1_3_0_0_2_2_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_0_2_2_0_Label));
        SpecialControlHandler.Add("g48_1_3_0_0_2_3_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_0_2_3_0_Label));
        SpecialControlHandler.Add("g48_1_3_0_0_2_4_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_0_2_4_0_Label));
        SpecialControlHandler.Add("g48_1_3_0_0_2_5_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_0_2_5_0_Label));

        // Three blocks for the top three guilds, with flag background, flag shape, place number, a
        // caption and the guild name. The ranks are fixed at 1, 2 and 3 in the callbacks and are
        // not taken from the control key.
        SpecialControlHandler.Add("g48_1_3_0_1_0_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_0_1_0_BG));
        SpecialControlHandler.Add("g48_1_3_0_1_0_1_1_Shape", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_0_1_1_Shape));
        SpecialControlHandler.Add("g48_1_3_0_1_0_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_0_2_Label));
        SpecialControlHandler.Add("g48_1_3_0_1_0_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_0_3_Label));
        SpecialControlHandler.Add("g48_1_3_0_1_0_4_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_0_4_Label));
        SpecialControlHandler.Add("g48_1_3_0_1_1_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_1_1_0_BG));
        SpecialControlHandler.Add("g48_1_3_0_1_1_1_1_Shape", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_1_1_1_Shape));
        SpecialControlHandler.Add("g48_1_3_0_1_1_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_1_2_Label));
        SpecialControlHandler.Add("g48_1_3_0_1_1_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_1_3_Label));
        SpecialControlHandler.Add("g48_1_3_0_1_1_4_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_1_4_Label));
        SpecialControlHandler.Add("g48_1_3_0_1_2_1_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_2_1_0_BG));
        SpecialControlHandler.Add("g48_1_3_0_1_2_1_1_Shape", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_2_1_1_Shape));
        SpecialControlHandler.Add("g48_1_3_0_1_2_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_2_2_Label));
        SpecialControlHandler.Add("g48_1_3_0_1_2_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_2_3_Label));
        SpecialControlHandler.Add("g48_1_3_0_1_2_4_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_1_2_4_Label));

        // The reward block on page 0. The first label switches on the global reward state, and the
        // next three are fixed strings.
        SpecialControlHandler.Add("g48_1_3_0_2_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_2_2_Label));
        SpecialControlHandler.Add("g48_1_3_0_2_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_2_3_Label));
        SpecialControlHandler.Add("g48_1_3_0_2_4_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_2_4_Label));
        SpecialControlHandler.Add("g48_1_3_0_2_5_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_2_5_Label));
        
        // The apply button and its two labels. Their callbacks read the global reward state and
        // the player's own GWarState, so they change together with OnClick_GwarApplyBtn.
        SpecialControlHandler.Add("g48_1_3_0_2_1_1_Btn", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_2_1_1_Btn));
        SpecialControlHandler.Add("g48_1_3_0_2_1_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_2_1_1_0_Label));
        SpecialControlHandler.Add("g48_1_3_0_2_1_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_2_1_2_Label));
        
        // Footer strings for page 0. The same two callbacks are reused for the page 3 footer
        // further down.
        SpecialControlHandler.Add("g48_1_3_0_4_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_4_0_Label));
        SpecialControlHandler.Add("g48_1_3_0_4_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_4_1_Label));

        // Column headers for the rank grid. The shared column-label callbacks are also registered
        // for the info grid below, so renaming a header string changes it on both pages.
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_RankColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_LeagueColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_FlagColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_LevelColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_GuildNameColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_5_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_GuildMasterColumnLabel));
        SpecialControlHandler.Add("g48_1_3_1_1_0_0_6_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_GuildPowerColumnLabel));
        // Cells of one rank-grid row. In these callbacks keyValue is a guild id and KeyVar is the
        // zero-based row position, matching SetKeyValue and SetKeyName in UpdateGWarRankList.
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_0_BG));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_1_Rank", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_1_Rank));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_2_League", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_2_League));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_3_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_3_0_BG));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_3_1_Shape", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_3_1_Shape));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_4_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_4_Level));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_5_GuildName", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_5_GuildName));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_6_MasterName", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_6_MasterName));
        SpecialControlHandler.Add("g48_1_3_1_1_1_0_0_7_Power", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_1_1_0_0_7_Power));

        // Rank page footer: a caption, then the player's guild overall rank and fight point, each
        // filled into a localized format string.
        SpecialControlHandler.Add("g48_1_3_1_2_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_2_1_Label));
        SpecialControlHandler.Add("g48_1_3_1_2_2_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_2_2_0_Label));
        SpecialControlHandler.Add("g48_1_3_1_2_2_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_1_2_2_1_Label));

        // Info-grid headers. Position 0 reuses the rank column label and position 1 reuses the
        // level label from the rank grid.
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_RankColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_LevelColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_GuildMemberColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_GuildPositionColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_WinRateColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_5_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_WinColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_6_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_LoseColumnLabel));
        SpecialControlHandler.Add("g48_1_3_2_1_0_0_7_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_PointColumnLabel));
        // Cells of one info-grid row. Here keyValue is a member account id and KeyVar is the row
        // position set by UpdateGWarInfoList.
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_0_BG", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_0_BG));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_1_Rank", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_1_Rank));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_2_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_2_Level));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_3_Name));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_4_Position", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_4_Position));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_5_WinRate", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_5_WinRate));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_6_Win", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_6_Win));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_7_Lose", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_7_Lose));
        SpecialControlHandler.Add("g48_1_3_2_1_1_0_0_8_Point", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_1_1_0_0_8_Point));


        // Info page footer with the player's own row rank and attack point.
        SpecialControlHandler.Add("g48_1_3_2_2_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_2_1_0_Label));
        SpecialControlHandler.Add("g48_1_3_2_2_1_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_2_1_1_Label));

        // The player's guild name shown on the info page.
        SpecialControlHandler.Add("g48_1_3_2_3_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_2_3_0_Label));
        
        // Applicant section heading and its "(count/max)" counter on the edit page.
        SpecialControlHandler.Add("g48_1_3_3_0_0_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_0_0_Label));
        SpecialControlHandler.Add("g48_1_3_3_0_0_1_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_0_1_Count));

        // Column headers of the applicant grid.
        SpecialControlHandler.Add("g48_1_3_3_0_1_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_1_0_0_Name));
        SpecialControlHandler.Add("g48_1_3_3_0_1_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_1_0_1_Name));
        SpecialControlHandler.Add("g48_1_3_3_0_1_0_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_1_0_2_Name));
        SpecialControlHandler.Add("g48_1_3_3_0_1_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_1_0_3_Name));
        SpecialControlHandler.Add("g48_1_3_3_0_1_0_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_1_0_4_Name));

        // Cells of one applicant row. keyValue is the applicant's account id, as added by
        // UpdateApplicantList. The state button callback decides whether accepting is possible.
        SpecialControlHandler.Add("g48_1_3_3_0_2_0_0_1_Position", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_2_0_0_1_Position));
        SpecialControlHandler.Add("g48_1_3_3_0_2_0_0_2_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_2_0_0_2_Level));
        SpecialControlHandler.Add("g48_1_3_3_0_2_0_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_2_0_0_3_Name));
        SpecialControlHandler.Add("g48_1_3_3_0_2_0_0_4_Power", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_2_0_0_4_Power));
        SpecialControlHandler.Add("g48_1_3_3_0_2_0_0_5_StateBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_2_0_0_5_StateBtn));

        // Participant section heading and its "(count/20)" counter.
        SpecialControlHandler.Add("g48_1_3_3_1_0_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_0_0_Label));
        SpecialControlHandler.Add("g48_1_3_3_1_0_1_Count", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_0_1_Count));

        // The participant grid headers reuse the applicant header callbacks, so both grids always
        // show the same column titles.
        SpecialControlHandler.Add("g48_1_3_3_1_1_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_1_0_0_Name));
        SpecialControlHandler.Add("g48_1_3_3_1_1_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_1_0_1_Name));
        SpecialControlHandler.Add("g48_1_3_3_1_1_0_2_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_1_0_2_Name));
        SpecialControlHandler.Add("g48_1_3_3_1_1_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_1_0_3_Name));
        SpecialControlHandler.Add("g48_1_3_3_1_1_0_4_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_0_1_0_4_Name));

        // Cells of one participant row. keyValue is the member account id added by
        // UpdateParticipantList.
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_1_Position", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_1_Position));
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_1_0_Label));
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_2_Level", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_2_Level));
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_3_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_3_Name));
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_4_Power", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_4_Power));
        SpecialControlHandler.Add("g48_1_3_3_1_2_0_0_5_StateBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_1_2_0_0_5_StateBtn));
        
        // The join block on the edit page. Its button is bound to the same click handler as the
        // page 0 apply button.
        SpecialControlHandler.Add("g48_1_3_3_3_0_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_3_0_0_Label));
        SpecialControlHandler.Add("g48_1_3_3_3_1_JoinBtn", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_3_3_1_JoinBtn));
        
        // The join button label uses the apply button label callback, so both buttons read the
        // same request/cancel text.
        SpecialControlHandler.Add("g48_1_3_3_3_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_2_1_1_0_Label));

        // The page 3 footer shows the same two strings as the page 0 footer.
        SpecialControlHandler.Add("g48_1_3_3_2_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_4_0_Label));
        SpecialControlHandler.Add("g48_1_3_3_2_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g48_1_3_0_4_1_Label));

        // Click and toggle bindings are added after all control callbacks are registered.
        InitButtonHandler();
        InitToggleHandler();
    }

    /// <summary>
    /// Binds button names to method names, which are given as strings, so renaming a handler method
    /// breaks the binding without any compile error.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g48_1_3_0_0_0_2_TooltipBtn", "OnClick_GWarGuideBtn");
        EventButtonAdder("g48_1_3_0_0_1_2_TooltipBtn", "OnClick_RewardInfoBtn");
        // Both apply and join buttons send the same apply/cancel request through
        // OnClick_GwarApplyBtn.
        EventButtonAdder("g48_1_3_0_2_1_1_Btn", "OnClick_GwarApplyBtn");
        EventButtonAdder("g48_1_3_3_3_1_JoinBtn", "OnClick_GwarApplyBtn");
        // The ParamGameObject variants pass the clicked object to the handler, which reads the
        // member id from its UIContents key.
        EventButtonAdder_ParamGameObject("g48_1_3_3_0_2_0_0_5_StateBtn", "OnClick_MemberEntryBtn");
        EventButtonAdder_ParamGameObject("g48_1_3_3_1_2_0_0_5_StateBtn", "OnClick_MemberCancelBtn");
        EventButtonAdder_ParamGameObject("g48_1_3_3_1_2_0_0_1_PositionBtn", "OnClick_MemberPositionBtn");
    }

    /// <summary>
    /// The last argument is the tab index that OnChangeTab receives as param. It must match the
    /// order of the pages under g48_1_3_Group.
    /// </summary>
    void InitToggleHandler()
    {
        EventToggleAdder("g48_1_2_0_Tab", "OnChangeTab", 0);
        EventToggleAdder("g48_1_2_1_Tab", "OnChangeTab", 1);
        EventToggleAdder("g48_1_2_2_Tab", "OnChangeTab", 2);
        EventToggleAdder("g48_1_2_3_Tab", "OnChangeTab", 3);
    }

    /// <summary>
    /// Binds a popup list on the participant position control to OnChangeRole, which turns the
    /// selected item into a role index.
    /// </summary>
    protected void InitPopupListHandler()
    {
        EventPopupListAdder("g48_1_3_3_1_2_0_0_1_Position", "OnChangeRole");
    }


    /// <summary>
    /// Opens a guide article whose id is stored as a localized string. If the string does not parse
    /// as an Int32, nothing happens.
    /// </summary>
    void OnClick_GWarGuideBtn()
    {
        var AID = CSUtils.GetLocalString("GuildWarGuideArticleId");
        var iAID = 0;
        if (Int32.TryParse(AID, out iAID))
        {
            GLink.sharedInstance().executeArticle(iAID);
        }
    }

    void OnClick_RewardInfoBtn()
    {
        // The opened window is cast with "as" and used straight away, so the g48_4 prefab must
        // carry a CSG48_4 component. The argument 1 is passed on to its InitUI.
        var dlg = TSingleton<UIPrefabManager>.Instance.UIOpen( "g48_4", true, false) as CSG48_4;
        dlg.InitUI(1);
    }

    /// <summary>
    /// Sends either an apply request or a cancel request for the player, based on the player's
    /// current GWarState in their own guild.
    /// </summary>
    void OnClick_GwarApplyBtn()
    {
        var GuildID = CSPlayer.Instance.Get_GuildID_Me();
        var member = GuildManager.Instance.Find_GuildMember(GuildID, CSPlayer.Instance.GetMyAID());
        // When the player is not found as a member of their guild, no request is sent.
        if (member != null)
        {
            // Type 1 is sent for a member in state NONE. Any other state, including REQUEST or
            // ENTRY, sends type 2.
            var Type = 1;
            if (member.GetGWarState() == GWAR_APPLY_STATE.NONE)
            {
                Type = 1; //Request
            }
            else
            {
                Type = 2; //Cancel
            }
            // The target is the player's own account id, and the final argument is always 0 here.
            TSingleton<CSGamePacket>.Instance.RequestGWarApply((long)Type, CSPlayer.Instance.GetMyAID(), 0);
        }
    }

    /// <summary>
    /// Accept handler for an applicant row. The clicked button's UIContents key holds the member
    /// account id that UpdateApplicantList stored.
    /// </summary>
    void OnClick_MemberEntryBtn(UnityEngine.GameObject go)
    {
        var content = go.GetComponent<UIContents>();
        var MemberID = content.GetKeyValue();
        var Type = 3; //2:취소,3:수락,4:거절
        // Type 3 is sent for the row's member. The button is enabled only while that member is in
        // REQUEST state (see the applicant StateBtn callback).
        TSingleton<CSGamePacket>.Instance.RequestGWarApply((long)Type, MemberID, 0);
    }

    /// <summary>
    /// Handler for a participant row. It sends type 4 for the member stored in the row's UIContents
    /// key. The button is enabled only for members in ENTRY state.
    /// </summary>
    void OnClick_MemberCancelBtn(UnityEngine.GameObject go)
    {
        var content = go.GetComponent<UIContents>();
        var MemberID = content.GetKeyValue();
        var Type = 4; //2:취소,3:수락,4:거절
        TSingleton<CSGamePacket>.Instance.RequestGWarApply((long)Type, MemberID, 0);
    }

    /// <summary>
    /// Opens the g48_6 role picker next to the clicked participant row and mirrors the row's role
    /// arrow sprite while the picker is open.
    /// </summary>
    void OnClick_MemberPositionBtn(UnityEngine.GameObject go)
    {
        if(go == null)
            return;

        // The row is stored before the picker opens, because OnClickRole reads the member id from
        // it when a choice comes back.
        mSelectEditPosObj = go;

        List<string> strlist = new List<string>();
        // Builds exactly three entries, for GWAR_ROLE 0, 1 and 2. The position of each entry in
        // the list becomes the role index that OnClickRole sends.
        for (int i = 0; i <= 2; i++)
        {
            var e = (GWAR_ROLE)i;
            string strGWarRole = GuildManager.Instance.GetStrGuildWarRole(e);
            strlist.Add(strGWarRole);
        }

        // The delegate targets OnClickRole by name on this object. CSG48_6 receives it together
        // with the anchor transform and the list.
        EventDelegate del = new EventDelegate(this, "OnClickRole");
        var dlg = TSingleton<UIPrefabManager>.Instance.UIOpen( "g48_6", true, false) as CSG48_6;
        if (dlg != null)
        {
            // The picker is positioned from the clicked row's transform and fills its item list
            // from strlist.
            dlg.InitUI(go.transform, strlist, del);
            dlg.UpdateItemList();

            var RoleSprite = UtilHelper.Find<UnityEngine.Transform>(mSelectEditPosObj.transform, "g48_1_3_3_1_2_0_0_1_1_Sprite");
            if (RoleSprite)
            {
                // Running tweens on the sprite are cancelled first so that a half-finished flip
                // does not fight the new one. scaleX then animates the x scale to -1 over 0.3
                // seconds, which mirrors the arrow.
                LeanTween.cancel(RoleSprite.gameObject);
                LeanTween.scaleX(RoleSprite.gameObject, -1f, 0.3f);
            }
        }
    }

    /// <summary>
    /// Called by the g48_6 picker with the chosen list index. A negative index sends nothing but
    /// still restores the arrow and closes the picker, so it can serve as a dismiss.
    /// </summary>
    public void OnClickRole(int index)
    {
        // Without a stored row there is no member id to act on, so the picker is left as it is.
        if(mSelectEditPosObj == null) return;
        var content = mSelectEditPosObj.GetComponent<UIContents>();
        var MemberID = content.GetKeyValue();
        // The index maps directly to a GWAR_ROLE value because the picker list was built in role
        // order 0 to 2.
        if (index >= 0)
        {
            TSingleton<CSGamePacket>.Instance.RequestChangedRole(MemberID, index);
        }

        // Scales the arrow back to +1 over 0.3 seconds, undoing the mirror applied when the picker
        // opened.
        var RoleSprite = UtilHelper.Find<UnityEngine.Transform>(mSelectEditPosObj.transform, "g48_1_3_3_1_2_0_0_1_1_Sprite");
        if (RoleSprite)
        {
            LeanTween.cancel(RoleSprite.gameObject);
            LeanTween.scaleX(RoleSprite.gameObject, 1f, 0.3f);
        }

        // Closes the picker and forgets the row, so a later click starts fresh.
        TSingleton<UIPrefabManager>.Instance.UIDelete("g48_6");
        mSelectEditPosObj = null;
    }

    /// <summary>
    /// Toggle handler with param = tab index. It also runs for toggles that are off, but only the
    /// toggle whose value is now true changes mCurrentTab and rebuilds the page.
    /// </summary>
    void OnChangeTab(int param, UnityEngine.GameObject go)
    {
        if (go != null)
        {
            var toggle = go.GetComponent<UIToggle>();
            if (toggle != null)
            {
                // Acting only on the toggle that is on prevents the toggle being switched off from
                // taking over the current tab.
                if (toggle.value == true)
                {
                    mCurrentTab = param;
                    RefreshTabContents();
                }
            }
        }
    }

    /// <summary>
    /// Popup-list route for role changes. It reads the member id from the same object's UIContents
    /// and sends the index of the selected string within the popup's items.
    /// </summary>
    public void OnChangeRole(UnityEngine.GameObject a_GO)
    {
        var content = a_GO.GetComponent<UIContents>();
        var MemberID = content.GetKeyValue();

        var popup = a_GO.GetComponent<UIPopupList>();
        var strValue = popup.value;
        // IndexOf gives -1 when the value is not among the items, and in that case no request goes
        // out. The position must equal the GWAR_ROLE order used elsewhere.
        var RoleIdx = popup.items.IndexOf(strValue);
        if (RoleIdx >= 0)
        {
            TSingleton<CSGamePacket>.Instance.RequestChangedRole(MemberID, RoleIdx);
        }
    }

    /// <summary>
    /// Formats the player's gold with group separators, for example 1234567 as "1,234,567" under a
    /// culture with comma grouping. A negative amount gives an empty label.
    /// </summary>
    string Onxxx_g48_1_1_1_0_2_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        var myGold = CSPlayer.Instance.GetMyGold();
        if (myGold >= 0)
        {
            noname = string.Format("{0:N0}", myGold);
        }
        return noname;
    }
    /// <summary>
    /// Same formatting as the gold label, applied to silver.
    /// </summary>
    string Onxxx_g48_1_1_1_1_2_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        var mySilver = CSPlayer.Instance.GetMySilver();
        if (mySilver >= 0)
        {
            noname = string.Format("{0:N0}", mySilver);
        }
        return noname;
    }
    /// <summary>
    /// Returns the player's combined order text as given by CSPlayer.
    /// </summary>
    string Onxxx_g48_1_1_1_2_2_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;

        return CSPlayer.Instance.GetString_AllOrder();
    }

    /// <summary>
    /// Window title text. It is the same localized key as the first tab label and the title set in
    /// InitUI.
    /// </summary>
    string Onxxx_g48_1_1_5_Title(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG48_1__3");
    }

    /// <summary>
    /// Tab labels: each returns a fixed localized string, with keys 3 to 6 for tabs 0 to 3.
    /// </summary>
    string Onxxx_g48_1_2_0_1_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__3");
        return noname;
    }
    string Onxxx_g48_1_2_1_1_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__4");
        return noname;
    }
    string Onxxx_g48_1_2_2_1_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__5");
        return noname;
    }
    string Onxxx_g48_1_2_3_1_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__6");
        return noname;
    }

    /// <summary>
    /// Page 0 headings: fixed localized strings with keys 20 to 26.
    /// </summary>
    string Onxxx_g48_1_3_0_0_0_1_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__20");
        return noname;
    }
    string Onxxx_g48_1_3_0_0_1_1_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__21");
        return noname;
    }
    string Onxxx_g48_1_3_0_0_2_1_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__22");
        return noname;
    }
    string Onxxx_g48_1_3_0_0_2_2_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__23");
        return noname;
    }
    string Onxxx_g48_1_3_0_0_2_3_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__24");
        return noname;
    }
    string Onxxx_g48_1_3_0_0_2_4_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__25");
        return noname;
    }
    string Onxxx_g48_1_3_0_0_2_5_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__26");
        return noname;
    }
    
    /// <summary>
    /// Flag background for the first-placed guild. The guild id comes from the war rank 1 lookup
    /// and not from keyValue, and the path is built by Onxxx_GuildFlagBG.
    /// </summary>
    string Onxxx_g48_1_3_0_1_0_1_0_BG(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string path = string.Empty;
        // If no guild holds this rank, the lookup value is passed on and the flag helper returns
        // an empty path for an id of 0 or less or for an unknown guild.
        var guildID = GuildManager.Instance.GetGuilDIdByGWarRank(1);
        path = Onxxx_GuildFlagBG(cgo, KeyVar, guildID, out resultType, xxxPar);
        return path;
    }
    string Onxxx_g48_1_3_0_1_0_1_1_Shape(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string path = string.Empty;
        var guildID = GuildManager.Instance.GetGuilDIdByGWarRank(1);
        path = Onxxx_GuildFlagShape(cgo, KeyVar, guildID, out resultType, xxxPar);
        return path;
    }
    /// <summary>
    /// The place number is a literal, because this block always shows rank 1. The rank 2 and rank 3
    /// blocks return "2" and "3".
    /// </summary>
    string Onxxx_g48_1_3_0_1_0_2_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = "1";
        return noname;
    }
    /// <summary>
    /// Shared caption for all three top-guild blocks (key 27).
    /// </summary>
    string Onxxx_g48_1_3_0_1_0_3_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__27");
        return noname;
    }
    /// <summary>
    /// Name of the guild holding war rank 1. It stays empty when no guild is found.
    /// </summary>
    string Onxxx_g48_1_3_0_1_0_4_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        var guildID = GuildManager.Instance.GetGuilDIdByGWarRank(1);
        var guild = GuildManager.Instance.Find_Guild(guildID);
        if (guild != null)
        {
            noname = guild.Name;
        }
        return noname;
    }
    /// <summary>
    /// Rank 2 version of the flag background. It differs from the rank 1 block only in the rank
    /// passed to GetGuilDIdByGWarRank.
    /// </summary>
    string Onxxx_g48_1_3_0_1_1_1_0_BG(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string path = string.Empty;
        var guildID = GuildManager.Instance.GetGuilDIdByGWarRank(2);
        path = Onxxx_GuildFlagBG(cgo, KeyVar, guildID, out resultType, xxxPar);
        return path;
    }
    string Onxxx_g48_1_3_0_1_1_1_1_Shape(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string path = string.Empty;
        var guildID = GuildManager.Instance.GetGuilDIdByGWarRank(2);
        path = Onxxx_GuildFlagShape(cgo, KeyVar, guildID, out resultType, xxxPar);
        return path;
    }
    string Onxxx_g48_1_3_0_1_1_2_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = "2";
        return noname;
    }
    string Onxxx_g48_1_3_0_1_1_3_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__27");
        return noname;
    }
    string Onxxx_g48_1_3_0_1_1_4_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        var guildID = GuildManager.Instance.GetGuilDIdByGWarRank(2);
        var guild = GuildManager.Instance.Find_Guild(guildID);
        if (guild != null)
        {
            noname = guild.Name;
        }
        return noname;
    }
    /// <summary>
    /// Rank 3 version of the flag background, built the same way as rank 1 and 2.
    /// </summary>
    string Onxxx_g48_1_3_0_1_2_1_0_BG(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string path = string.Empty;
        var guildID = GuildManager.Instance.GetGuilDIdByGWarRank(3);
        path = Onxxx_GuildFlagBG(cgo, KeyVar, guildID, out resultType, xxxPar);
        return path;
    }
    string Onxxx_g48_1_3_0_1_2_1_1_Shape(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string path = string.Empty;
        var guildID = GuildManager.Instance.GetGuilDIdByGWarRank(3);
        path = Onxxx_GuildFlagShape(cgo, KeyVar, guildID, out resultType, xxxPar);
        return path;
    }
    string Onxxx_g48_1_3_0_1_2_2_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = "3";
        return noname;
    }
    string Onxxx_g48_1_3_0_1_2_3_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__27");
        return noname;
    }
    string Onxxx_g48_1_3_0_1_2_4_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        var guildID = GuildManager.Instance.GetGuilDIdByGWarRank(3);
        var guild = GuildManager.Instance.Find_Guild(guildID);
        if (guild != null)
        {
            noname = guild.Name;
        }
        return noname;
    }

    /// <summary>
    /// Turns a guild id (passed as keyValue) into the sprite path of its flag background. It reads
    /// BG_COLOR_ID from the guild and looks that index up in the GuildFlag table's GFG_IMG_PATH
    /// column.
    /// </summary>
    string Onxxx_GuildFlagBG(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string path = string.Empty;
        // An id of 0 or less, or a guild that is not loaded, yields an empty path.
        if (keyValue > 0)
        {
            var guild = GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                long bgColorCSVIndex = 0;
                // The value read here is used directly as the row index into the GuildFlag table.
                guild.GetData((int)GUILD_INFO.BG_COLOR_ID, out bgColorCSVIndex);
                path =  CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", bgColorCSVIndex);
            }
        }
        return path;
    }

    /// <summary>
    /// Like Onxxx_GuildFlagBG, but the index read is FLAG_SHAPE_ID. Both helpers read the same
    /// GFG_IMG_PATH column, so background and shape images live in one table.
    /// </summary>
    string Onxxx_GuildFlagShape(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string path = string.Empty;
        if (keyValue > 0)
        {
            var guild = GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                long shapeCSVIndex = 0;
                guild.GetData((int)GUILD_INFO.FLAG_SHAPE_ID, out shapeCSVIndex);
                path = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", shapeCSVIndex);
            }
        }
        return path;
    }

    /// <summary>
    /// Picks one of three localized strings for reward states 0, 1 and 2. Any other state value
    /// leaves the label empty.
    /// </summary>
    string Onxxx_g48_1_3_0_2_2_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;

        long rewardGetState = 0;
        GlobalInfo.Instance.GetData((int)GLOBAL_INFO_NUMBER.GWAR_REWARD_GET_STATE, out rewardGetState);
        if (rewardGetState == 0) //보상 받기전
        {
            noname = CSUtils.GetLocalString("CSG48_1__31");
        }
        else if(rewardGetState == 1) //보상 받을수있음
        {
            noname = CSUtils.GetLocalString("CSG48_1__32");
        }
        else if(rewardGetState == 2) //보상 받은 상태
        {
            noname = CSUtils.GetLocalString("CSG48_1__33");
        }

        return noname;
    }
    /// <summary>
    /// Fixed reward-block strings (keys 28 to 30).
    /// </summary>
    string Onxxx_g48_1_3_0_2_3_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__28");
        return noname;
    }
    string Onxxx_g48_1_3_0_2_4_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__29");
        return noname;
    }
    string Onxxx_g48_1_3_0_2_5_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__30");
        return noname;
    }
    /// <summary>
    /// Fades the control fully in when keyValue &gt; 0 and the reward state is 1, and fully out
    /// otherwise. It returns None because it changes alpha directly instead of giving text.
    /// </summary>
    string Onxxx_g48_1_3_0_2_1_Btn(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string noname = string.Empty;

        if (keyValue > 0)
        {
            bool interactable = false;
            long rewardGetState = 0;
            GlobalInfo.Instance.GetData((int)GLOBAL_INFO_NUMBER.GWAR_REWARD_GET_STATE, out rewardGetState);
            if (rewardGetState == 1)
            {
                interactable = true;
            }

            // Alpha 1.0 shows the widget and alpha 0 hides it, without disabling it. When keyValue
            // is 0 or less, the alpha is not touched at all.
            if (interactable)
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 1.0f); 
            }
            else
            {
                TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(cgo, 0); 
            }
        }
        return noname;
    }
    /// <summary>
    /// Enables the apply button only while the global reward state is 1. For any other state it is
    /// shown but not interactable.
    /// </summary>
    string Onxxx_g48_1_3_0_2_1_1_Btn(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string noname = string.Empty;
        bool interactable = false;
        long rewardGetState = 0;
        GlobalInfo.Instance.GetData((int)GLOBAL_INFO_NUMBER.GWAR_REWARD_GET_STATE, out rewardGetState);
        if (rewardGetState == 1)
        {
            interactable = true;
        }
        TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, interactable);
        return noname;
    }
    /// <summary>
    /// Apply button caption. While the reward state is 0 it always reads the request text.
    /// Otherwise it reads request text for a member in NONE state, cancel text for any other state,
    /// and a separate string when the player is not a guild member.
    /// </summary>
    string Onxxx_g48_1_3_0_2_1_1_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;

        long rewardGetState = 0;
        GlobalInfo.Instance.GetData((int)GLOBAL_INFO_NUMBER.GWAR_REWARD_GET_STATE, out rewardGetState);
        //보상을 안주는 상황
        if (rewardGetState == 0)
        {
            noname = CSUtils.GetLocalString("CSG48_1__1");
            return noname;
        }

        // This split matches OnClick_GwarApplyBtn, where NONE sends type 1 and any other state
        // sends type 2, so the caption names the action the click will take.
        var GuildID = CSPlayer.Instance.Get_GuildID_Me();
        var member = GuildManager.Instance.Find_GuildMember(GuildID, CSPlayer.Instance.GetMyAID());
        if (member != null)
        {
            if (member.GetGWarState() == GWAR_APPLY_STATE.NONE)
            {
                noname = CSUtils.GetLocalString("CSG48_1__1");
            }
            else
            {
                noname = CSUtils.GetLocalString("CSG48_1__2");
            }
        }
        else
        {
            noname = CSUtils.GetLocalString("CSG48_1__51");
        }
        return noname;
    }
    /// <summary>
    /// Helper text under the apply button. It depends only on the player's GWarState (NONE gives
    /// key 34, any other state gives key 35), and stays empty for a non-member.
    /// </summary>
    string Onxxx_g48_1_3_0_2_1_2_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        var GuildID = CSPlayer.Instance.Get_GuildID_Me();
        var member = GuildManager.Instance.Find_GuildMember(GuildID, CSPlayer.Instance.GetMyAID());
        if (member != null)
        {
            if (member.GetGWarState() == GWAR_APPLY_STATE.NONE)
            {
                noname = CSUtils.GetLocalString("CSG48_1__34");
            }
            else
            {
                noname = CSUtils.GetLocalString("CSG48_1__35");
            }
        }
        return noname;
    }
    /// <summary>
    /// Fixed footer strings. They are also registered for the page 3 footer.
    /// </summary>
    string Onxxx_g48_1_3_0_4_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__36");
        return noname;
    }
    string Onxxx_g48_1_3_0_4_1_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__37");
        return noname;
    }

    /// <summary>
    /// Column header strings shared by the rank and info grids. Each returns one fixed localized
    /// key, 7 to 19.
    /// </summary>
    string Onxxx_RankColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__7");
        return noname;
    }
    string Onxxx_LeagueColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__8");
        return noname;
    }
    string Onxxx_FlagColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__19");
        return noname;
    }
    string Onxxx_LevelColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__9");
        return noname;
    }
    string Onxxx_GuildNameColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__10");
        return noname;
    }
    string Onxxx_GuildMasterColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__11");
        return noname;
    }
    string Onxxx_GuildPowerColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__12");
        return noname;
    }
    string Onxxx_GuildMemberColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__13");
        return noname;
    }
    string Onxxx_GuildPositionColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__14");
        return noname;
    }
    string Onxxx_WinRateColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__15");
        return noname;
    }
    string Onxxx_WinColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__16");
        return noname;
    }
    string Onxxx_LoseColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__17");
        return noname;
    }
    string Onxxx_PointColumnLabel(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__18");
        return noname;
    }

    /// <summary>
    /// Alternating row background for the rank grid. With KeyVar as the zero-based row, gap = row +
    /// 1, so rows 1, 3, 5 (the 2nd, 4th, 6th) get the stripe sprite, and rows 0, 2, 4 get an empty
    /// path.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_0_BG(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strPath = string.Empty;
        if (keyValue > 0)
        {
            // Example: KeyVar 3 gives gap 4, which is even, so the row is striped. KeyVar 2 gives
            // gap 3, which is odd, so the path stays empty.
            var gap = KeyVar + 1;
            if (gap % 2 == 0)
            {
                strPath = "GuildLeague_1021";
            }
        }
        return strPath;
    }
    /// <summary>
    /// The displayed rank is the row position plus one, so the order of GetGWarRankList decides the
    /// ranks. For example KeyVar 0 shows "1".
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_1_Rank(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            // Only rows with a real guild id (keyValue > 0) get a number. Empty cells stay blank.
            name = ((long)(KeyVar + 1)).ToString();
        }
        return name;
    }
    /// <summary>
    /// The league text is fetched by guild id, but only when the guild itself is loaded in
    /// GuildManager.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_2_League(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0 )
        {
            var guild = GuildManager.Instance.Find_Guild(keyValue);
            long League = 0;
            if (guild != null)
            {
                name = GuildManager.Instance.GetStrGWarLeagueByGuildID(keyValue);
            }
        }
        return name;
    }
    /// <summary>
    /// Always returns an empty image name. The flag cells use the separate _3_0_BG and _3_1_Shape
    /// callbacks.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_3_Flag(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            var guild = GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
            }
        }
        return name;
    }
    /// <summary>
    /// Flag background cell. It passes the row's guild id straight to Onxxx_GuildFlagBG.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_3_0_BG(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            long guildID = keyValue;
            name = Onxxx_GuildFlagBG(cgo, KeyVar, guildID, out resultType, xxxPar);       
        }
        return name;
    }
    /// <summary>
    /// Flag shape cell. It passes the row's guild id to Onxxx_GuildFlagShape.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_3_1_Shape(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            long guildID = keyValue;
            name = Onxxx_GuildFlagShape(cgo, KeyVar, guildID, out resultType, xxxPar);
        }
        return name;
    }
    /// <summary>
    /// Guild level cell. It shows LEVEL as read from the guild, including 0, and is blank only for
    /// an unknown guild or an id of 0 or less.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_4_Level(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            var guild = GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                long guildLevel = 0;
                guild.GetData((int)GUILD_INFO.LEVEL, out guildLevel);
                name = guildLevel.ToString();
            }
        }
        return name;
    }
    /// <summary>
    /// Guild name cell, blank when the guild is not loaded.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_5_GuildName(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            var guild = GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                name = guild.Name;
            }
        }
        return name;
    }
    /// <summary>
    /// Guild master cell. It reads MASTER_AID from the guild and asks CSUsersInfo for that player's
    /// name.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_6_MasterName(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            var guild = GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                long masterID = 0;
                guild.GetData((int)GUILD_INFO.MASTER_AID, out masterID);
                name = CSUsersInfo.Instance.GetPlayerName(masterID);
            }
        }
        return name;
    }
    /// <summary>
    /// Guild power cell. It shows FIGHT_POINT formatted by GetString_Currency.
    /// </summary>
    string Onxxx_g48_1_3_1_1_1_0_0_7_Power(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            var guild = GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                long guildPower = 0;
                guild.GetData((int)GUILD_INFO.FIGHT_POINT, out guildPower);
                name = CSUtils.Instance.GetString_Currency(guildPower);
            }
        }
        return name;
    }

    /// <summary>
    /// Fixed caption of the rank page footer.
    /// </summary>
    string Onxxx_g48_1_3_1_2_1_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__38");
        return noname;
    }
    /// <summary>
    /// The player's guild overall rank, filled into the {0} slot of a localized format. A player
    /// without a guild gets the raw format string back.
    /// </summary>
    string Onxxx_g48_1_3_1_2_2_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__39");
        var AID = CSPlayer.Instance.GetMyAID();
        var Guild = GuildManager.Instance.GetGuildByAID(AID);
        if (Guild != null)
        {
            var strRank = "-";
            long maxWin = 0;
            Guild.GetData((int)GUILD_INFO.GWAR_LEAGUE, out maxWin);
            long Rank = 0;
            Guild.GetData((int)GUILD_INFO.GWAR_LEAGUE_RANK, out Rank);
            // Overall rank = (league − 1) × 4 + rank within the league, which assumes four guilds
            // per league. Example: league 2, league rank 3 gives 4 + 3 = 7. League 1, rank 2 gives
            // 2.
            Rank = ((maxWin - 1) * 4) + Rank;
            // A result of 0 or less, for example league 0 and rank 0 giving -4, shows "-" instead
            // of a number.
            if (Rank > 0)
            {
                strRank = Rank.ToString();
            }
            // The format string from key 39 must contain a {0} placeholder, or the rank is
            // dropped.
            noname = string.Format(noname, strRank);
        }

        return noname;
    }
    /// <summary>
    /// The player's guild fight point in the {0} slot of format key 40. A value of 0 or less shows
    /// "-".
    /// </summary>
    string Onxxx_g48_1_3_1_2_2_1_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__40");
        var AID = CSPlayer.Instance.GetMyAID();
        var Guild = GuildManager.Instance.GetGuildByAID(AID);
        if (Guild != null)
        {
            var strScore = "-";
            long AttackPoint = 0;
            Guild.GetData((int)GUILD_INFO.FIGHT_POINT, out AttackPoint);
            if (AttackPoint > 0)
            {
                strScore = CSUtils.Instance.GetString_Currency(AttackPoint);
            }
            noname = string.Format(noname, strScore);
        }

        return noname;
    }

    /// <summary>
    /// Same striping rule as the rank grid, applied to the info grid. Rows at odd KeyVar get the
    /// stripe sprite.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_0_BG(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        string strPath = string.Empty;
        if (keyValue > 0)
        {
            var gap = KeyVar + 1;
            if (gap % 2 == 0)
            {
                strPath = "GuildLeague_1021";
            }
        }
        return strPath;
    }
    /// <summary>
    /// Row number in the info grid, taken from the list position that UpdateGWarInfoList assigned.
    /// For example KeyVar 4 shows "5".
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_1_Rank(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            name = ((long)(KeyVar + 1)).ToString();
        }
        return name;
    }
    /// <summary>
    /// Player level cell. A level of 0 or less leaves the cell blank, unlike the edit-page level
    /// cells, which print 0.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_2_Level(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            var strLevel = CSUsersInfo.Instance.GetPlayerLevel(keyValue);
            if (strLevel > 0)
            {
                name = strLevel.ToString();
            }
        }
        return name;
    }
    /// <summary>
    /// Player name by account id.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_3_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            name = CSUsersInfo.Instance.GetPlayerName(keyValue);
        }
        return name;
    }
    /// <summary>
    /// Guild position cell. A duty id of 0 or less leaves it blank. Otherwise the name comes from
    /// the GuildMGrade table's GLDMG_NAME column.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_4_Position(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if(keyValue > 0)
        {
            var gradeID = GuildManager.Instance.GetDutyID(keyValue);
            if(gradeID > 0)
            {
                name = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", gradeID);
            }
        }
        return name;
    }
    /// <summary>
    /// Win rate cell. It finds the member through their guild id and divides wins by wins plus
    /// losses as a percentage with at most one decimal.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_5_WinRate(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            long guildID = GuildManager.Instance.GetGuildID(keyValue);
            var member = GuildManager.Instance.Find_GuildMember(guildID, keyValue);
            long WinCount;
            long LoseCount = 0;
            float WinRate = 0;
            if (member != null)
            {
                member.GetData((int)GUILD_MEMBER_INFO.GWAR_WIN_COUNT, out WinCount);
                member.GetData((int)GUILD_MEMBER_INFO.GWAR_LOSE_COUNT, out LoseCount);
                // With no games, or with the member missing, the rate stays 0 and the cell reads
                // "0%". This also avoids dividing by zero.
                var total = WinCount + LoseCount;
                if (total == 0)
                {
                    WinRate = 0;
                }
                else
                {
                    // The float cast keeps the fraction. Example: 2 wins and 1 loss give 2 / 3 ×
                    // 100 = 66.67, shown as "66.7%". 3 wins and 1 loss show "75%".
                    WinRate = WinCount / (float)total * 100;
                }
            }
            // "{0:0.#}" drops a zero decimal, so 50.0 prints as "50" and 66.67 as "66.7".
            name = string.Format("{0:0.#}", WinRate) + "%";
        }
        return name;
    }
    /// <summary>
    /// Win count cell. It shows "0" when the member cannot be found.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_6_Win(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            long guildID = GuildManager.Instance.GetGuildID(keyValue);
            var member = GuildManager.Instance.Find_GuildMember(guildID, keyValue);
            long WinCount = 0;
            if (member != null)
            {
                member.GetData((int)GUILD_MEMBER_INFO.GWAR_WIN_COUNT, out WinCount);
            }
            name = WinCount.ToString();
        }
        return name;
    }
    /// <summary>
    /// Loss count cell. It shows "0" when the member cannot be found.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_7_Lose(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            long guildID = GuildManager.Instance.GetGuildID(keyValue);
            var member = GuildManager.Instance.Find_GuildMember(guildID, keyValue);
            long LoseCount = 0;
            if (member != null)
            {
                member.GetData((int)GUILD_MEMBER_INFO.GWAR_LOSE_COUNT, out LoseCount);
            }
            name = LoseCount.ToString();
        }
        return name;
    }
    /// <summary>
    /// Attack point cell, as a plain number without currency formatting. It shows "0" when the
    /// member cannot be found.
    /// </summary>
    string Onxxx_g48_1_3_2_1_1_0_0_8_Point(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            long guildID = GuildManager.Instance.GetGuildID(keyValue);
            var member = GuildManager.Instance.Find_GuildMember(guildID, keyValue);
            long AttackPoint = 0;
            if (member != null)
            {
                member.GetData((int)GUILD_MEMBER_INFO.GWAR_ATTACK_POINT, out AttackPoint);
            }
            name = AttackPoint.ToString();
        }
        return name;
    }

    /// <summary>
    /// The player's own position in the guild result list, filled into format key 41. It shows "-"
    /// when the player's id is not in that list.
    /// </summary>
    string Onxxx_g48_1_3_2_2_1_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__41");
        var AID = CSPlayer.Instance.GetMyAID();
        var Guild = GuildManager.Instance.GetGuildByAID(AID);
        if (Guild != null)
        {
            var strRank = "-";
            var ResultList = Guild.GetMyGWarResultInfoList();
            // IndexOf is zero-based, so being third in the list yields 2 here and displays "3".
            long Rank = ResultList.IndexOf(AID);
            if (Rank >= 0)
            {
                strRank = (Rank+1).ToString();
            }
            noname = string.Format(noname, strRank);
        }

        return noname;
    }
    /// <summary>
    /// The player's own attack point in format key 42. It shows "-" when the member entry is
    /// missing or the value is 0 or less.
    /// </summary>
    string Onxxx_g48_1_3_2_2_1_1_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__42");
        var AID = CSPlayer.Instance.GetMyAID();
        var Guild = GuildManager.Instance.GetGuildByAID(AID);
        if (Guild != null)
        {
            var strScore = "-";
            long AttackPoint = 0;
            var member = Guild.Find_Member(AID);
            if (member != null)
            {
                member.GetData((int)GUILD_MEMBER_INFO.GWAR_ATTACK_POINT, out AttackPoint);
            }
            if (AttackPoint > 0)
            {
                strScore = CSUtils.Instance.GetString_Currency(AttackPoint);
            }
            noname = string.Format(noname, strScore);
        }

        return noname;
    }

    /// <summary>
    /// Guild name of the player's guild, looked up by account id. It is blank without a guild.
    /// </summary>
    string Onxxx_g48_1_3_2_3_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        var AID = CSPlayer.Instance.GetMyAID();
        var Guild = GuildManager.Instance.GetGuildByAID(AID);
        if (Guild != null)
        {
            noname = Guild.Name;
        }

        return noname;
    }

    /// <summary>
    /// Fixed heading of the applicant section.
    /// </summary>
    string Onxxx_g48_1_3_3_0_0_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__49");
        return noname;
    }
    /// <summary>
    /// Applicant counter "(count/max)". count is the number of listed applicants whose state is
    /// still REQUEST. max is the full list size, but only while the reward state is 1, and 0
    /// otherwise.
    /// </summary>
    string Onxxx_g48_1_3_3_0_0_1_Count(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        var AID = CSPlayer.Instance.GetMyAID();
        var Guild = GuildManager.Instance.GetGuildByAID(AID);
        if (Guild != null)
        {
            long rewardGetState = 0;
            GlobalInfo.Instance.GetData((int)GLOBAL_INFO_NUMBER.GWAR_REWARD_GET_STATE, out rewardGetState);
            var applicantList = Guild.GetGwarApplicantList();
            int max = 0;
            int count = 0;
            // Example: 5 applicants with 3 still requesting show "(3/5)" in reward state 1 and
            // "(3/0)" in any other state.
            if (rewardGetState == 1)
            {
                max = applicantList.Count;
            }
            for (int i = 0; i < applicantList.Count; i++)
            {
                var memberID = applicantList[i];
                var member = Guild.Find_Member(memberID);
                if (member != null)
                {
                    // Applicants who are not found in the guild, or whose state has moved on from
                    // REQUEST, are left out of count but still included in max.
                    if (member.GetGWarState() == GWAR_APPLY_STATE.REQUEST)
                    {
                        count++;
                    }
                }
            }
            noname = "(" + count.ToString() + "/" + max.ToString() + ")";
        }

        return noname;
    }
    string Onxxx_g48_1_3_3_1_0_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__50");
        return noname;
    }
    /// <summary>
    /// Participant counter. count is the participant list size and the cap shown is the constant
    /// 20. For example 7 participants give "(7/20)".
    /// </summary>
    string Onxxx_g48_1_3_3_1_0_1_Count(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        var AID = CSPlayer.Instance.GetMyAID();
        var Guild = GuildManager.Instance.GetGuildByAID(AID);
        if (Guild != null)
        {
            long rewardGetState = 0;
            GlobalInfo.Instance.GetData((int)GLOBAL_INFO_NUMBER.GWAR_REWARD_GET_STATE, out rewardGetState);
            var participantList = Guild.GetGWarParticipantList();
            int max = 20;
            int count = participantList.Count;
            noname = "(" + count.ToString() + "/" + max.ToString() + ")";
        }

        return noname;
    }


    /// <summary>
    /// Applicant grid headers, also used for the participant grid (keys 43 to 47).
    /// </summary>
    string Onxxx_g48_1_3_3_0_1_0_0_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__43");
        return noname;
    }
    string Onxxx_g48_1_3_3_0_1_0_1_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__44");
        return noname;
    }
    string Onxxx_g48_1_3_3_0_1_0_2_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__45");
        return noname;
    }
    string Onxxx_g48_1_3_3_0_1_0_3_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__46");
        return noname;
    }
    string Onxxx_g48_1_3_3_0_1_0_4_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__47");
        return noname;
    }

    /// <summary>
    /// Applicant position cell. It uses the same duty-to-grade-name lookup as the info grid.
    /// </summary>
    string Onxxx_g48_1_3_3_0_2_0_0_1_Position(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            var gradeID = GuildManager.Instance.GetDutyID(keyValue);
            if (gradeID > 0)
            {
                name = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", gradeID);
            }
        }
        return name;
    }
    /// <summary>
    /// Applicant level. Unlike the info grid, a level of 0 is printed as "0".
    /// </summary>
    string Onxxx_g48_1_3_3_0_2_0_0_2_Level(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            name = CSUsersInfo.Instance.GetPlayerLevel(keyValue).ToString();
        }
        return name;
    }
    string Onxxx_g48_1_3_3_0_2_0_0_3_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            name = CSUsersInfo.Instance.GetPlayerName(keyValue);
        }
        return name;
    }
    /// <summary>
    /// Applicant power as recorded by GetLastMaxPower, formatted as currency.
    /// </summary>
    string Onxxx_g48_1_3_3_0_2_0_0_4_Power(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            long power = CSPlayer.Instance.GetLastMaxPower(keyValue);
            name = CSUtils.Instance.GetString_Currency(power);
        }
        return name;
    }
    /// <summary>
    /// Enables the accept button only when all four conditions hold: reward state 1, the player may
    /// edit the guild war (IsEditableGwar), the applicant is found in the player's guild, and the
    /// applicant is still in REQUEST state.
    /// </summary>
    string Onxxx_g48_1_3_3_0_2_0_0_5_StateBtn(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string noname = string.Empty;
        if (keyValue > 0)
        {
            bool interactable = false;
            long rewardGetState = 0;
            GlobalInfo.Instance.GetData((int)GLOBAL_INFO_NUMBER.GWAR_REWARD_GET_STATE, out rewardGetState);
            if (rewardGetState == 1)
            {
                // Editing rights are checked for the viewing player and not for the row's member.
                if (GuildManager.Instance.IsEditableGwar(CSPlayer.Instance.GetMyAID()) == true)
                {
                    long myGuildID = CSPlayer.Instance.Get_GuildID_Me();
                    var member = GuildManager.Instance.Find_GuildMember(myGuildID, keyValue);
                    if(member != null)
                    {
                        // Once an applicant has left REQUEST state, the button turns off on the
                        // next refresh, so OnClick_MemberEntryBtn cannot resend for that row.
                        if (member.GetGWarState() == GWAR_APPLY_STATE.REQUEST)
                        {
                            interactable = true;
                        }
                    }
                }
            }
            // The button state is set whenever keyValue > 0. An empty row (keyValue 0 or less)
            // keeps whatever state it last had.
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, interactable);
        }
        return noname;
    }
    
    /// <summary>
    /// Always yields an empty string. The visible role name for participants comes from the
    /// _1_0_Label callback.
    /// </summary>
    string Onxxx_g48_1_3_3_1_2_0_0_1_Position(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        if (keyValue > 0)
        {
            var myGuildID = CSPlayer.Instance.Get_GuildID_Me();
            var member = GuildManager.Instance.Find_GuildMember(myGuildID, keyValue);
            if (member != null)
            {
                var GWarRole = member.GetGuildMemberRole();
            }
        }
        return noname;
    }
    /// <summary>
    /// Participant role text. It reads the member's role and converts it with GetStrGuildWarRole,
    /// the same conversion the picker list uses.
    /// </summary>
    string Onxxx_g48_1_3_3_1_2_0_0_1_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        if (keyValue > 0)
        {
            var myGuildID = CSPlayer.Instance.Get_GuildID_Me();
            var member = GuildManager.Instance.Find_GuildMember(myGuildID, keyValue);
            if (member != null)
            {
                var GWarRole = member.GetGuildMemberRole();
                noname = GuildManager.Instance.GetStrGuildWarRole(GWarRole);
            }
        }
        return noname;
    }        
    /// <summary>
    /// Participant level, printed even when it is 0.
    /// </summary>
    string Onxxx_g48_1_3_3_1_2_0_0_2_Level(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            name = CSUsersInfo.Instance.GetPlayerLevel(keyValue).ToString();
        }
        return name;
    }
    string Onxxx_g48_1_3_3_1_2_0_0_3_Name(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            name = CSUsersInfo.Instance.GetPlayerName(keyValue);
        }
        return name;
    }
    /// <summary>
    /// Participant power from GetLastMaxPower, formatted as currency.
    /// </summary>
    string Onxxx_g48_1_3_3_1_2_0_0_4_Power(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string name = string.Empty;
        if (keyValue > 0)
        {
            long power = CSPlayer.Instance.GetLastMaxPower(keyValue);
            name = CSUtils.Instance.GetString_Currency(power);
        }
        return name;
    }
    /// <summary>
    /// Participant button. It has the same gates as the applicant button, except that the member
    /// must be in ENTRY state. Its click sends type 4 through OnClick_MemberCancelBtn.
    /// </summary>
    string Onxxx_g48_1_3_3_1_2_0_0_5_StateBtn(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string noname = string.Empty;
        if (keyValue > 0)
        {
            bool interactable = false;
            long rewardGetState = 0;
            GlobalInfo.Instance.GetData((int)GLOBAL_INFO_NUMBER.GWAR_REWARD_GET_STATE, out rewardGetState);
            if (rewardGetState == 1)
            {
                if (GuildManager.Instance.IsEditableGwar(CSPlayer.Instance.GetMyAID()) == true)
                {
                    long myGuildID = CSPlayer.Instance.Get_GuildID_Me();
                    var member = GuildManager.Instance.Find_GuildMember(myGuildID, keyValue);
                    if (member != null)
                    {
                        if (member.GetGWarState() == GWAR_APPLY_STATE.ENTRY)
                        {
                            interactable = true;
                        }
                    }
                }
            }
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, interactable);
        }
        return noname;
    }

    /// <summary>
    /// Fixed caption of the join block.
    /// </summary>
    string Onxxx_g48_1_3_3_3_0_0_Label(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string noname = string.Empty;
        noname = CSUtils.GetLocalString("CSG48_1__48");
        return noname;
    }

    /// <summary>
    /// Join button, interactable only while the reward state is 1, the same rule as the page 0
    /// apply button.
    /// </summary>
    string Onxxx_g48_1_3_3_3_1_JoinBtn(UnityEngine.GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string noname = string.Empty;
        bool interactable = false;
        long rewardGetState = 0;
        GlobalInfo.Instance.GetData((int)GLOBAL_INFO_NUMBER.GWAR_REWARD_GET_STATE, out rewardGetState);
        if (rewardGetState == 1)
        {
            interactable = true;
        }
        TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, interactable);
        return noname;
    }

    /// <summary>
    /// Rebuilds the rank grid from GetGWarRankList. Each item carries a guild id as its key value
    /// and its list position as its key name, which the row callbacks turn into rank number and
    /// stripe.
    /// </summary>
    void UpdateGWarRankList()
    {
        List<long> rankList = GuildManager.Instance.GetGWarRankList();
        UnityEngine.GameObject goGrid = GetGameObject("g48_1_3_1_1_1_0_Grid");
        // Without the grid object or its UIReuseGrid component, the method stops before clearing
        // anything.
        if (goGrid == null) return;
        UIReuseGrid reuse = goGrid.GetComponent<UIReuseGrid>();
        if (reuse == null) return;

        // InitData runs only on first use. Later refreshes reuse the initialized grid and only
        // replace its items.
        if (!reuse.IsInit())
        {
            reuse.InitData(null);
        }
        // Old items are removed first so that a shorter list leaves no stale rows.
        reuse.ClearItem(false);

        for (int i = 0; i < rankList.Count; i++)
        {
            UIReuseContentsData d = new UIReuseContentsData();
            d.SetKeyValue(rankList[i]);
            // The key name is the zero-based position that the Rank and BG callbacks read as
            // KeyVar.
            d.SetKeyName(i);
            reuse.AddItem(d, false);
        }
        // Cells are redrawn once after all items are added, not per item.
        reuse.UpdateAllCellData();
    }

    /// <summary>
    /// Rebuilds the member result grid for the player's guild. The list stays empty when the guild
    /// or the player's member entry is missing, or when that entry is pending, and the grid is
    /// still cleared in that case.
    /// </summary>
    void UpdateGWarInfoList()
    {
        List<long> infoList = new List<long>();
        var AID = CSPlayer.Instance.GetMyAID();
        var GuildID = CSPlayer.Instance.Get_GuildID_Me();
        var guild = GuildManager.Instance.Find_Guild(GuildID);
        if (guild != null)
        {
            var Member = guild.Find_Member(AID);
            if (Member != null)
            {
                // Only a non-pending member gets the result list. A pending member sees an empty
                // grid.
                if (!Member.IsPending())
                {
                    infoList = guild.GetMyGWarResultInfoList();
                }
            }
        }

        // The grid is emptied and refilled even when infoList is empty, so a player who leaves the
        // guild sees no old rows.
        UnityEngine.GameObject goGrid = GetGameObject("g48_1_3_2_1_1_0_Grid");
        if (goGrid == null) return;
        UIReuseGrid reuse = goGrid.GetComponent<UIReuseGrid>();
        if (reuse == null) return;
        mApplicantGrid = reuse;

        if (!reuse.IsInit())
        {
            reuse.InitData(null);
        }
        reuse.ClearItem(false);

        for(int i = 0; i < infoList.Count; i++)
        {
            UIReuseContentsData d = new UIReuseContentsData();
            d.SetKeyValue(infoList[i]);
            d.SetKeyName(i);
            reuse.AddItem(d, false);
        }
        reuse.UpdateAllCellData();
    }

    /// <summary>
    /// Rebuilds the applicant grid from the guild's GWar applicant list. The guild id comes from
    /// GuildManager's own record here, not from CSPlayer.
    /// </summary>
    void UpdateApplicantList()
    {
        List<long> applicantList = new List<long>();
        // An unknown guild leaves the list empty, which clears the grid.
        var GuildID = GuildManager.Instance.GetMyGuildID();
        var guild = GuildManager.Instance.Find_Guild(GuildID);
        if (guild != null)
        {
            applicantList = guild.GetGwarApplicantList();
        }

        UnityEngine.GameObject goGrid = GetGameObject("g48_1_3_3_0_2_0_Grid");
        if (goGrid == null) return;
        UIReuseGrid reuse = goGrid.GetComponent<UIReuseGrid>();
        if (reuse == null) return;
        mApplicantGrid = reuse;

        if (!reuse.IsInit())
        {
            reuse.InitData(null);
        }
        reuse.ClearItem(false);

        for (int i = 0; i < applicantList.Count; i++)
        {
            UIReuseContentsData d = new UIReuseContentsData();
            // Only the member account id is stored. No key name is set, because the applicant row
            // callbacks use keyValue alone.
            d.SetKeyValue(applicantList[i]);
            reuse.AddItem(d, false);
        }
        reuse.UpdateAllCellData();
    }


    /// <summary>
    /// Rebuilds the participant grid from GetGWarParticipantList in the same way as the applicant
    /// grid.
    /// </summary>
    void UpdateParticipantList()
    {
        List<long> participantList = new List<long>();
        var GuildID = GuildManager.Instance.GetMyGuildID();
        var guild = GuildManager.Instance.Find_Guild(GuildID);
        if (guild != null)
        {
            participantList = guild.GetGWarParticipantList();
        }

        UnityEngine.GameObject goGrid = GetGameObject("g48_1_3_3_1_2_0_Grid");
        if (goGrid == null) return;
        UIReuseGrid reuse = goGrid.GetComponent<UIReuseGrid>();
        if (reuse == null) return;
        mParticipantGrid = reuse;

        if (!reuse.IsInit())
        {
            reuse.InitData(null);
        }
        reuse.ClearItem(false);

        for (int i = 0; i < participantList.Count; i++)
        {
            UIReuseContentsData d = new UIReuseContentsData();
            d.SetKeyValue(participantList[i]);
            reuse.AddItem(d, false);
        }
        reuse.UpdateAllCellData();
    }

    
    /// <summary>
    /// Switches the UI to the given tab as if the user had clicked it.
    /// </summary>
    void SelectTab(int index)
    {
        UnityEngine.Transform TabGroup = GetUIGameObject("g48_1_2_TabGroup");
        if (TabGroup == null) return;
        // Transform.GetChild throws when index is not below childCount, so index must name an
        // existing tab under g48_1_3_Group's sibling g48_1_2_TabGroup.
        UnityEngine.Transform Tab = TabGroup.GetChild(index);
        if (Tab == null) return;

        UIToggle toggle = Tab.GetComponentInChildren<UIToggle>();
        if (toggle == null) return;
        // ToggleOn is asked to switch the toggle on through CSUtilManager.
        TSingleton<CSUtilManager>.Instance.ToggleOn(toggle);
        // OnChangeTab is called directly, so the page is set and rebuilt even if the toggle was
        // already on and no change event would arrive.
        OnChangeTab(index, toggle.gameObject);
    }

    /// <summary>
    /// Page 0 refresh. RefreshChildren re-runs the callbacks under the top-three block and the
    /// reward block, so they read current guild ranks and reward state.
    /// </summary>
    public void UpdateMainTab()
    {
        UnityEngine.GameObject goRank = GetGameObject("g48_1_3_0_1_Rank");
        RefreshChildren(goRank);

        UnityEngine.GameObject goRewardState = GetGameObject("g48_1_3_0_2_State");
        RefreshChildren(goRewardState);
    }
    /// <summary>
    /// Page 1 refresh, which rebuilds the ranking grid.
    /// </summary>
    public void UpdateRankTab()
    {
        UpdateGWarRankList();
    }
    /// <summary>
    /// Page 2 refresh, which rebuilds the member result grid.
    /// </summary>
    public void UpdateInfoTab()
    {
        UpdateGWarInfoList();
    }
    /// <summary>
    /// Page 3 refresh. It re-evaluates both counters and the join button's children, then rebuilds
    /// the applicant and participant grids.
    /// </summary>
    public void UpdateEditTab()
    {
        UnityEngine.GameObject goGWarApplicant = GetGameObject("g48_1_3_3_0_0_1_Count");
        RefreshControl(goGWarApplicant);

        UnityEngine.GameObject goGWarParticipant = GetGameObject("g48_1_3_3_1_0_1_Count");
        RefreshControl(goGWarParticipant);

        UnityEngine.GameObject goGWarJoinBtn = GetGameObject("g48_1_3_3_3_1_JoinBtn");
        RefreshChildren(goGWarJoinBtn);
                
        // The grids are rebuilt after the counters, and each row's callbacks then evaluate their
        // own button state.
        UpdateApplicantList();
        UpdateParticipantList();
    }

    /// <summary>
    /// Runs the refresh for mCurrentTab. A value outside 0 to 3 refreshes nothing.
    /// </summary>
    public void UpdateTab()
    {
        if (mCurrentTab == 0)
        {
            UpdateMainTab();
        }
        else if(mCurrentTab == 1)
        {
            UpdateRankTab();
        }
        else if(mCurrentTab == 2)
        {
            UpdateInfoTab();
        }
        else if (mCurrentTab == 3)
        {
            UpdateEditTab();
        }
    }

    /// <summary>
    /// Shows the page for mCurrentTab, refreshes it, then hides every other page.
    /// </summary>
    public void RefreshTabContents()
    {
        UnityEngine.Transform groupTab = GetUIGameObject("g48_1_3_Group");
        if (groupTab == null) return;
        // Page order under g48_1_3_Group must match the tab indexes. An index not below childCount
        // makes GetChild throw.
        UnityEngine.Transform TabContent = groupTab.GetChild(mCurrentTab);
        if (TabContent == null) return;
        // The chosen page is made active before UpdateTab fills it, so its controls are active
        // while their callbacks run.
        TabContent.gameObject.SetActive(true);

        UpdateTab();
        
        // Every child other than the current one is switched off, which includes pages beyond
        // index 3 if there are any.
        for (int i = 0; i < groupTab.childCount;i++)
        {
            TabContent = groupTab.GetChild(i);
            if (mCurrentTab != i)
            {
                TabContent.gameObject.SetActive(false);
            } 
        }

    }

    /// <summary>
    /// Entry point after the window opens. It shows page 0, sets the window title and registers the
    /// window with the top HUD.
    /// </summary>
    public void InitUI()
    {
        // Selecting the tab first also sets mCurrentTab to 0 and builds page 0 through
        // OnChangeTab.
        SelectTab(0);
        
        string title = CSUtils.GetLocalString("CSG48_1__3");
        SetTitle(title);

        // The top HUD is opened in Default mode with this window as owner.
        TSingleton<CSOpenUIManager>.Instance.OnOpenUI_TopHUD(this, HUDType.Default);
    }
}
