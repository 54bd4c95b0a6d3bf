/*
 * Builds one member marker on the chaos map: a character sprite, a coloured name, a power value
 * with an animated icon, and a guild duty badge. SetData is the entry point after the prefab is
 * cloned. It looks up the child widgets, stores the IDs, registers the click handler and fills
 * every part in turn. The position comes from GuildChaosPos columns chosen by
 * GuildManager.CurChaosMapIndex, so that index must be set beforehand. Clicking the marker sends a
 * popular-point request for this member.
 */
using System;
using System.Text;
using UnityEngine;


public class CSG30_3 : MonoBehaviour
{
	//////////////////////////////////////////////////////////////////////////
	// OVERRIDE
	//////////////////////////////////////////////////////////////////////////
	#region OVERRIDE
    private long    m_GuildID   = 0;
    private long    m_ID        = 0;
    private long    m_Index     = 0;
                       
	private UILabel  m_Power;
	private UILabel  m_Name;
    private UISprite m_PowerIcon;
    private UISprite m_DutyIcon;
    private UIButton m_Button;

	private SpriteRenderer	m_SpriteRenderer = null;
    private Animator        m_Animator = null;



	/// <summary>
	/// The child widgets are looked up here rather than in Awake, so the setters below rely on
	/// SetData running first. Each call adds another onClick delegate, so calling it twice on one
	/// instance registers OnClickIcon twice.
	/// </summary>
	public void SetData( long guildID, long userID, long index)
	{
        m_Name      = UtilHelper.Find< UILabel >( transform, "g30_3_0_Name" );
        m_Power     = UtilHelper.Find< UILabel >( transform, "g30_3_1_Power/g30_3_1_0_Label" );
        m_PowerIcon = UtilHelper.Find< UISprite >( transform, "g30_3_1_Power/g30_3_1_1_Icon" );
        m_DutyIcon  = UtilHelper.Find< UISprite >( transform, "g30_3_1_Power/g30_3_1_2_Icon" );
        m_Button    = UtilHelper.Find< UIButton >( transform, "g30_3_2_Button" );

        m_GuildID   = guildID;
        m_ID        = userID;
        m_Index     = index;

        EventDelegate.Add(m_Button.onClick, OnClickIcon);

        SetSprite(m_ID);
        SetPosition(m_Index);
        SetName(m_ID);  
        SetPower(m_ID);
        SetPowerIcon(m_ID);
        SetDutyIcon(m_GuildID, m_ID);
           
    }

    public void OnDestroy()
    {
    }

    private void OnClickIcon()
    {      
        if (m_Button != null)
        {
            LanvoTra.PlayerData.GuildManager.Instance.Request_PopularPoint(m_ID);       
        }
    }

    /// <summary>
    /// 캐릭터 이미지 출력하는 함수
    /// </summary>
    /// <param name="userID">플레이어 아이디</param>
    private void SetSprite(long userID)
    {
        LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(userID);
        if (playerInfo != null)
        {
            long aTID = playerInfo.GetPlayerData(0, 10084);
            if (aTID > 0)
            {
                // The prefab path joins a fixed folder with the CommanderTID table's sprite entry
                // for the player's commander TID.
                string file = "External/SpriteCharacter/SHime_2DCharacter/" + CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_3DSPR", aTID);
                GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(file);
                if (go)
                {
                    go.transform.SetParent(transform);
                    go.transform.localScale = new Vector3(35.0f, 35.0f, 35.0f);
                    go.transform.localPosition = new Vector3(0, 0.0f, 0);
                    go.layer = LayerMask.NameToLayer("Character");

                    m_SpriteRenderer = go.GetComponent<SpriteRenderer>();
                    m_Animator = go.GetComponent<Animator>();

                    // The member counts as dead while the stored time is still ahead of the
                    // server-synced time. For example, if it converts to five minutes past the
                    // synced time, ts is +5 minutes and isDead becomes true.
                    long deadtime = playerInfo.GetPlayerData(0, 10082);
                    DateTime dateTime = CSUtils.GetConvertedDateTimeFromLong(deadtime);
                    TimeSpan ts = dateTime - TSingleton<CSTimeManager>.Instance.GetCurSyncTime();

                    bool isDead = false;
                    if (ts.CompareTo(TimeSpan.Zero) > 0)
                    {
                        isDead = true;
                    }

                    
                    // The animator is disabled so that it cannot drive the sprite away from the
                    // static dead image set next.
                    if (isDead && m_Animator)
                    {
                        m_Animator.enabled = false;
                        Sprite sprite = TSingleton<ResourceMgr>.Instance.OnLoad<Sprite>("External/SpriteCharacter/SHime_2DCharacter/Common/Dead_01");
                        if (m_SpriteRenderer)
                        {
                            m_SpriteRenderer.sprite = sprite;
                        }
                    }                    
                }
            }
        }
    }

