/*
 * Drives one nation-group button on a map. SetData stores the group ID, finds the name label and
 * button among the children, and hooks the click handler. It then positions the button, spawns a
 * 2D character sprite and sets the name, in that order. The open and conquered state is checked
 * the same way in several places: an open group is conquered when the player's NPC flag for the
 * group's last troop position is positive. Clicking opens the g46_3 window for the group, or shows
 * a closed message.
 */
using UnityEngine;

/// <summary>
/// 주둔지 버튼
/// </summary>
public class CSG46_2 : MonoBehaviour
{
	long m_NationGroupID            = 0; //주둔지 GID

    UILabel m_Name                  = null;
    UISprite m_Icon                 = null; // 이미지 
    UIButton m_Button               = null;
	public void SetData(long a_NationGroupID)
	{
		m_NationGroupID	= a_NationGroupID;

        // Both children are looked up by fixed names under this transform. SetTroopsName later
        // relies on m_Name being found here.
        m_Name          = UtilHelper.Find<UILabel>(transform, "g46_2_0_Name");		
        m_Button        = UtilHelper.Find<UIButton>(transform, "g46_2_1_Button");
		
		EventDelegate.Add(m_Button.onClick, OnClickChange);
        
        // 위치 잡기
        SetPosition();

        // 2차원 캐릭터 이미지
        SetSprite();

        // 이름.
        SetTroopsName();
	}
    
	private void OnClickChange()
	{        
        // Plays the UI sound first, whatever the group's state.
        TSingleton<CSSoundManager>.Instance.OnPlaySoundUI("10010"); //UI사운드

        if (m_Button != null)
        {
            // 개방 여부 확인
            bool isOpenableNationBoss = TSingleton<CSUtilManager>.Instance.IsOpenableNationGID(m_NationGroupID);
            if (isOpenableNationBoss)
            {
                // 레지스터 여러개 생성을 방지 하기 위함.
                if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g46_3") == false)
                    TSingleton<UIPrefabManager>.Instance.UIValOpen("g46_3", 0, m_NationGroupID);
            }
            else
            {
                // A group that cannot be opened only shows the SYS_NAT_CLOSE system message.
                MsgSystem2.Instance.OnMessage("SYS_NAT_CLOSE", 0, 0, null);
            }
        }
	}

