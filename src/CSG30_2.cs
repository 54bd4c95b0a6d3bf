/*
 * Shows a guild's chaos area map with one marker per member, and lets the player drag and
 * pinch-zoom it. The background callback picks one of three map sprites from the guild's place in
 * the chaos rank list. It stores that choice in GuildManager.CurChaosMapIndex, which CSG30_3 reads
 * to place markers, so the marker positions depend on that value being set first. The icon list
 * callback clones one g30_3 prefab per member. LateUpdate moves and scales the map and then clamps
 * its position so that the scaled sprite keeps covering the screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CSG30_2 : UIManager2
{
    //////////////////////////////////////////////////////////////////////////
    // OVERRIDE
    //////////////////////////////////////////////////////////////////////////
    #region OVERRIDE
    private GameObject mBGCollider = null;
    private Transform mMapTransform = null;
    private UISprite mBGSprite = null;
                         
    private Vector3 currPos;
    private Vector3 prevPos;

    private Vector3 moveVec;
    /// <summary>
    /// This is the starting offset of the map, applied once in InitUIManager.
    /// </summary>
    private Vector3 m_DefaultPos = new Vector3(200.0f, -100.0f, 0.0f);
    private float moveSpeed = 3.0f;

    /// <summary>
    /// This factor multiplies the per-frame touch delta when dragging.
    /// </summary>
    private float touchMoveSpeed = 0.5f;

    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        // SPECIAL CONTROL
        SpecialControlHandler.Add("g30_2_1_0_0_BG", Onxxx_ChaosBG);
        SpecialControlHandler.Add("g30_2_1_1_IconList", Onxxx_IconList);

        // Kept so that LateUpdate can ignore gestures while any other NGUI object is selected.
        mBGCollider = GetUIGameObject("g30_2_0_BG").gameObject;
        mMapTransform = GetUIGameObject("g30_2_1_Map");
        mMapTransform.localPosition = m_DefaultPos;
    }
    #endregion

    #region Special Control

    /// <summary>
    /// 맵 그림
    /// </summary>
    private string Onxxx_ChaosBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            List<long> guildList = CSRankManager.Instance.GetChaosGuildRankList();
            // Rank index 0–3 selects map 1 and 4–7 selects map 2. Anything else, including -1 for
            // a guild missing from the list, selects map 3. For example, a guild at index 5 gets
            // "MAP_GuildChaos_02".
            int index = guildList.IndexOf(keyValue);

            int mapID = 0;
            if (index >= 0 && index < 4)
            {
                mapID = 1;
            }
            else if (index >= 4 && index < 8)
            {
                mapID = 2;
            }
            else
            {
                mapID = 3;
            }

            LanvoTra.PlayerData.GuildManager.Instance.CurChaosMapIndex = mapID;

            string spriteName = "MAP_GuildChaos_0" + mapID;

            UISprite sprie = cgo.GetComponent<UISprite>();
            if (sprie != null)
            {
                TSingleton<CSUtilManager>.Instance.SetUISprite(cgo, spriteName);
                sprie.MakePixelPerfect();
            }

            // The sprite is cached even when it is null; LateUpdate then does nothing until a
            // sprite exists.
            mBGSprite = sprie;
        }

        // Null is returned because the sprite has already been applied directly to cgo.
        return null;
    }

    /// <summary>
    /// Icon List
    /// </summary>
    private string Onxxx_IconList(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (keyValue > 0)
        {
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.Find_Guild(keyValue);
            if (guild != null)
            {
                List<long> memberList = guild.GetList_Member();
                for (int i = 0, max = memberList.Count; i < max; i++)
                {
                    long userID = memberList[i];
                    // Non-positive member IDs are skipped. The clone name and the position slot
                    // both use the list index i, so the slots can have gaps.
                    if (userID <= 0)
                        continue;

                    GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone("g30_3", cgo.transform, Vector3.zero);

                    if (go != null)
                    {
                        go.name = i.ToString();

                        CSG30_3 comp = go.GetComponent<CSG30_3>();
                        if (comp != null)
                        {
                            comp.SetData(keyValue, userID, i);
                        }
                    }
                }
            }
        }

        return string.Empty;
    }


    /// <summary>
    /// Works only while nothing, or only the background collider, is selected. One finger drags the
    /// map by the frame delta times touchMoveSpeed and deltaTime. Two fingers add the pinch delta
    /// divided by 40 to the scale, clamped to the range 1–2; for example, a pinch delta of 20 adds
    /// 0.5.
    /// </summary>
    public void LateUpdate()
    {
        if (UICamera.selectedObject != null)
        {
            if (UICamera.selectedObject != mBGCollider)
                return;
        }

        if (mBGSprite == null)
            return;

        if (mMapTransform == null)
            return;

        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                prevPos = touch.position - touch.deltaPosition;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                moveVec = touch.deltaPosition;
                mMapTransform.Translate(touchMoveSpeed * moveVec * Time.deltaTime);
            }

        }
        else if (Input.touchCount == 2)
        {
            float pinchValue = TSingleton<CSInputManager>.Instance.GetPinchDelta();
            pinchValue = pinchValue / 40.0f;

            float aScale = mMapTransform.localScale.x;
            aScale += pinchValue;
            aScale = Mathf.Clamp(aScale, 1.0f, 2.0f);
            Vector3 scale = new Vector3(aScale, aScale, 0);
            mMapTransform.localScale = scale;
        }

        if (UIRoot.list.Count > 0)
        {
            float Ver_Distance = UIRoot.list[0].manualHeight / 2;
            float Hor_Distance = UIRoot.list[0].manualWidth / 2;

            // maxX is how far half of the scaled sprite width exceeds half of the screen width.
            // For example, width 2048, ratio 1 and manualWidth 1280 give 1024 - 640 = 384, so x is
            // clamped to ±384. If the map is narrower than the screen, that axis is pinned to 0.
            float ScaleRatio = mBGSprite.transform.parent.localScale.x * mMapTransform.localScale.x;        
            float maxX = ((ScaleRatio * mBGSprite.width) / 2.0f) - Hor_Distance;
            float maxY = ((ScaleRatio * mBGSprite.height) / 2.0f) - Ver_Distance;         
            
            Vector3 currPos = mMapTransform.localPosition;
            if (maxX > 0.0f)
            {  //좌우 검은색 상자 가리기
                currPos.x = Mathf.Clamp(currPos.x, -maxX, maxX);
            }
            else
            {
                currPos.x = 0.0f;
            }                             

            if (maxY > 0.0f)
            {    // 위아래 검은색 상자 가리기
                currPos.y = Mathf.Clamp(currPos.y, -maxY, maxY);
            }
            else
            {
                currPos.y = 0.0f;
            }

            mMapTransform.localPosition = currPos;
        }


    }
    #endregion
}