    private void SetPosition(long index)
    {
        long mapIndex = LanvoTra.PlayerData.GuildManager.Instance.CurChaosMapIndex;
        // Table rows are 1-based, hence index + 1, and the column suffix is the map index; map 2,
        // for example, reads GCPOS_POS_X_2.
        long tidX = CSVDataParser.Instance.GetCSVIntData("GuildChaosPos", "GCPOS_POS_X_" + mapIndex, (index + 1));
        long tidY = CSVDataParser.Instance.GetCSVIntData("GuildChaosPos", "GCPOS_POS_Y_" + mapIndex, (index + 1));

        // Table Y is flipped, so a larger value moves the marker down. For example, tidX 612 and
        // tidY 156 give x = 150 and y = 150 + 5 = 155.
        float x = (tidX - 512.0f) * 1.5f;
        float y = (256.0f - tidY) * 1.5f;
        y = y + 5.0f;
        transform.localPosition = new Vector3(x, y, 0);
    }

    /// <summary>
    /// 캐릭터 이름 출력하는 함수
    /// </summary>
    private void SetName(long a_ID)
    {
        if (m_Name != null)
        {
            long myGuildID = CSPlayer.Instance.Get_GuildID_Me();
            long targetGuildID = CSPlayer.Instance.Get_GuildID(a_ID);
            StringBuilder builder = new StringBuilder();
            builder.Append("[");
            // This builds an NGUI colour tag "[RRGGBBAA]name[-]". The player's own name uses the
            // white constant, guild mates use one fixed colour, and members of other guilds use
            // another.
            if (targetGuildID == myGuildID)
            {
                if (a_ID == CSPlayer.Instance.GetMyAID())
                {
                    builder.Append(CSReadOnly.COLOR_HEX_WHITE);
                }
                else
                {
                    builder.Append("5AE5EEFF");
                }              
            }
            else
            {
                builder.Append("D91C1CFF");
            }

            builder.Append("]");
            builder.Append(CSUsersInfo.Instance.GetPlayerName(a_ID));
            builder.Append("[-]");

            m_Name.text = builder.ToString();
        }
    }

    /// <summary>
    /// 캐릭터 전투력 출력하는 함수
    /// </summary>
    /// <param name="id">플레이어 아이디</param>
    private void SetPower(long id)
    {
        if (m_Power != null && id > 0)
        {
            // Power is read from the player info and formatted with the same currency helper as
            // the guild point label.
            long powerpoint = CSPlayer.Instance.GetPlayerInfo(id).GetPlayerData(0, 10141);
            m_Power.text = CSUtils.Instance.GetString_Currency(powerpoint);
        }
    }

    private void SetPowerIcon(long id)
    {
        if (m_PowerIcon != null && id > 0)
        {
            long powerPoint = CSPlayer.Instance.GetLastMaxPower(id);
            string spriteName = string.Empty;

            // The icon reflects the last maximum power, not the current value. When a
            // UISpriteAnimation is present, it plays frames named spriteName_ at 5 frames per
            // second.
            spriteName = TSingleton<CSUtilManager>.Instance.GetPowerSpriteName(powerPoint);
            TSingleton<CSUtilManager>.Instance.SetUISprite(m_PowerIcon.gameObject, spriteName);
            UISpriteAnimation ani = m_PowerIcon.GetComponent<UISpriteAnimation>();
            if (ani)
            {
                ani.namePrefix = spriteName + "_";
                ani.framesPerSecond = 5;
                ani.Play();
            }

        }
    }

    private void SetDutyIcon(long guildID, long userID)
    {
        if (m_DutyIcon != null && userID > 0)
        {
            LanvoTra.PlayerData.GuildMember guildMember = LanvoTra.PlayerData.GuildManager.Instance.Find_GuildMember(guildID, userID);
            // Only master and cadre get a badge. Any other duty passes an empty sprite name to
            // SetUISprite.
            LanvoTra.GuildDuty duty = (LanvoTra.GuildDuty)(int)guildMember.GetVarValue(18103);
            string spriteName = string.Empty;
            if (duty == LanvoTra.GuildDuty.GUILDDUTY_MASTER)
            {
                spriteName = "ChaosArea_1020";
            }
            else if (duty == LanvoTra.GuildDuty.GUILDDUTY_CADRE)
            {
                spriteName = "ChaosArea_1021";
            }

            TSingleton<CSUtilManager>.Instance.SetUISprite(m_DutyIcon.gameObject, spriteName);
        }
    }
    #endregion
}
