/*
 * Places one opposing-team troop marker on the invasion dungeon screen and opens a detail UI when
 * it is clicked. SetData stores the troop ID, finds the character sprite, button and animation,
 * then looks the troop up among the opposing team's troops to get its slot index, type and session
 * state. The slot index picks one of five fixed positions, and markers right of center are
 * mirrored.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CSG22_5 : MonoBehaviour
{
    /// <summary>
    /// Troop OID this marker stands for; it is also the GameObject name.
    /// </summary>
    private long m_ID;
    /// <summary>
    /// Position of this troop in the opposing team's sorted key order; stays 0 when no troop
    /// matches.
    /// </summary>
    private long m_Index;
    /// <summary>
    /// Value of TROOPS_CITY_ATTACK_ABP, which decides what OnOpenUI opens.
    /// </summary>
    private long m_Type;

    private UISprite m_Sprite;
    private UIButton m_Button;
    private UISpriteAnimation m_Animation;

    public void OnDestroy()
    {
        // The clone is released under the object's name, which SetData set to the ID string.
        TSingleton<CS2DAssetManager>.Instance.DestroyClone("g22_5", gameObject.name);
    }

    public void SetData(long a_ID)
    {
        m_ID = a_ID;
        gameObject.name = m_ID.ToString();                          // Set ID
        m_Sprite = UtilHelper.Find<UISprite>(transform, "g22_5_1_Character");                   // Find Sprite
        m_Button = UtilHelper.Find<UIButton>(transform, "g22_5_1_Character");                   // Find Button
        m_Animation = UtilHelper.Find<UISpriteAnimation>(transform, "g22_5_1_Character");       // Find Animation
        // Order matters: components are found before OnUpdateData, which may call SetEnable on
        // them, and the position is set before SetFilp, which reads localPosition.x.
        EventDelegate.Add(m_Button.onClick, OnClickCharacter);      // Set Click Event
        OnUpdateData(m_ID);                                         // Set Troops Type and Index
        SetPosition(m_Index);                                       // Set Position
        SetFilp();                                                  // Set Filp (Sprite)
    }


    private void OnUpdateData(long a_ID)
    {
        // Only invasion dungeons are handled; otherwise index, type and enable state are left as
        // they were.
        LanvoTra.PlayerData.Dungeon curDungeonData = LanvoTra.PlayerData.DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
        if (curDungeonData != null)
        {
            LanvoTra.DUNGEON_TYPE type = curDungeonData.GetMode();
            if (type == LanvoTra.DUNGEON_TYPE.DT_INVASION)
            {
                LanvoTra.PlayerData.DunTeam otherTeam = curDungeonData.GetDunTeam(LanvoTra.PlayerData.DungeonTeamType.DF_OP);
                if (otherTeam != null)
                {
                    List<long> troopsDataKeys = otherTeam.M_troopObjectH.Keys.ToList();
                    if (troopsDataKeys != null)
                    {
                        // Keys are sorted so a troop's index does not depend on the key
                        // collection's order. Example: keys 30, 10, 20 become 10, 20, 30, so the
                        // troop under key 20 gets index 1, is placed at (240, -170) and is
                        // flipped.
                        troopsDataKeys.Sort();
                        for (int i = 0; i < troopsDataKeys.Count; i++)
                        {
                            LanvoTra.PlayerData.DunTroopsObject troopsObject = otherTeam.GetDunTroopObject(troopsDataKeys[i]);
                            if (troopsObject != null)
                            {
                                long ID = troopsObject.GetVarValue((int)TroopsVariant.TROOPS_USER_TROOPS_OID);
                                if (ID == m_ID)
                                {
                                    m_Index = i;
                                    m_Type = troopsObject.GetVarValue((int)TroopsVariant.TROOPS_CITY_ATTACK_ABP);
                                    // A positive session state hides the sprite and disables its
                                    // animation; zero or less shows them.
                                    long sessionState = troopsObject.GetVarValue((int)TroopsVariant.TROOPS_SESSION_STATE);
                                    if (sessionState > 0)
                                        SetEnable(false);
                                    else
                                        SetEnable(true);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private void SetEnable(bool a_IsEnable)
    {
        m_Sprite.enabled = a_IsEnable;
        m_Animation.enabled = a_IsEnable;
    }

    private void SetPosition(long a_Index)
    {
        transform.localPosition = GetTroopsPosition(a_Index);
    }

    private void SetFilp()
    {
        // Only markers right of center are mirrored; at x 0 or less the sprite's flip setting is
        // left unchanged.
        if (transform.localPosition.x > 0.0f)
        {
            m_Sprite.flip = UIBasicSprite.Flip.Horizontally;
        }
    }

    private Vector3 GetTroopsPosition(long a_Index)
    {
        Vector3 resultPosition = Vector3.zero;

        // Indexes 0 to 4 map to fixed slots; any other index falls back to the origin.
        if ((a_Index >= 0) && (a_Index <= 4))
        {
            switch ((int)a_Index)
            {
                case 0: resultPosition = new Vector3(-240.0f, -170.0f, 0.0f); break;
                case 1: resultPosition = new Vector3(240.0f, -170.0f, 0.0f); break;
                case 2: resultPosition = new Vector3(0.0f, 160.0f, 0.0f); break;
                case 3: resultPosition = new Vector3(-360.0f, 20.0f, 0.0f); break;
                case 4: resultPosition = new Vector3(360.0f, 20.0f, 0.0f); break;
            }
        }

        return resultPosition;
    }

    private void OnClickCharacter()
    {
        if (m_Button != null)
        {
            OnOpenUI(m_Type);
        }
    }

    /// <summary>
    /// Type 3 opens g31_2 and initializes it with this troop's ID; type 1 updates the g22_3 manager
    /// only if one is found, without opening it.
    /// </summary>
    private void OnOpenUI(long a_Type)
    {
        // 성인경우 
        if (a_Type == 3)
        {
            CSG31_2 uiUnitData = (CSG31_2)TSingleton<UIPrefabManager>.Instance.UIOpen("g31_2", true, false);                       // UI: 31_2 open
            if (uiUnitData != null)
            {
                uiUnitData.InitUI(m_ID);
            }
        }
        // 방어성인 경우
        else if (a_Type == 1)
        {
            CSG22_3 uiUnitData = (CSG22_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g22_3");
            if (uiUnitData != null)
            {
                uiUnitData.UpdateInfoUI(m_ID);
            }
        }
        // 일반행성인 경우
        else if (a_Type == 0)
        {
            long UserAID = LanvoTra.PlayerData.DungeonManager.Instance.GetUserAIDByDunTroopsObject(m_ID);
        }
    }

}