    /// <summary>
    /// 스프라이트로 이미지를 보여준다.
    /// </summary>
    void SetSprite()
    {
        // Nothing is spawned for group ID 0, for an empty image path, or for the placeholder "-".
        if (m_NationGroupID > 0) 
        {
            string imagePath = CSVDataParser.Instance.GetStringData("NationGroup", "NATG_IMG_SPRITE", m_NationGroupID);
            if (!string.IsNullOrEmpty(imagePath) && (string.Equals(imagePath, "-") == false))
            {                
                // The prefab path is the fixed character folder plus the table value.
                string nation_ImgPrefab = "External/SpriteCharacter/SHime_2DCharacter/" + imagePath;					
                GameObject go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(nation_ImgPrefab);
                if (go != null)
                {
                    go.transform.SetParent(transform);
                    // The spawned character is scaled by 35 on every axis, centred on the button
                    // and put on the Character layer.
                    go.transform.localScale     = new Vector3(35.0f, 35.0f, 35.0f);
                    go.transform.localPosition  = new Vector3(0.0f, 0.0f, 0.0f);
                    go.layer = LayerMask.NameToLayer("Character");
                    
                    SpriteRenderer s_Renderer  = go.GetComponent<SpriteRenderer>();
                    Animator anim              = go.GetComponent<Animator>();

                    // The state is applied only when the prefab has both an Animator and a
                    // SpriteRenderer. Otherwise the prefab keeps its default look.
                    if ((anim != null) && (s_Renderer != null))
                    {
                        // 개방 여부 확인
                        bool isOpenableNationBoss = TSingleton<CSUtilManager>.Instance.IsOpenableNationGID(m_NationGroupID);
                        if (isOpenableNationBoss)
                        {
                            // 해당 영지의 2번째 트루들을 가지고 정복인지 확인한다. 2번째 트루가 없으면 정복이 되지 않은것
                            long tposID = TSingleton<CSUtilManager>.Instance.GetLastTposIDByNationGID(m_NationGroupID);
                            long npcFlag = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(tposID, PLAYERDATA_KIND.NATION_NPCFLAG);
                            // A conquered group plays Stand_01 and an unconquered open group plays
                            // Move_01. Both are drawn in white.
                            if (npcFlag > 0)            // 정복했으면 서있는 모션
                                anim.Play("Stand_01");
                            else
                                anim.Play("Move_01");
                            s_Renderer.color = Color.white;
                        }
                        else
                        {
                            // A group that cannot be opened stands still and is tinted gray.
                            anim.Play("Stand_01");
                            s_Renderer.color = Color.gray;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 위치잡기
    /// </summary>
    void SetPosition()
    {
        if (m_NationGroupID > 0)
        {
            long firstNationTID = TSingleton<CSUtilManager>.Instance.GetFirstNationTIDByNationGID(m_NationGroupID);
            // The position comes from the button coordinates of the group's first nation TID,
            // lowered by 35. For example, x 100 and y 200 give (100, 165, 0). Without a nation TID
            // the button keeps its position.
            if (firstNationTID > 0)
            {
                float x = CSVDataParser.Instance.GetfloatData("Nation", "NAT_BTN_XPOS", firstNationTID);
                float y = CSVDataParser.Instance.GetfloatData("Nation", "NAT_BTN_YPOS", firstNationTID);
                // 위치 잡기
                transform.localPosition = new Vector3(x, y - 35.0f, 0);
            }
        }
    }

    /// <summary>
    /// 이미지 보여주기.
    /// </summary>
	void SetTroopsImage()
	{
        // Builds a frame prefix from the same image path and state. The suffix is _C_ for
        // conquered, _A_ for open but not conquered, and _D_ for closed. For example, path "abc"
        // when conquered starts on frame "abc_C_1" and animates "abc_C_*" at 2 frames per second.
        if (m_NationGroupID > 0)
        { 
            string imagePath = CSVDataParser.Instance.GetStringData("NationGroup", "NATG_IMG_SPRITE", m_NationGroupID);
            if (!string.IsNullOrEmpty(imagePath) && (string.Equals(imagePath, "-") == false))
            {
                string imageName = imagePath;
                // 개방 여부 확인
                bool isOpenableNationBoss = TSingleton<CSUtilManager>.Instance.IsOpenableNationGID(m_NationGroupID);
                if (isOpenableNationBoss)
                {                    
                    // 해당 영지의 2번째 트루들을 가지고 정복인지 확인한다. 2번째 트루가 없으면 정복이 되지 않은것
                    long tposID = TSingleton<CSUtilManager>.Instance.GetLastTposIDByNationGID(m_NationGroupID);
                    long npcFlag = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData( tposID, PLAYERDATA_KIND.NATION_NPCFLAG);
                    if (npcFlag > 0)            // 정복했으면
                        imageName = imagePath + "_C_";  // C 가 정복된 이미지.
                    else
                        imageName = imagePath + "_A_";  // A 가 정복안된 이미지.
                }
                else
                {
                    imageName = imagePath + "_D_";  // 닫힌 상태 이미지.
                }
                
                // Everything below is skipped when m_Icon is null.
                if (m_Icon != null)
                {
                    // The icon is sized to 110 by 110 before its first frame is set.
                    TSingleton<CSUtilManager>.Instance.SetUISpriteSize(m_Icon.gameObject, new Vector2(110f, 110f));   // 이미지 크기
                    TSingleton<CSUtilManager>.Instance.SetButtonState(m_Icon.gameObject, imageName + "1");            // 초기 프레임 이미지                    
                    
                    UISpriteAnimation uiSpriteAni = m_Icon.GetComponent<UISpriteAnimation>();
                    if (uiSpriteAni != null)
                    {
                        uiSpriteAni.namePrefix = imageName;     // 애니메이션 이미지 이름                        
                        uiSpriteAni.framesPerSecond = 2;
                    }
                }
            }
        }
	}

	/// <summary>
	/// 이름 보여주기.
	/// </summary>
	void SetTroopsName()
	{
		// The name is left unset when the group ID is 0 or the label was not found.
		if (m_NationGroupID > 0 && m_Name != null)
		{
            string troopsName = CSVDataParser.Instance.GetKoreanName("NationGroup", "NATG_NAME", m_NationGroupID); // 텍스트
            m_Name.text = troopsName;
		}
	}
}
