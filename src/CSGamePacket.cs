/*
 * Encodes client requests into packets and reacts to server replies for items, heroes, squads,
 * shops, rankings, guild features and battles. Each request method allocates a byte buffer, writes
 * its fields through a COutputBuffer and hands the buffer, the writer's length and a command ID to
 * CSGameConnector.SendSerialPacket. Each receive method either gets values already decoded by its
 * caller or reads varints from a raw buffer with CInputBuffer, then updates player data managers
 * and opens or refreshes windows through UIPrefabManager. Many requests call
 * CSUIManagerUtils.PreventInput(true) before sending and rely on a matching receive handler here
 * to call PreventInput(false), so those pairs must be changed together. Several server flows
 * arrive as start, data and completion messages: the start handler resets a manager, the data
 * handlers pass raw buffers to it, and the completion handler opens or redraws the window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LanvoTra.PlayerData;
using SA.Common.Pattern;
using LanvoTra;
using DralaTec;
using System.Text;

/// <summary>
/// Derives from TSingleton&lt;CSGamePacket&gt; and uses gameObject and DontDestroyOnLoad, so it
/// lives on a Unity GameObject; it declares no fields, so every piece of state it reads or changes
/// belongs to the singletons, managers and UI windows it calls.
/// </summary>
public class CSGamePacket : TSingleton<CSGamePacket>
{
    /// <summary>
    /// Keeps a single instance across scene loads: it counts every CSGamePacket that
    /// FindObjectsOfType returns and, when there is more than one, destroys this object's
    /// GameObject; otherwise it marks the GameObject to survive scene changes.
    /// </summary>
    protected override void Awake()
    {
        // GameObject.Destroy is deferred to the end of the frame in Unity, so during this frame
        // the extra copy still exists and still counts in any other FindObjectsOfType call made in
        // the same frame.
        if (GameObject.FindObjectsOfType(typeof(CSGamePacket)).Length > 1)
            GameObject.Destroy(gameObject);
        else
            DontDestroyOnLoad(gameObject);
    }

    //[ PacketInfo ]
    //PCCOMMAND_CG_REQ_HARVEST_BIN = 313,
    //"방어선 보상 수령 요청"
    //PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1	= 313,	//	Variant64		- long 방어선 TID
    public void OnReq_PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1(long a_BuildingTID) //보상 수령
    {
        // The payload is one varint, the building TID, so a PACKETSIZE_64 buffer is enough; unlike
        // many of the requests below, this one does not block input before sending and has no
        // paired release in this class.
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_BuildingTID);
        // The connector gets the whole buffer together with OB.Length(), the length the writer
        // reports after the last write, and the command ID cast to PacketCommandID; every send
        // method in this class follows this same three-argument pattern.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_HARVEST_BIN, OB.Length(), sendbuff);


        // The log line runs after the send and only when CSUtils.IsDebug() is true, so it records
        // that the request left the client, not whether the server accepted it.
        if (CSUtils.IsDebug())
            Debug.Log("PCCOMMAND_CG_REQ_HARVEST_BIN_VAR1");

    }

    //[ PacketInfo ]
    //PCCOMMAND_CG_REQ_SELL_ITEM_BIN = 366,
    //"아이템 일괄 판매 요청. 10개 단위로 호출해야 됨. 만약 판매할 목록이 10개가 안되면 0을 밀고라도 넣어줘야 됨."
    //PCCOMMAND_CG_REQ_SELL_ITEM_BIN_VAR11	= 366,	//	Variant	0:ItemCount				- long 판매할 아이템의 개수. 최대 10개
    //											//			1:ItemUID				- long 판매할 아이템의 UID
    //											//			2:ItemUID				- long 판매할 아이템의 UID
    //											//			3:ItemUID				- long 판매할 아이템의 UID
    //											//			4:ItemUID				- long 판매할 아이템의 UID
    //											//			5:ItemUID				- long 판매할 아이템의 UID
    //											//			6:ItemUID				- long 판매할 아이템의 UID
    //											//			7:ItemUID				- long 판매할 아이템의 UID
    //											//			8:ItemUID				- long 판매할 아이템의 UID
    //											//			9:ItemUID				- long 판매할 아이템의 UID
    //	
    public void OnReq_PCCOMMAND_CG_REQ_SELL_ITEM_BIN_VAR11(List<long> a_ItemUIDList) //어떤건, 총 10개
    {
        // Input is blocked before the packet is built; the matching PreventInput(false) is in
        // OnRcv_PCCOMMAND_GC_END_SELL_ITEM_BIN_0, which runs for both outcomes of the sale.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
        // The payload always has eleven varints, the count followed by exactly ten UID slots,
        // written into a PACKETSIZE_1024 buffer.
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // The count field carries a_ItemUIDList.Count unchanged, even when it is above ten, while
        // the loop below writes at most ten UIDs. An empty list sends count 0 and ten zero slots;
        // a null list throws on .Count before anything is sent.
        OB.WriteVariant64(a_ItemUIDList.Count);
        // Fixed ten iterations pad the tail with zeros so the slot count never changes. Example:
        // UIDs [a, b, c] produce the sequence 3, a, b, c, 0, 0, 0, 0, 0, 0, 0.
        for (int i = 0; i < 10; ++i)
        {
            if (a_ItemUIDList.Count > i)
            {
                OB.WriteVariant64(a_ItemUIDList[i]);
            }
            else
            {
                OB.WriteVariant64(0);
            }
        }
            
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_SELL_ITEM_BIN, OB.Length(), sendbuff);


    }

    //[ PacketInfo ]
    //PCCOMMAND_GC_END_SELL_ITEM_BIN = 363,
    //"아이템 일괄 판매 결과 확인. 성공해도, 실패해도 이것 보내줌"
    //PCCOMMAND_GC_END_SELL_ITEM_BIN_0	= 363,		//											- 파라미터 없음
    public void OnRcv_PCCOMMAND_GC_END_SELL_ITEM_BIN_0()
    {
        // The confirm update runs only when IsUIManger reports G4_1 and the returned manager is
        // non-null; the hard cast to CSG4_1 throws InvalidCastException if the registered manager
        // is some other UIManager2 type.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMON_UI.G4_1))
        {
            UIManager2 G4_1_UI = (UIManager2)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMON_UI.G4_1);

            if(G4_1_UI != null)
            {
                ((CSG4_1)G4_1_UI).OnUpdateWindow_Confirm();
            }
        }

        // Releases the block set by OnReq_PCCOMMAND_CG_REQ_SELL_ITEM_BIN_VAR11; it runs whether or
        // not the G4_1 window was found, so a closed inventory does not leave input blocked.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        // The retention event uses the fixed key "act_bag_sell" on every reply; this handler takes
        // no parameters, so it cannot tell a successful sale from a failed one.
        TSingleton<SGIgawManager>.Instance.Retention("act_bag_sell");
    }

    //[ PacketInfo ]
    //PCCOMMAND_CG_REQ_DMT_ITEM_BIN = 354,
    //"아이템 분해 요청. 10개 단위로 호출해야 됨. 만약 분해할 목록이 10개가 안되면 0을 밀고라도 넣어줘야 됨."
    //PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11	= 354,	//	Variant		0:ItemCount		- long 획득할 아이템의 개수. 최대 10개
    //										//		0:ItemTID			- long 장착중인 장비도 판매할 수 있다. 장착중인 장비인 경우는 : 캐릭터 TID / 판매 대상 아이템 TID
    //										//		1:ItemUID			- long 판매할 아이템의 UID
    //										//		2:ItemTID			- long 장착중인 장비도 판매할 수 있다. 장착중인 장비인 경우는 : 캐릭터 TID / 판매 대상 아이템 TID
    //										//		2:ItemUID			- long 판매할 아이템의 UID
    //										//		3:ItemTID			- long 장착중인 장비도 판매할 수 있다. 장착중인 장비인 경우는 : 캐릭터 TID / 판매 대상 아이템 TID
    //										//		3:ItemUID			- long 판매할 아이템의 UID
    //										//		4:ItemTID			- long 장착중인 장비도 판매할 수 있다. 장착중인 장비인 경우는 : 캐릭터 TID / 판매 대상 아이템 TID
    //										//		4:ItemUID			- long 판매할 아이템의 UID
    //										//		5:ItemTID			- long 장착중인 장비도 판매할 수 있다. 장착중인 장비인 경우는 : 캐릭터 TID / 판매 대상 아이템 TID
    //										//		5:ItemUID			- long 판매할 아이템의 UID
    //										//		6:ItemTID			- long 장착중인 장비도 판매할 수 있다. 장착중인 장비인 경우는 : 캐릭터 TID / 판매 대상 아이템 TID
    //										//		6:ItemUID			- long 판매할 아이템의 UID
    //										//		7:ItemTID			- long 장착중인 장비도 판매할 수 있다. 장착중인 장비인 경우는 : 캐릭터 TID / 판매 대상 아이템 TID
    //										//		7:ItemUID			- long 판매할 아이템의 UID
    //										//		8:ItemTID			- long 장착중인 장비도 판매할 수 있다. 장착중인 장비인 경우는 : 캐릭터 TID / 판매 대상 아이템 TID
    //										//		8:ItemUID			- long 판매할 아이템의 UID
    //										//		9:ItemTID			- long 장착중인 장비도 판매할 수 있다. 장착중인 장비인 경우는 : 캐릭터 TID / 판매 대상 아이템 TID
    //										//		9:ItemUID			- long 판매할 아이템의 UID
    public void OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11(List<long> a_ItemUIDList)
    {
        // Input is blocked here and released at the end of OnRcv_PCCOMMAND_GC_END_DMT_ITEM_BIN_0,
        // after that handler has closed its windows.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Same count-plus-ten-slots shape as selling, except every slot is a pair of varints, so
        // the payload is always one count followed by twenty values.
        OB.WriteVariant64(a_ItemUIDList.Count);
        for (int i = 0; i < 10; ++i)
        {
            if (a_ItemUIDList.Count > i)
            {
                // For each real entry an extra value is looked up from the player's nation through
                // GetEquipItemIDToChampion, keyed by the item UID, and written before the UID
                // itself; the (long) cast on the next line leaves the value unchanged.
                long ItemTID = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetEquipItemIDToChampion(a_ItemUIDList[i]);
                OB.WriteVariant64((long)ItemTID);
                OB.WriteVariant64(a_ItemUIDList[i]);
            }
            else
            {
                // Empty slots write two zeros so the pair layout stays fixed. Example: two UIDs
                // u1, u2 give 2, (x1, u1), (x2, u2), then eight (0, 0) pairs, 21 varints in all,
                // where x1 and x2 are the looked-up values.
                OB.WriteVariant64(0);
                OB.WriteVariant64(0);
            }

        }

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_DMT_ITEM_BIN, OB.Length(), sendbuff);
    }

    //[ PacketInfo ]
    //PCCOMMAND_GC_END_DMT_ITEM_BIN = 349,
    //"아이템 분해 완료 확인. 성공해도 실패해도 이거 준다."
    //PCCOMMAND_GC_END_DMT_ITEM_BIN_0	= 349,		//											- 파라미터 없음
    public void OnRcv_PCCOMMAND_GC_END_DMT_ITEM_BIN_0()
    {
        // Same G4_1 confirm refresh as the sell reply, guarded by the same registration and null
        // checks before the cast to CSG4_1.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMON_UI.G4_1))
        {
            UIManager2 G4_1_UI = (UIManager2)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMON_UI.G4_1);

            if(G4_1_UI != null)
            {
                ((CSG4_1)G4_1_UI).OnUpdateWindow_Confirm();
            }
        }

        //대표단 장비창 갱신
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMANDER.G3_32))
        {
            // The G3_32 lookup is kept as a UIManager2 and only cast to CSG3_32 after the null
            // check, so a missing window skips the refresh instead of failing.
            UIManager2 G3_32_UI = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_32);
            if (G3_32_UI != null)
            {
                // The selected commander UID is read back from the G3_32 window and sent as the
                // message value, so its item list child redraws for the commander already on
                // screen rather than a default one.
                long currentSelectUID = ((CSG3_32)G3_32_UI).GetSelectedCmdUID();
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_32", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, currentSelectUID, "g3_32_0_1_ItemList");
            }
        }

        // These four windows are deleted only when IsUIManger reports them, so UIDelete is never
        // called for a window that is not registered.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_14"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_14");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_15"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_15");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_34"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_34");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_35"))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete("g3_35");
        }

        // Releases the block from the decomposition request after every window change above, so
        // the refreshed screens are in place before input returns.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        // Like the sell reply, logs the fixed retention key "act_bag_decom" on every reply, with
        // no success flag available here.
        TSingleton<SGIgawManager>.Instance.Retention("act_bag_decom");
    }

    //----------------------------------------------------------------------------------------------
    //[ 개조 ]
    //---------------------------------------------------------------------------------------------
    // 아이템 개조 처리요청
    public void OnReqItemRemodel(long a_ItemUID, long a_OptionIndex, long a_CashType,long a_remodelType)
    {
        // Blocks input before building the request; the matching receive handler below opens the
        // result window when the returned UID is positive.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Four varints in this fixed order: item UID, option index, cash type, remodel type; this
        // code adds no count or field tags, so the order is the whole layout.
        OB.WriteVariant64(a_ItemUID);
        OB.WriteVariant64(a_OptionIndex);
        OB.WriteVariant64(a_CashType);
        OB.WriteVariant64(a_remodelType);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_REMODEL_ITEM_BIN, OB.Length(), sendbuff);
    }

    // 장착된 아이템 개조 처리요청
    public void OnReqItemRemodelInCMD(long a_ChampionUID, long a_ItemUID, long a_OptionIndex, long a_CashType, long a_remodelType)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // The equipped-item variant puts the champion UID first and sends five varints under the
        // separate REMODEL_ITEMINCMD command ID.
        OB.WriteVariant64(a_ChampionUID);
        OB.WriteVariant64(a_ItemUID);
        OB.WriteVariant64(a_OptionIndex);
        OB.WriteVariant64(a_CashType);
        OB.WriteVariant64(a_remodelType);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_REMODEL_ITEMINCMD_BIN, OB.Length(), sendbuff);
    }

    //[ Packet  Receive ]
    //PCCOMMAND_GC_RES_REMODEL_ITEM_BIN = 230,

    // 완료된 개조 결과
    public void OnRcv_PCCOMMAND_GC_RES_REMODEL_ITEM_BIN_1(int length, byte[] buffer)
    {
        // Parsing starts at offset 0 of the raw buffer; the length argument is not consulted by
        // this handler.
        CInputBuffer InBuf = new CInputBuffer(buffer, 0);

        long a_ItemUID = InBuf.ReadVarint64();

        // A UID of 0 or less opens no window and logs no retention; a positive UID does both.
        if (a_ItemUID > 0)
        {
            // UIValOpen receives 0 and the item UID as its two values, and the returned manager is
            // null-checked before it is cast to CSG7_4 and told which result type to show.
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_ItemUID, false);
            if (result != null)
            {
                ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.ITEM_REMODEL);
            }
            TSingleton<SGIgawManager>.Instance.Retention("act_bag_remodel");
        }
    }

    //----------------------------------------------------------------------------------------------
    //[ 강화 ]
    //---------------------------------------------------------------------------------------------
    // 아이템 강화 처리요청
    public void OnReq_PCCOMMAND_CG_REQ_IMPROVE_ITEM_BIN_1(long a_ItemUID)
    {
        // Blocks input before sending; in OnRcv_PCCOMMAND_GC_RES_IMPROVE_ITEM_BIN_1 the only
        // PreventInput(false) is on the ordinary-item failure branch.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_ItemUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_IMPROVE_ITEM_BIN, OB.Length(), sendbuff);
    }

    // 아이템 강화 처리요청
    public void OnReq_PCCOMMAND_CG_REQ_IMPROVE_ITEMINCMD_BIN_2(long a_ChampionUID, long a_ItemUID)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // The equipped-item variant sends the champion UID before the item UID under the
        // IMPROVE_ITEMINCMD command ID.
        OB.WriteVariant64(a_ChampionUID);
        OB.WriteVariant64(a_ItemUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_IMPROVE_ITEMINCMD_BIN, OB.Length(), sendbuff);
    }


    //[ Packet  Receive ]
    //PCCOMMAND_GC_RES_IMPROVE_ITEM_BIN = 224,
    // 완료된 강화 결과
    public void OnRcv_PCCOMMAND_GC_RES_IMPROVE_ITEM_BIN_1(int length, byte[] buffer)
    {

        // Reads from offset 0 of the raw buffer; the length argument is not used.
        CInputBuffer InBuf = new CInputBuffer(buffer, 0);

        // Two varints are read in order: the item UID, then a result value where exactly 1 means
        // success and any other value takes the failure branch.
        long a_ItemUID = InBuf.ReadVarint64();
        long a_Result = InBuf.ReadVarint64();


        // 보석 체크
        bool isJewelItem = CSItemBasicInfo.Instance.IsJewelItemByUID(a_ItemUID);
        
        // The jewel check runs on the UID before any positive-UID test, so it is consulted even
        // when the UID is 0.
        if (isJewelItem)    // 보석일 때
        {
            // Jewels show a result window for both outcomes, choosing JEWEL_REINFORCE_SUCCESS on 1
            // and JEWEL_REINFORCE_FAIL otherwise, each only for a positive UID.
            if (a_Result == 1)
            {
                if (a_ItemUID > 0)    // 강화 성공 메시지 띄워준다
                {
                    UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_ItemUID, false);

                    if (result != null)
                    {
                        ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.JEWEL_REINFORCE_SUCCESS);
                    }
                }
            }
            else
            {
                if (a_ItemUID > 0)    // 강화 실패 메시지 띄워준다
                {
                    UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_ItemUID, false);

                    if (result != null)
                    {
                        ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.JEWEL_REINFORCE_FAIL);
                    }
                }
            }

        }
        else    // 일반 강화 아이템일 때
        {
            // Ordinary items show a window only on success; the achievement event adds 1 for every
            // successful reply, even when the UID is not positive and no window opens.
            if (a_Result == 1)
            {
                TSingleton<SGGoogleManager>.Instance.AchivementEventOccur(AchievementEventName.itemImprove, (long)1);

                if (a_ItemUID > 0)    // 강화 성공 메시지 띄워준다
                {
                    UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_ItemUID, false);

                    if (result != null)
                    {
                        ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.ITEM_REINFORCE);
                    }
                }
            }
            else
            {
                // An ordinary failure opens nothing and only releases the input block set by the
                // improve request.
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
            }
        }
    }

    //[ 승급 ]
    //PCCOMMAND_CG_REQ_ENHANCE_ITEM_BIN = 227,
    //"아이템 승급 요청"
    //PCCOMMAND_CG_REQ_ENHANCE_ITEM_BIN_2	= 227,		//	Variant64		- 강화할 아이템 UID
    //											//	Int32				0:선택되지 않은 승급, 1:안전 승급 선택
    public void OnReq_PCCOMMAND_CG_REQ_ENHANCE_ITEM_BIN_2(long a_ItemUID, int a_Option)
    {
        // Blocks input, then sends the item UID as a 64-bit varint followed by the option as a
        // 32-bit varint.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_ItemUID);
        OB.WriteVariant32(a_Option);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_ENHANCE_ITEM_BIN, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_ENHANCE_ITEMINCMD_BIN = 228,
    //"장착된 아이템을 승급해달라고 하는 패킷"
    //PCCOMMAND_CG_REQ_ENHANCE_ITEMINCMD_BIN_3	= 228,		//	Variant64		- 영웅의 UID
    //											//	Variant64		- 승급할 아이템 UID
    //											//	Int32					0:선택되지 않은 승급, 1:안전 승급 선택
    public void OnReq_PCCOMMAND_CG_REQ_ENHANCE_ITEMINCMD_BIN_3(long a_ChampionUID, long a_ItemUID, int a_Option)
    {
        // Blocks input and sends champion UID, item UID and option, the last as a 32-bit varint.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_ChampionUID);
        OB.WriteVariant64(a_ItemUID);
        OB.WriteVariant32(a_Option);

        // The name lookups and the four LogError lines run on every call, not only when
        // CSUtils.IsDebug() is true, and they run before the send.
        string cmdName = CSCMDBasicInfo.Instance.GetCMDName(a_ChampionUID);
        string itemName = CSItemBasicInfo.Instance.GetItemName(a_ItemUID);

        Debug.LogError("CMD Name : " + cmdName);
        Debug.LogError("CMD UID : " + a_ChampionUID);
        Debug.LogError("Item Name : " + itemName);
        Debug.LogError("Item UID : " + a_ItemUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_ENHANCE_ITEMINCMD_BIN, OB.Length(), sendbuff);
    }


    //[ Packet  Receive ]
    //PCCOMMAND_GC_RES_ENHANCE_ITEM_BIN = 232,
    // 완료된 승급 결과
    public void OnRcv_PCCOMMAND_GC_RES_ENHANCE_ITEM_BIN_1(int length, byte[] buffer)
    {
        // Same one-UID pattern as the remodel reply: the window opens only for a positive UID and
        // shows the ITEM_PROMOTION result type.
        CInputBuffer InBuf = new CInputBuffer(buffer, 0);

        long a_ItemUID = InBuf.ReadVarint64();

        if (a_ItemUID > 0)
        {
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_ItemUID, false);
            if (result != null)
            {
                ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.ITEM_PROMOTION);
            }
        }
    }

    //----------------------------------------------------------------------------------------------
    //[ 주조 ]
    //---------------------------------------------------------------------------------------------

    // PCCOMMAND_CG_REQ_SMT_ITEM_BIN
    // "아이템 주조 요청"
    // PCCOMMAND_CG_REQ_SMT_ITEM_BIN_1		//	Variant64		- 주조할 아이템의 UID
    public void OnReq_PCCOMMAND_CG_REQ_SMT_ITEM_BIN_1(long a_ItemUID)
    {
        // Blocks input, then sends the item UID as the only varint under the SMT_ITEM command.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_ItemUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_SMT_ITEM_BIN, OB.Length(), sendbuff);
    }

    // PCCOMMAND_CG_REQ_SMT_ITEMINCMD_BIN
    // "장착된 아이템을 주조해달라고 하는 패킷"
    // 											//	Variant64			- 영웅의 UID
    // 											//	Variant64			- 주조할 아이템의 UID
    public void OnReq_PCCOMMAND_CG_REQ_SMT_ITEMINCMD_BIN_1(long a_CMDUID, long a_ItemUID)
    {
        // The equipped-item variant sends the commander UID before the item UID under
        // SMT_ITEMINCMD.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_CMDUID);
        OB.WriteVariant64(a_ItemUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_SMT_ITEMINCMD_BIN, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_RES_SMT_ITEM_BIN = 466,
    //"주조 결과. 성공시 결과 아이템 TID가 돌아오고, 실패시 0을 밀려준다."
    //PCCOMMAND_GC_RES_SMT_ITEM_BIN_1	= 466,		//	Variant		- 결과 아이템 TID
    public void OnRcv_PCCOMMAND_GC_RES_SMT_ITEM_BIN_1(int length, byte[] buffer)
    {
        // Reads one varint; per the packet note it is 0 on failure, and a value of 0 or less skips
        // the window in both branches.
        CInputBuffer InBuf = new CInputBuffer(buffer, 0);

        long a_ItemUID = InBuf.ReadVarint64();

        // 보석 체크
        bool isJewelItem = CSItemBasicInfo.Instance.IsJewelItemByUID(a_ItemUID);

        // The jewel and ordinary branches differ only in the result type handed to CSG7_4.OnOpen:
        // JEWEL_ENCHANT versus ITEM_ENCHANT.
        if (isJewelItem)    // 보석일 때
        {
            if (a_ItemUID > 0)    // 주조 메시지 띄워준다
            {
                UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_ItemUID, false);
                if (result != null)
                {
                    ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.JEWEL_ENCHANT);
                }
            }
        }
        else    // 일반 아이템일 때
        {
            if (a_ItemUID > 0)    // 주조 성공 메시지 띄워준다
            {
                UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_ItemUID, false);
                if (result != null)
                {
                    ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.ITEM_ENCHANT);
                }
            }
        }
    }


    //----------------------------------------------------------------------------------------------
    //[ 아이템 사용 ]
    //---------------------------------------------------------------------------------------------

    //PCCOMMAND_CG_REQUEST_USE_ITEM_VAR1 = 639,				//"유저가 아이템을 사용했다."
    public void OnReq_PCCOMMAND_CG_REQUEST_USE_ITEM_VAR1(long a_ItemUID)
    {
        // Sends only the item UID and does not block input before sending.
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_ItemUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_USE_ITEM_VAR1, OB.Length(), sendbuff);
    }

    /// <summary>
    /// Takes values already decoded by its caller. Refreshes the G4_9 bag grid if active, then
    /// opens the G7_4 result with RANDOM_BOX and the G39_3 window for the gained UID and count;
    /// a_BoxItemTID is not read.
    /// </summary>
    public void OnRcv_PCCOMMAND_GC_GETITEM_FROM_USEINGITEM_VAR3(long a_BoxItemTID, long a_GainItemUID, long a_GainItemCount)
    {
        //가방 갱신
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMON_UI.G4_9))
        {
            // The named grid child of G4_9 is refreshed with key 0, and only while G4_9 is active.
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(CSEnum.COMMON_UI.G4_9, "g4_9_2_1_1_Grid", 0);
        }

        UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_GainItemUID, false);
        if (result != null)
        {
            ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.RANDOM_BOX);
        }

        // Both result windows open whether or not the bag refresh ran, and each is null-checked
        // separately before its cast.
        UIManager2 result2 = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMON_UI.G39_3, 0, a_GainItemUID, false);
        if (result2 != null)
        {
            ((CSG39_3)result2).OnSelectUI(a_GainItemUID, a_GainItemCount);
        }

    }

    /// <summary>
    /// Has the same signature as the item-use reply but only refreshes the G4_9 grid when it is
    /// active; all three values are ignored.
    /// </summary>
    public void OnRcv_PCCOMMAND_GC_REFRESH_BAG_VAR0(long a_BoxItemTID, long a_GainItemUID, long a_GainItemCount)
    {
        //가방 갱신
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMON_UI.G4_9))
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(CSEnum.COMMON_UI.G4_9, "g4_9_2_1_1_Grid", 0);
        }
    }

    //[ 4스타 보석 ]
    //---------------------------------------------------------------------------------------------
    //PCCOMMAND_CG_REQ_CHANGE_JEWEL_PAR2 = 630,			//"4스타 보석 장착/해제"
    public void OnReq_PCCOMMAND_CG_REQ_CHANGE_JEWEL_PAR2(long a_CMDUID, long a_ItemUID)
    {
        // Blocks input, then sends the commander UID followed by the item UID.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_CMDUID);
        OB.WriteVariant64(a_ItemUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_JEWEL_PAR2, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_CHANGE_JEWEL_PAR3 = 631,			//"4스타 보석 장착/해제 결과"
    public void OnRcv_PCCOMMAND_GC_ACK_CHANGE_JEWEL_PAR3(int length, byte[] buffer)
    {
        // Reads commander UID, item UID and result in that order; the first and third are read to
        // keep the position, and the window depends only on the jewel check and a positive UID.
        CInputBuffer InBuf = new CInputBuffer(buffer, 0);

        long a_CMDUID = InBuf.ReadVarint64();
        long a_ItemUID = InBuf.ReadVarint64();
        long a_Result = InBuf.ReadVarint64();

        //보석 장착/해체 성공했을 때
        bool isJewelItem = CSItemBasicInfo.Instance.IsJewelItemByUID(a_ItemUID);

        if (isJewelItem && a_ItemUID > 0)
        {
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_ItemUID, false);
            if (result != null)
            {
                ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.JEWEL_TRANSFORM);
            }
        }
    }


    //[ Packet  Send ]
    public void OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3(long a_CMDUID, long a_ItemUID, long a_ItemSlot)
    {
        // Blocked here and released at the end of OnRcv_PCCOMMAND_GC_EQUIPITEM_BIN_VAR2, which
        // reaches PreventInput(false) on every path.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_CMDUID);
        OB.WriteVariant64(a_ItemUID);
        OB.WriteVariant64(a_ItemSlot);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_EQUIPITEM_BIN, OB.Length(), sendbuff);
    }

    //[ Packet  Receive ]
    public void OnRcv_PCCOMMAND_GC_EQUIPITEM_BIN_VAR2(long a_CMDUID, long a_ItemUID, long a_ItemSlot)
    {
        // The INVENTORY UI sound plays first, before any branch is chosen.
        TSingleton<CSSoundManager>.Instance.OnPlaySoundUI(CSSoundManager.eSoundType.INVENTORY);

        // When G6_2 is active its two grids refresh and FinishEquip runs, and the whole
        // commander-screen branch below, including the G3_31 update, is skipped.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMON_UI.G6_2))
        {
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(CSEnum.COMMON_UI.G6_2, "g6_2_2_3_Grid", 0);
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(CSEnum.COMMON_UI.G6_2, "g6_2_3_3_Grid", 0);

            //장착 끝난 다음 처리
            CSG6_2 udoUI = (CSG6_2)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMON_UI.G6_2);
            udoUI.FinishEquip();
        }
        else
        {
            // 보석인지 판단
            long itemType = CSItemBasicInfo.Instance.GetItemType(a_ItemUID);
            // The item type is looked up from the UID and then tested, a two-step form of the
            // IsJewelItemByUID check used by other handlers here.
            bool isJewelItem = CSItemBasicInfo.Instance.IsJewelItem(itemType);
            // Jewel equips drive the G3_33, G3_32, G3_34 and G3_35 windows; other equips drive
            // G3_13, G3_10, G3_14 and G3_15 in the same sequence.
            if (isJewelItem)
            {
                // UI 갱신
                if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_33))
                {
                    UIManager2 g3_33UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_33);
                    if (g3_33UIManager != null)
                    {
                        ((CSG3_33)g3_33UIManager).OnOpenUI();
                    }
                }
                else
                {
                    // When G3_33 is not active it is opened with true, initialised with the slot
                    // and then opened, so InitUI always precedes OnOpenUI on a new window; an
                    // already active one only gets OnOpenUI.
                    UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.COMMANDER.G3_33, true);
                    if (result != null)
                    {
                        ((CSG3_33)result).InitUI(a_ItemSlot);
                        ((CSG3_33)result).OnOpenUI();
                    }
                }

                // The G3_32 item list child is refreshed for the commander only if a G3_32 manager
                // exists; the message is routed through the "uimainroot" root name.
                UIManager2 slotManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_32);
                if (slotManager != null)
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", CSEnum.COMMANDER.G3_32, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, a_CMDUID, "g3_32_0_1_ItemList");
                }

                // UIValOpen passes the slot and the item UID into G3_34, and any registered G3_35
                // is deleted afterwards.
                TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMANDER.G3_34, a_ItemSlot, a_ItemUID, false);

                if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMANDER.G3_35))
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMANDER.G3_35);
                }
            }
            else
            {
                // UI Open
                if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_13))
                {
                    UIManager2 g3_13UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_13);
                    if (g3_13UIManager != null)
                    {
                        ((CSG3_13)g3_13UIManager).OnOpenUI();
                    }
                }
                else
                {
                    // Same open-or-reopen logic as the jewel path, applied to G3_13, with
                    // InitUI(a_ItemSlot) called only on a freshly opened window.
                    UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.COMMANDER.G3_13, true);
                    if (result != null)
                    {
                        ((CSG3_13)result).InitUI(a_ItemSlot);
                        ((CSG3_13)result).OnOpenUI();
                    }
                }

                UIManager2 slotManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_10);
                if (slotManager != null)
                {
                    // Refreshes the G3_10 item list child for the commander, addressed through the
                    // same root name as the jewel path.
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", CSEnum.COMMANDER.G3_10, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, a_CMDUID, "g3_10_1_1_ItemList");
                }

                // Slot On
                TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMANDER.G3_14, a_ItemSlot, a_ItemUID, false);

                // After G3_14 is opened with the slot and UID, any registered G3_15 is deleted.
                if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMANDER.G3_15))
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMANDER.G3_15);
                }
            }

            //grade_mat조합합 탭이 열려 있으면 체크해주자.
            TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMANDER.G3_31, 0, a_CMDUID, false);
        }


        // Releases the block from OnReq_PCCOMMAND_CG_EQUIPITEM_BIN_VAR3 after every UI update, on
        // both the G6_2 path and the commander path.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    //"장비 해제"
    public void OnReq_PCCOMMAND_CG_UNEQUIPITEM_BIN_VAR2(long a_CMDUID, long a_ItemUID)
    {
        // Blocked here and released at the end of OnRcv_PCCOMMAND_GC_UNEQUIPITEM_BIN_VAR2.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        // The slot is not a parameter; it is read from CSItemBasicInfo for the item before the
        // packet is built, so item data must already hold the item's equip slot.
        long slotNumber = CSItemBasicInfo.Instance.GetItemEquipSlot(a_ItemUID);
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_CMDUID);
        OB.WriteVariant64(a_ItemUID);
        OB.WriteVariant64(slotNumber);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_UNEQUIPITEM_BIN, OB.Length(), sendbuff);
    }

    //"장비 해제 완료"
    public void OnRcv_PCCOMMAND_GC_UNEQUIPITEM_BIN_VAR2(long a_CMDUID, long a_ItemUID, long a_ItemSlot)
    {
        // The INVENTORY2 sound plays first on every path.
        TSingleton<CSSoundManager>.Instance.OnPlaySoundUI(CSSoundManager.eSoundType.INVENTORY2);

        // When G6_2 is active everything below is skipped, leaving only the sound and the input
        // release.
        if (!TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMON_UI.G6_2))
        {
            // The G3_30 status child is refreshed for the commander before the jewel check,
            // whichever kind of item was removed.
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_30))
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", CSEnum.COMMANDER.G3_30, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, a_CMDUID, "g3_30_0_0_0_6_Status");
            }

            // 보석인지 판단
            long itemType = CSItemBasicInfo.Instance.GetItemType(a_ItemUID);
            bool isJewelItem = CSItemBasicInfo.Instance.IsJewelItem(itemType);
            // Jewel unequips refresh or open G3_33, delete G3_34 and G3_35 and refresh the G3_32
            // item list; the non-jewel path does the same with G3_13 and G3_10 and leaves slot
            // windows to the shared block below.
            if (isJewelItem)
            {
                // UI 갱신
                if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_33))
                {
                    UIManager2 g3_33UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_33);
                    if (g3_33UIManager != null)
                    {
                        ((CSG3_33)g3_33UIManager).OnOpenUI();
                    }
                }
                else
                {
                    // A freshly opened G3_33 gets InitUI with the slot before OnOpenUI, the same
                    // order used when equipping.
                    UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.COMMANDER.G3_33, true);
                    if (result != null)
                    {
                        ((CSG3_33)result).InitUI(a_ItemSlot);
                        ((CSG3_33)result).OnOpenUI();
                    }
                }

                if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMANDER.G3_34))
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMANDER.G3_34);
                }

                if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMANDER.G3_35))
                {
                    TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMANDER.G3_35);
                }

                UIManager2 slotManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_32);
                if (slotManager != null)
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", CSEnum.COMMANDER.G3_32, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, a_CMDUID, "g3_32_0_1_ItemList");
                }
            }
            else
            {
                // UI Open
                if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_13))
                {
                    UIManager2 g3_13UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_13);
                    if (g3_13UIManager != null)
                    {
                        ((CSG3_13)g3_13UIManager).OnOpenUI();
                    }
                }
                else
                {
                    // A freshly opened G3_13 is initialised with the slot before OnOpenUI,
                    // matching the equip handler.
                    UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.COMMANDER.G3_13, true);
                    if (result != null)
                    {
                        ((CSG3_13)result).InitUI(a_ItemSlot);
                        ((CSG3_13)result).OnOpenUI();
                    }
                }

                // Change Equip Item List
                UIManager2 slotManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_10);
                if (slotManager != null)
                {
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", CSEnum.COMMANDER.G3_10, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, a_CMDUID, "g3_10_1_1_ItemList");
                }
            }

            // Slot Off
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMANDER.G3_14))
            {
                // G3_14 and G3_15 are removed on both the jewel and the non-jewel path, each only
                // when registered.
                TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMANDER.G3_14);
            }

            if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMANDER.G3_15))
            {
                TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMANDER.G3_15);
            }

            //grade_mat조합합 탭이 열려 있으면 체크해주자.
            TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMANDER.G3_31, 0, a_CMDUID, false);
        }

        // Releases the unequip block on every path, after the G3_31 update when that runs.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    //[ 장신구 슬롯 확장 ]
    //PCCOMMAND_CG_REQ_EXTEND_JEWELSLOT_PAR2 = 628,
    //장신구 슬롯 확장 요청
    //PCCOMMAND_CG_REQ_EXTEND_JEWELSLOT_PAR2	= 628,		//	Variant		0 0:장신구 확장할 대표단 UID
    //											//				1 1:확장할 슬롯 번호
    //

    public void OnReq_PCCOMMAND_CG_REQ_EXTEND_JEWELSLOT_PAR2(long cmdUID, long slotPos)
    {
        // Blocks input, then sends the commander UID and the slot position.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        OB.WriteVariant64(cmdUID);
        OB.WriteVariant64(slotPos);

        // The command ID is the literal 628 cast to PacketCommandID instead of a named member; the
        // cast carries that number unchanged.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)628, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_EXTEND_JEWELSLOT_PAR3 = 629,
    //장신구 슬롯 확장 완료 패킷
    //PCCOMMAND_GC_ACK_EXTEND_JEWELSLOT_PAR3	= 629,		//	Variant		0 0:장신구 확장한 대표단 UID
    //											//				1 1:확장한 슬롯 번호
    //											//				2 2:확장 성공 여부, 0: 실패, 1: 성공
    public void OnRcv_PCCOMMAND_GC_ACK_EXTEND_JEWELSLOT_PAR3(long cmdUID, long slotPos, long result)
    {
        // Only result 1 refreshes the G3_32 item list for the commander; any other value skips the
        // refresh.
        if (result == 1)
        {
            UIManager2 slotManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_32);
            if (slotManager != null)
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", CSEnum.COMMANDER.G3_32, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, cmdUID, "g3_32_0_1_ItemList");
            }
        }

        // Input is released for every result value, not only on success.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }







    //[ 장비 무기 창고 ]
    //-----------------------------------------------------------------------------------------------------

    //PCCOMMAND_CG_REQ_EXPENDITEMSLOT = 46,
    //"무기 창고  확장 요청"

    // 무기 창고  확장 요청
    public void OnReq_PCCOMMAND_CG_REQ_EXPENDITEMSLOT()
    {
        // The buffer is allocated but nothing is written to it before OB.Length() is taken, so
        // only the command ID distinguishes this request.
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);


        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_EXPENDITEMSLOT, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_EXPENDITEMSLOT = 47,
    //"무기 창고  확장 성공"

    // 무기 창고 확장 성공
    public void OnRcv_PCCOMMAND_GC_ACK_EXPENDITEMSLOT()
    {

        // Only an active G4_1 is reopened, on the EQUIP window type with false as the second
        // argument; a closed inventory is left closed.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMON_UI.G4_1))
        {
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMON_UI.G4_1);
            if (result != null)
            {
                ((CSG4_1)result).OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.EQUIP, false);
            }
        }
    }


    //PCCOMMAND_CG_REQ_SET_GCM_BIN_VAR1 = 427,
    //"클라이언트가 받은 GCM 값을 서버에게 전달할 때 사용"
    //PCCOMMAND_CG_REQ_SET_GCM_BIN_VAR1	= 427,		//	ASCIIString	- GCM 아이디	
    //그리고 추가 정보로 GCM 수신 허용 유무도 보내줌.
    //											//	Variant64			GCM 수신 허용 유무. 0 == 수신하지 않음
    public void OnReq_PCCOMMAND_CG_REQ_SET_GCM_BIN_VAR1(int isGCM)
    {
        // Nothing is sent unless GoogleCloudMessageService already holds a non-empty registration
        // ID, so calling this before registration completes does nothing.
        if (!string.IsNullOrEmpty(Singleton<GoogleCloudMessageService>.Instance.registrationId))
        {
            byte[] sendbuff = new byte[VarParser.PACKETSIZE_256];
            COutputBuffer OB = new COutputBuffer(sendbuff);

            // The registration ID goes first as an ASCII string, then isGCM as a 32-bit varint, in
            // a PACKETSIZE_256 buffer.
            OB.WriteASCIIString(Singleton<GoogleCloudMessageService>.Instance.registrationId);
            OB.WriteVariant32(isGCM);

            CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_SET_GCM_BIN_VAR1, OB.Length(), sendbuff);
        }

    }

    //PCCOMMAND_CG_REQ_FORCE_VISITTAVERN = 393,
    //"주점 심부름꾼 스킬로 강제 갱신 요청"
    public void OnReq_PCCOMMAND_CG_REQ_FORCE_VISITTAVERN()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_FORCE_VISITTAVERN, OB.Length(), sendbuff);

        // The flag is set after sending and cleared by OnRcv_PCCOMMAND_GC_REFRESH_TARVERN, which
        // uses it to tell a forced refresh from an ordinary one.
        TSingleton<CSUIManagerUtils>.Instance.IsRequestForced = true;
    }

    //PCCOMMAND_CG_REQ_VISITTAVERN = 392,
    //"주점 새로고침, UI 처음 열때 보낸다"
    public void OnReq_PCCOMMAND_CG_REQ_VISITTAVERN()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // The ordinary refresh leaves IsRequestForced untouched, so its reply logs no "act_return"
        // retention.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_VISITTAVERN, OB.Length(), sendbuff);

    }

    //PCCOMMAND_GC_REFRESH_TARVERN = 390,
    //"주점 새로고침"
    public void OnRcv_PCCOMMAND_GC_REFRESH_TARVERN()
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnRcv_PCCOMMAND_GC_REFRESH_TARVERN");

        // G19_1 is opened with true and then its grid is refreshed with key 0, on every refresh
        // reply.
        TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.COMMON_UI.G19_1, true);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(CSEnum.COMMON_UI.G19_1, "g19_1_2_1_Grid", 0);


        // Consumes the forced flag: it is reset before the retention call, so one forced request
        // logs "act_return" once.
        if (TSingleton<CSUIManagerUtils>.Instance.IsRequestForced == true)
        {
            TSingleton<CSUIManagerUtils>.Instance.IsRequestForced = false;
            TSingleton<SGIgawManager>.Instance.Retention("act_return");
        }

    }

    //PCCOMMAND_CG_REQ_ELEVATE_ONTAVERN_PAR1 = 394,
    //"사병 즉시 영입"
    public void OnReq_PCCOMMAND_CG_REQ_ELEVATE_ONTAVERN_PAR1(long m_CMDUID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the commander UID as the only varint; no input block is set.
        OB.WriteVariant64(m_CMDUID);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_ELEVATE_ONTAVERN_PAR1, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_SUCCESS_RECRUIT_CMD_PAR1 = 399,
    //"사병 영입 성공"
    public void OnRcv_PCCOMMAND_GC_SUCCESS_RECRUIT_CMD_PAR1(long a_CMDUID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnRcv_PCCOMMAND_GC_SUCCESS_RECRUIT_CMD_PAR1");

        // The RECRUIT sound plays before any window work.
        TSingleton<CSSoundManager>.Instance.OnPlaySoundUI(CSSoundManager.eSoundType.RECRUIT);

        // GetUIManager, not UIOpen, is used, so the recruit animation only plays when G19_1
        // already exists.
        UIManager2 result = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMON_UI.G19_1);

        if (result != null)
        {
            ((CSG19_1)result).OnOpenAct(a_CMDUID);
        }

        // Three outcomes: IsAllHire with GetRestCount() equal to 0 logs "act_appointment_all";
        // IsAllHire with recruits left logs nothing; otherwise every recruit logs
        // "act_appointment".
        if (TSingleton<CSUIManagerUtils>.Instance.IsAllHire == true)
        {
            if (TSingleton<CSUIManagerUtils>.Instance.GetRestCount() == 0)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("IsAllHire");

                TSingleton<SGIgawManager>.Instance.Retention("act_appointment_all");
            }
        }
        else
        {
            TSingleton<SGIgawManager>.Instance.Retention("act_appointment");
        }
    }

    //PCCOMMAND_CG_REQ_ADD_TARVERNSLOT = 395,
    //"주점 슬롯 확장"
    public void OnReq_PCCOMMAND_CG_REQ_ADD_TARVERNSLOT()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_ADD_TARVERNSLOT, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_ADD_TARVERNSLOT = 396,
    //"주점 슬롯 확장 성공"
    public void OnRcv_PCCOMMAND_GC_ACK_ADD_TARVERNSLOT()
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnRcv_PCCOMMAND_GC_ACK_ADD_TARVERNSLOT");

        // Same open-then-refresh of G19_1 as the tavern refresh, followed by the "act_slotupgrade"
        // retention on every reply.
        TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.COMMON_UI.G19_1, true);
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(CSEnum.COMMON_UI.G19_1, "g19_1_2_1_Grid", 0);

        TSingleton<SGIgawManager>.Instance.Retention("act_slotupgrade");
    }

    //PCCOMMAND_CG_REQ_SPIRITLIST = 539
    //무혼 상점 요청
    public void OnReq_SpiritShopList()
    {

        if (CSUtils.IsDebug())
            Debug.Log("무혼 상점 요청");

        // Empty payload in a PACKETSIZE_1024 buffer; the debug log above runs before the send.
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_SPIRITLIST, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_OPENSPIRIT = 547
    //무혼상점 슬롯 요청
    public void OnReq_SpiritShopUnlock(long slotNumber)
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnReq_SpiritShopUnlock");

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // The slot number is the only varint in this request.
        OB.WriteVariant64(slotNumber);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_OPENSPIRIT, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_FORCESPIRITLIST = 542
    //무혼 상점 목록 강제 갱신 요청
    public void OnReq_SpiritShopForcedUpdate()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Empty payload under the FORCESPIRITLIST command; no input block is set.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_FORCESPIRITLIST, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_BUYSPIRIT =  544
    //무혼 상점 아이템 구매 요청
    public void OnReq_SpiritShopBuyItem(long slotNumber)
    {
        // Blocked here; both OnRcv_SpiritShopBuySuccess and OnRcv_SpiritShopBuyFail release it as
        // their first step.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        OB.WriteVariant64(slotNumber);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_BUYSPIRIT, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_SENDED_SPIRITLIST =  540
    //최초 무혼 상점 목록 요청 결과
    public void OnRcv_SpiritShopInit()
    {
        // Start of the shop list: InitSpiritShop resets the nation's spirit shop data, and
        // OnRcv_SpiritShopOpen draws the window once the list has been received.
        if (CSUtils.IsDebug())
            Debug.Log("OnRcv_SpiritShopInit");

        //플레이어 정보 갱신
        CSPlayer.Instance.GetPlayerNation().InitSpiritShop();
    }

    //PCCOMMAND_GC_SENDCOMPLETE_SPIRITLIST =  541
    //무혼 상점 목록 최초 결과 수신 끝
    public void OnRcv_SpiritShopOpen()
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnRcv_SpiritShopOpen");

        // When G34_1 is not registered it is opened; when it already is, the same completion logs
        // "act_slotupgrade" instead of opening it again.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMON_UI.G34_1) == false)
            TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.COMMON_UI.G34_1, true);
        else
            TSingleton<SGIgawManager>.Instance.Retention("act_slotupgrade");

        // Both paths then redraw the item list and the label child of G34_1 through the main UI
        // root.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid(CSEnum.COMMON_UI.G34_1, CSEnum.COMMON_UI.G34_1_1_2_ItemList, 0);
        TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.COMMON_UI.G34_1, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g34_1_2_0_0_Label");
    }

    //PCCOMMAND_CG_SENDED_SPIRITLIST = 543
    //무혼 상점 목록 결과
    //pccommand_gc_spiritopen = 546,	//"슬롯 개방. 슬롯넘버 돌려줌"
    public void OnRcv_SpiritShopRefresh()
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnRcv_SpiritShopRefresh");

        // Same item list and label redraw as the open handler, without opening the window or
        // logging anything.
        TSingleton<UIPrefabManager>.Instance.UpdateGrid(CSEnum.COMMON_UI.G34_1, CSEnum.COMMON_UI.G34_1_1_2_ItemList, 0);
        TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.COMMON_UI.G34_1, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g34_1_2_0_0_Label");
    }

    //PCCOMMAND_GC_BUYSPIRIT_SUCCESS = 545
    // 무혼 상점 아이템 구매 결과
    public void OnRcv_SpiritShopBuySuccess(long slotNum)
    {
        // Input is released first, before the debug log and the window changes.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        if (CSUtils.IsDebug())
            Debug.Log("OnRcv_SpiritShopBuySuccess");

        // The G34_2 window is removed only when registered, then the shop list and label redraw
        // and "act_appointment" is logged.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMON_UI.G34_2))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMON_UI.G34_2);
        }

        TSingleton<UIPrefabManager>.Instance.UpdateGrid(CSEnum.COMMON_UI.G34_1, CSEnum.COMMON_UI.G34_1_1_2_ItemList, 0);
        TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.COMMON_UI.G34_1, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g34_1_2_0_0_Label");
        TSingleton<SGIgawManager>.Instance.Retention("act_appointment");
    }

    //PCCOMMAND_GC_BUYSPIRIT_FAIL = 548
    // 무혼 상점 아이템 구매 실패
    public void OnRcv_SpiritShopBuyFail(long errorCode)
    {
        // Releases input first; on failure only G34_2 is closed and the shop list is left as it
        // was.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        if (CSUtils.IsDebug())
            Debug.Log("OnRcv_SpiritShopBuyFail " + errorCode);

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMON_UI.G34_2))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMON_UI.G34_2);
        }
    }

    //PCCOMMAND_CG_REQ_DOWNGRAVESPIRIT = 549
    // 무혼 결합 
    public void OnReq_SpiritUse(long itemTID)
    {
        // Blocks input, logs in debug mode, then sends the item TID as the only varint.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        if (CSUtils.IsDebug())
            Debug.Log("OnReq_SpiritUse " + itemTID);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(itemTID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_DOWNGRAVESPIRIT, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_DOWNGRAVESPIRITSUCCESS = 550
    // 무혼 결합 성공
    public void OnRcv_SpiritUseResult(long cmdUID, long itemTID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnRcv_SpiritUseResult " + cmdUID + ", " + itemTID);

        // The spirit board receives only the commander UID from the reply; itemTID reaches nothing
        // but the debug log.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMANDER.G32_1))
        {
            CSG32_1 spiritBoard = (CSG32_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G32_1);
            spiritBoard.UpdateSpiritResult(cmdUID);
        }
    }

    //PCCOMMAND_GC_SPIRITREFRESH
    // 무혼 상점 목록 갱신 시각이 되었음을 알림
    public void OnRcv_SpiritRefreshed()
    {
        // Only sets a flag on CSPlayer; no window reacts here.
        CSPlayer.Instance.IsRefreshedSpirit = true;
    }

    //PCCOMMAND_CG_COMPETE_LIST_PAR0=494	
    //"비무 UI 오픈 요청"
    public void OnReq_PCCOMMAND_CG_COMPETE_LIST_PAR0()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_COMPETE_LIST_PAR0, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_SENDED_COMPETE_LIST_PAR0	=515	//"비무 UI 오픈"
    public void OnRcv_PCCOMMAND_GC_SENDED_COMPETE_LIST_PAR0()
    {
        // Both the list reply and the refresh reply open G21_1 and show the DUEL window type.
        UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.DUEL.G21_1, true);
        if (result != null)
        {
            ((CSG21_1)result).OnOpenUI(CSEnum.DUEL.WINDOW_TYPE.DUEL);
        }
    }

    //PCCOMMAND_CG_REQ_REFRESH_COMPETE_PAR0	= 502,	//"비무 리스트 새로고침"
    public void OnReq_PCCOMMAND_CG_REQ_REFRESH_COMPETE_PAR0()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_REFRESH_COMPETE_PAR0, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_SENT_REFRESH_COMPETE_PAR0 = 503,	//"비무 리스트 새로고침 완료"
    public void OnRcv_PCCOMMAND_GC_SENT_REFRESH_COMPETE_PAR0()
    {
        UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.DUEL.G21_1, true);
        if (result != null)
        {
            ((CSG21_1)result).OnOpenUI(CSEnum.DUEL.WINDOW_TYPE.DUEL);
        }
    }

    //PCCOMMAND_CG_ATTACK_COMPETE_PAR2	= 495,	//"비무 신청 패킷"
    public void OnReq_PCCOMMAND_CG_ATTACK_COMPETE_PAR2(long a_AID, long a_KEY)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_AID);
        OB.WriteVariant64(a_KEY);
        // Sends the two values a_AID then a_KEY as varints, with no input block.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_ATTACK_COMPETE_PAR2, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_GET_COMPETE_RETURN_PAR0 = 496,			//"비무 수락"
    public void OnReq_PCCOMMAND_CG_GET_COMPETE_RETURN_PAR0()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_GET_COMPETE_RETURN_PAR0, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_GET_COMPETE_COMPLETE_BIN_VAR1= 497,		//"비무 보상 수령"
    public void OnRcv_PCCOMMAND_GC_GET_COMPETE_COMPLETE_BIN_VAR1(long a_Silver)
    {
        // a_Silver is not used; receiving the reward reopens G21_1 on the DUEL window type.
        UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.DUEL.G21_1, true);
        if (result != null)
        {
            ((CSG21_1)result).OnOpenUI(CSEnum.DUEL.WINDOW_TYPE.DUEL);
        }
    }

    //[ 비무 리스트 순위 요청 ]
    //PCCOMMAND_CG_REQ_RANK_LIST_PAR1	= 503,	//"비무 리스트 순위 요청"
    //PCCOMMAND_CG_REQ_RANK_LIST_PAR1	= 503,	//Variant		- 클라이언트가 가진 순위 리스트
    //												//			
    public void OnReq_PCCOMMAND_CG_REQ_RANK_LIST_PAR1()
    {
        // Sends CSRankManager's RankUpdateIndex as the single varint.
        long rankChangedCount = CSRankManager.Instance.RankUpdateIndex;

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(rankChangedCount);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_RANK_LIST_PAR1, OB.Length(), sendbuff);
    }

    /// <summary>
    /// Empty body: receiving this completion changes nothing.
    /// </summary>
    public void OnRcv_PCCOMMAND_GC_SENDCOMPLETE_RANK()
    {
    }

    /// <summary>
    /// Empty payload under BUY_COMPETE_ORDER; no input block.
    /// </summary>
    public void OnReq_PCCOMMAND_CG_BUY_COMPETE_ORDER_BIN_VAR0()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_BUY_COMPETE_ORDER_BIN, OB.Length(), sendbuff);
    }

    /////////////////////////  FreeWar Rank
    public void PCCOMMAND_CG_REQ_SHAREFREEWAR_RANKING_START_VAR1(long a_FreeWarID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the freewar ID that the share-ranking data should cover.
        OB.WriteVariant64(a_FreeWarID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_SHAREFREEWAR_RANKING_START_VAR1, OB.Length(), sendbuff);
    }

    /////////////////////////	//Free War Rank Quarter
    //길드 Quarter 랭킹 정보 송신 시작
    public void OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_START_VAR0()
    {
        // First of three share-ranking handlers: this one clears CSRankManager's share data, the
        // VAR handler hands each raw buffer to it, and the END handler redraws a window.
        if (CSUtils.IsDebug())
            Debug.Log("Result Packet : OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_START_VAR0 : ");

        CSRankManager.Instance.ClearShareFreeWarInfo();
    }

    // 길드 Quarter
    public void OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_VAR(int a_Length, byte[] a_Buffer)
    {
        if (CSUtils.IsDebug())
            Debug.Log("Result Packet : OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_VAR : ");

        // The whole raw buffer and its length are forwarded to CSRankManager; nothing is parsed
        // here.
        CSRankManager.Instance.OnArrivedSharedFreeWarUserInfo(a_Length, a_Buffer);
    }

    // FreeWar Rank 정보 송신 끝
    public void OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_END_VAR0()
    {
        if (CSUtils.IsDebug())
            Debug.Log("Result Packet : OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_END_VAR0 : ");

        // G20_1 takes precedence and refreshes its grid when active; only when it is not active
        // and G23_1 is, G23_6 is opened and its scroll list updated.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.FREEWAR.G20_1))
        {
            CSG20_1 m_UIInfo = (CSG20_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.FREEWAR.G20_1);

            if (m_UIInfo != null)
            {

                m_UIInfo.RefreshGrid();
            }
        }
        else if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.WBATTLE.G23_1))
        {
            //Rank
            CSG23_6 UIInfo = (CSG23_6)TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.WBATTLE.G23_6, true);
            UIInfo.UpdateScrollList();
        }


    }

    //[ 천하무투전 기본 정보 요청 ]
    //PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0 = 197,	//"천하무투전 1월 정보 요청"

    // [1월 랭킹]
    // 영웅 리스트 요청
    public void OnReq_PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0()
    {

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_FREEWARBASICINFO_PAR0, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_FREEWARINFO_BIN = 195,				//"천하무투전 기본 정보 전송"

    // [1월 랭킹]
    public void OnRcv_PCCOMMAND_GC_FREEWARINFO_BIN(int a_Length, byte[] a_Buffer)
    {
        // Peeks the first varint as the freewar ID only to filter; the manager receives the
        // untouched buffer from its start, so the ID is included in what it reads.
        CInputBuffer IB = new CInputBuffer(a_Buffer, 0);

        long a_FreeWarID = IB.ReadVarint64();
        if (a_FreeWarID != 0)
        {
            CSRankManager.Instance.OnArrivedFreeWarBasicInfo(a_Length, a_Buffer);
        }
    }

    //PCCOMMAND_GC_ACK_FREEWARINFO_PAR0 = 196,				//"천하무투전 기본 정보 완료"
    public void OnRcv_PCCOMMAND_GC_ACK_FREEWARINFO_PAR0()
    {
        // Both branches call UIOpen on G23_1; an already active window gets OnRefreshUI, a newly
        // opened one gets OnOpenUI with the RANKING window type.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.WBATTLE.G23_1))
        {
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.WBATTLE.G23_1, true);
            if (result != null)
            {
                ((CSG23_1)result).OnRefreshUI();
            }
        }
        else
        {
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.WBATTLE.G23_1, true);
            if (result != null)
            {
                ((CSG23_1)result).OnOpenUI(CSEnum.WORLD_BATTLE.WINDOW_TYPE.RANKING);
            }
        }
    }

    //[ 천하무투전 상세정보 요청 ]
    //PCCOMMAND_CG_REQUEST_FREEWARDETAILINFO_PAR1	= 198,	//"천하무투전 상세정보 조회"
    // [1월 랭킹]
    public void OnReq_PCCOMMAND_CG_REQUEST_FREEWARDETAILINFO_PAR1(long a_FreeWarID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the freewar ID whose detail is wanted; the detail rows come back through
        // OnRcv_PCCOMMAND_GC_FREEWAR_DETAILINFO_BIN.
        OB.WriteVariant64(a_FreeWarID);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_FREEWARDETAILINFO_PAR1, OB.Length(), sendbuff);

    }

    //PCCOMMAND_GC_FREEWAR_DETAILINFO_BIN = 193,			//"천하무투전 상세정보 완료"

    // [1월 랭킹]
    public void OnRcv_PCCOMMAND_GC_FREEWAR_DETAILINFO_BIN(int a_Length, byte[] a_Buffer)
    {
        // Forwards the raw detail buffer and its length to CSRankManager with no parsing or
        // filtering here.
        CSRankManager.Instance.OnArrivedFreeWarUserInfo(a_Length, a_Buffer);
    }

    //"천하무투전 상세 정보 완료"
    public void OnRcv_PCCOMMAND_GC_ACK_FREEWARDETAILINFO_PAR1(long a_FreeWarID)
    {
        // The completion only logs the freewar ID in debug mode.
        if (CSUtils.IsDebug())
            Debug.Log("Result Packet : FreeWarDetailInfo : " + a_FreeWarID);
    }


    //"천하 무투전 참가 요청"
    public void OnReq_PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1(long a_Flag)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the flag value as the only varint.
        OB.WriteVariant64(a_Flag);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_JOIN_FREEWAR_PAR1, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_APPLYING_FREEWAR_VAR1 = 561,			//"천하 무투전 참가 상태 결과 요청 요청"
    public void OnReq_PCCOMMAND_CG_REQ_APPLYING_FREEWAR_VAR1(long a_State)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the state value as the only varint.
        OB.WriteVariant64(a_State);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_APPLYING_FREEWAR_VAR1, OB.Length(), sendbuff);
    }

    //pccommand_gc_ack_applying_freewar_var1 = 562,		//"천하 무투전 참가 상태 결과  완료"
    public void OnRcv_PCCOMMAND_GC_ACK_APPLYING_FREEWAR_VAR1(long a_State)
    {
        // Refreshes the AI child of G23_1 only if its manager exists; a_State is not read.
        UIManager2 refreshUIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.WBATTLE.G23_1);
        if (refreshUIManager != null)
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.WBATTLE.G23_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g23_1_2_2_5_7_AI");
        }
    }

    //	//PCCOMMAND_CG_BUY_MANTOMAN_ORDER_BIN_VAR0= 660,				//"비무 다이아 즉시 등록"

    public void OnReq_PCCOMMAND_CG_BUY_MANTOMAN_ORDER_BIN_VAR0()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Empty payload under BUY_MANTOMAN_ORDER; no input block.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_BUY_MANTOMAN_ORDER_BIN_VAR0, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_MANTOMAN_BIN= 659,			//"일대일 대전 입장. 실제 게임 시작"

    public void OnReq_PCCOMMAND_CG_REQ_MANTOMAN_BIN()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Empty payload; the request carries only its command ID.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_BIN, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0 = 653,		//"일대일 대전 랭킹 테이블을 요청."

    public void OnReq_PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Empty payload; the rank table comes back through the init, list and completion handlers
        // below.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_MANTOMAN_RANK_BIN_VAR0, OB.Length(), sendbuff);
    }


    // ManToMan Rank

    public void OnRcv_PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0()
    {
        // First of the one-on-one rank sequence: reset, then the rank, attack and defence list
        // handlers, then OnRcv_PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0 opens G49_1.
        CSRankManager.Instance.ResetManToMan();
    }

    /// <summary>
    /// Peeks the first varint; a type of 0 drops the packet, any other value passes the full buffer
    /// from offset 0 to the manager.
    /// </summary>
    public void OnRcv_PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR(int a_Length, byte[] a_Buffer)
    {
        CInputBuffer IB = new CInputBuffer(a_Buffer, 0);
        long a_Type = IB.ReadVarint64();
        if (a_Type != 0)
        {
            CSRankManager.Instance.OnArrivedManToManRankList(a_Length, a_Buffer);
        }
    }

    /// <summary>
    /// Same peek-and-forward filter as the rank list, sending the buffer to
    /// OnArrivedManToManAttackList.
    /// </summary>
    public void OnRcv_PCCOMMAND_GC_MANTOMAN_ATTACKLIST_VAR(int a_Length, byte[] a_Buffer)
    {
        CInputBuffer IB = new CInputBuffer(a_Buffer, 0);
        long a_Type = IB.ReadVarint64();
        if (a_Type != 0)
        {
            CSRankManager.Instance.OnArrivedManToManAttackList(a_Length, a_Buffer);
        }
    }

    /// <summary>
    /// Same peek-and-forward filter, sending the buffer to OnArrivedManToManDefenseList.
    /// </summary>
    public void OnRcv_PCCOMMAND_GC_MANTOMAN_DEFENCDLIST_VAR(int a_Length, byte[] a_Buffer)
    {
        CInputBuffer IB = new CInputBuffer(a_Buffer, 0);
        long a_Type = IB.ReadVarint64();
        if (a_Type != 0)
        {
            CSRankManager.Instance.OnArrivedManToManDefenseList(a_Length, a_Buffer);
        }
    }

    public void OnRcv_PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0()
    {
        // G49_1 is opened and InitUI called first; the quest event with ID 1512 is raised only
        // when the window opened.
        UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.DUEL.G49_1, true);
        if (result != null)
        {
            ((CSG49_1)result).InitUI();

            // 퀘스트 이벤트 체크 - 고장력 갑옷을 만들자(유도 대화)
            TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(1512, 0, CSEnum.DUEL.G24_1_2_1_1_0_BG);
        }
    }


    //PCCOMMAND_CG_REQ_FREEWAR_ONBOARD_BIN_VAR0 = 419,		//"천하무투전 본선 진출자 강제 갱신"

    public void OnReq_PCCOMMAND_CG_REQ_FREEWAR_ONBOARD_BIN_VAR0()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_FREEWAR_ONBOARD_BIN_VAR0, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_FREEWAR_ONBOARD_BIN_VAR0 = 420,      //"천하무투전 본선 진출자 강제 갱신 완료"

    public void OnRcv_PCCOMMAND_GC_ACK_FREEWAR_ONBOARD_BIN_VAR0()
    {
        // G20_1 is fetched without an activity check, and its grid refreshes whenever the manager
        // exists.
        CSG20_1 m_UIInfo = (CSG20_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.FREEWAR.G20_1);

        if (m_UIInfo != null)
        {
            m_UIInfo.RefreshGrid();
        }
    }

    //[ 캐릭터 소환 ]
    //---------------------------------------------------------------------------------------------
    //PCCOMMAND_CG_SUMMON_CMD_BIN_VAR1 = 241,				//"캐릭터 소환"
    public void OnReq_PCCOMMAND_CG_SUMMON_CMD_BIN_VAR1(long a_SummonTID)
    {
        // Blocked here and released as the first step of
        // OnRcv_PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        OB.WriteVariant64(a_SummonTID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_SUMMON_CMD_BIN_VAR1, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR = 242,			//"캐릭터 소환 완료"
    public void OnRcv_PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR(int a_Length, byte[] a_Buffer)
    {
        // Unblocked before parsing, so a zero count or a failure while reading still leaves input
        // released.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        CInputBuffer InBuf = new CInputBuffer(a_Buffer, 0);

        // Layout: summon TID, count, that many commander UIDs, material count, then one type, TID
        // and amount triple per material.
        long a_SummonTID = InBuf.ReadVarint64();
        long a_SummonCount = InBuf.ReadVarint64();

        // A zero count returns before the materials are read and before G12_2, the achievement or
        // any retention.
        if (a_SummonCount == 0)
        {
            return;
        }

        List<long> a_SummonCmdList = new List<long>();

        long a_SummonUID = 0;
        for (int i = 0; i < a_SummonCount; i++)
        {
            a_SummonUID = InBuf.ReadVarint64();
            // Non-positive UIDs are read to keep the position but not kept, so the list may be
            // shorter than a_SummonCount.
            if (a_SummonUID > 0)
            {
                a_SummonCmdList.Add(a_SummonUID);
            }
        }

        long a_MaterialCount = InBuf.ReadVarint64();

        List<DropItemData> changeList = new List<DropItemData>();

        // Each material is three varints read into a new DropItemData in type, tid, amount order.
        for (int i = 0; i < a_MaterialCount; i++)
        {
            DropItemData changeItem = new DropItemData();
            changeItem.type = InBuf.ReadVarint64();
            changeItem.tid = InBuf.ReadVarint64();
            changeItem.amount = InBuf.ReadVarint64();
            changeList.Add(changeItem);
        }

        UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.COMMON_UI.G12_2, true);
        if (result != null)
        {
            ((CSG12_2)result).OnOpenUI(a_SummonCmdList, changeList);
        }

        // The achievement uses the reported count, which still includes any zero UIDs dropped from
        // the list.
        TSingleton<SGGoogleManager>.Instance.AchivementEventOccur(AchievementEventName.commanderSummon, a_SummonCount);

        // The retention key is built only for a positive summon TID, from ChampSummon table values
        // keyed by that TID, and always starts with "recruit_".
        if (a_SummonTID > 0)    // 소환 아이템 종류
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("recruit_");

            // summonType picks the key shape: 0 adds grade and count, 1 adds grade, stat type and
            // count, 2 adds star and count; any other value leaves just "recruit_".
            long summonType = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_SHOPTYPE", a_SummonTID);
            long grade = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_GRADE", a_SummonTID);

            //일반 영웅 소환
            if (summonType == 0)
            {
                // Grade 0 adds "nor_"; grade 1 adds "pre_" for TIDs 10 and 11 and "adv_" for
                // others; other grades add nothing. Example: type 0, grade 1, TID 10, count 10
                // gives "recruit_pre_10".
                if (grade == 0)
                {
                    stringBuilder.Append("nor_");
                }
                else if (grade == 1)
                {
                    if (a_SummonTID == 10 || a_SummonTID == 11)
                        stringBuilder.Append("pre_");
                    else
                        stringBuilder.Append("adv_");
                }

                // The count from CHAMP_SUMMON_COUNT is appended as a plain number with no trailing
                // underscore, ending the key.
                long countVal = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_COUNT", a_SummonTID);
                stringBuilder.Append(countVal);
            }
            //속성 영웅 소환
            else if (summonType == 1)
            {
                if (grade == 0)
                {
                    stringBuilder.Append("nor_");
                }
                else if (grade == 1)
                {
                    stringBuilder.Append("adv_");
                }

                // CHAMP_SUMMON_TYPE is matched against the five CSVCmdInfo.eType values, adding
                // str_, dex_, wiz_, def_ or int_; an unmatched value adds nothing. Example: grade
                // 0, DEX, count 1 gives "recruit_nor_dex_1".
                long typeVal = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_TYPE", a_SummonTID);
                if (typeVal == CSVCmdInfo.eType.STR)
                {
                    stringBuilder.Append("str_");
                }
                else if (typeVal == CSVCmdInfo.eType.DEX)
                {
                    stringBuilder.Append("dex_");
                }
                else if (typeVal == CSVCmdInfo.eType.WIZ)
                {
                    stringBuilder.Append("wiz_");
                }
                else if (typeVal == CSVCmdInfo.eType.DEF)
                {
                    stringBuilder.Append("def_");
                }
                else if (typeVal == CSVCmdInfo.eType.INT)
                {
                    stringBuilder.Append("int_");
                }

                long countVal = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_COUNT", a_SummonTID);
                stringBuilder.Append(countVal);
            }
            //고급 영웅 소환
            else if (summonType == 2)
            {
                // maxRateStar starts at 0 and stays 0 if no rate column equals 10000, giving
                // "0star_" in the key.
                long maxRateStar = 0;
                string rateText = "CHAMP_SUMMON_RATE_";

                // Scans CHAMP_SUMMON_RATE_1 through _7 and stops at the first column equal to
                // 10000. Example: only column 5 holds 10000 and the count is 10, giving
                // "recruit_5star_10".
                for (int i = 1; i <= 7; ++i)
                {
                    long rate = CSVDataParser.Instance.GetCSVIntData("ChampSummon", rateText + i, a_SummonTID);

                    if (rate == 10000)
                    {
                        maxRateStar = i;
                        break;
                    }
                }

                stringBuilder.Append(maxRateStar);
                stringBuilder.Append("star_");

                long countVal = CSVDataParser.Instance.GetCSVIntData("ChampSummon", "CHAMP_SUMMON_COUNT", a_SummonTID);
                stringBuilder.Append(countVal);
            }

            if (stringBuilder.Length > 0)
            {
                // The built key is sent as one retention event.
                TSingleton<SGIgawManager>.Instance.Retention(stringBuilder.ToString());
            }
        }
    }

    // 마일리지 사용 보상 요청
    public void OnReq_UseMileage()
    {
        // Empty payload; input is blocked until OnRcv_ResultMileage releases it.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_USE_MILEAGE, OB.Length(), sendbuff);
    }

    // 마일리지 사용 보상 결과
    public void OnRcv_ResultMileage(int a_Length, byte[] a_Buffer)
    {
        // Releases input before reading the buffer.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        CInputBuffer InBuf = new CInputBuffer(a_Buffer, 0);

        long a_Type = InBuf.ReadVarint64();

        // Type 1 refreshes the progress and get-button children of G12_1 when it is registered; 2
        // and any other value do nothing beyond the release above.
        if (a_Type == 1)
        {
            //Success
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.SERIAL.G12_1))
            {
                CSG12_1 g12_1_UIManager = (CSG12_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.SERIAL.G12_1);

                TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.SERIAL.G12_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g12_1_2_4_0_1_Progress");

                TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.SERIAL.G12_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g12_1_2_4_0_2_GetBtn");
            }
        }
        else if (a_Type == 2)
        {
            // Fail
        }
    }


    //[ 전술 변경 ]
    //-------------------------------------------------------------------------------------------------

    // PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN = 365,
    // "분대 선택 요청 패킷"
    // PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1=365,	//	Variant		- 분대의 TID				
    public void OnReq_PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(long a_SquadTID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the squad TID as the only varint; no input block is set.
        OB.WriteVariant64(a_SquadTID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_CHANGE_SQUARD_TEAM_BIN, OB.Length(), sendbuff);
    }


    // PCCOMMAND_GC_ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN = 366,
    //"분대 변경 패킷 완료"
    // PCCOMMAND_GC_ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1=366,	//	Variant		- 분대의 TID
    public void OnRcv_PCCOMMAND_GC_ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(int a_Length, byte[] a_Buffer)
    {
        CInputBuffer InBuf = new CInputBuffer(a_Buffer, 0);

        // The squad TID is the only value read and is used below for the formation message.
        long a_SquadTID = InBuf.ReadVarint64();


        // The G21_1 and G23_1 force children are refreshed when each is registered, independently
        // of each other.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.DUEL.G21_1) == true)
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.DUEL.G21_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g21_1_2_2_2_Force");

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.WBATTLE.G23_1) == true)
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.WBATTLE.G23_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g23_1_2_2_2_Force");

        // When G3_1 is active its Use child refreshes and a TEXTBOX_SQUAD_BATTLEFORMATION message
        // carries the last decimal digit of the squad TID. Example: TID 1203 gives 3; in C# a
        // negative TID such as -7 gives -7.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_1) == true)
        {
            // 화면 갱신
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.COMMANDER.G3_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_1_2_2_1_3_Use");

            // UI에게 자동 배치 특별 이벤트 전송
            long autoIndex = a_SquadTID % 10;

            List<long> msg = new List<long>();
            msg.Add(autoIndex);
            MsgSystem2.Instance.OnMessage(MsgBoxID.TEXTBOX_SQUAD_BATTLEFORMATION, 0, 0, null, msg);
        }

        // G10_5 sends the same message independently, so with both G3_1 and G10_5 active the
        // message is sent twice.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.MANTOMAN.G10_5) == true)
        {
            long autoIndex = a_SquadTID % 10;

            List<long> msg = new List<long>();
            msg.Add(autoIndex);
            MsgSystem2.Instance.OnMessage(MsgBoxID.TEXTBOX_SQUAD_BATTLEFORMATION, 0, 0, null, msg);
        }
    }

    //[ 진법 교체 ]
    //PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3 = 245,
    //"변경된 분대를 확정해 주시오." (변경된 분대 번호를 전달해 주시오).
    // PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3	=	245,	//	Variant		0-1	- 0 ~ 9까지의 분대 스타팅 인덱스
    //												//			2-3 - 영웅1 UID
    //												//			4-5 - 영웅2 UID
    //												//			6-7	- 영웅3 UID
    public void OnReq_PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3(long a_Index, long a_UID, long a_SquadTID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Three varints in the order index, UID, squad TID.
        OB.WriteVariant64(a_Index);
        OB.WriteVariant64(a_UID);
        OB.WriteVariant64(a_SquadTID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0 = 246,
    //"분대장이 변경되었음."
    //PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0	= 246,	//"분대장 위치가 변경되었음."
    public void OnRcv_PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0()
    {
        // The G21_1 force child is refreshed while G21_1 is active; the G23_1 check that follows
        // is independent.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.DUEL.G21_1))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.DUEL.G21_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g21_1_2_2_2_Force");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.WBATTLE.G23_1) == true)
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.WBATTLE.G23_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g23_1_2_2_2_Force");

        // G10_5's three grids, its count label and UpdateFormationUI run only while its squad
        // control object exists and is activeSelf.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.MANTOMAN.G10_5) == true)
        {
            CSG10_5 G10_5_UI = (CSG10_5)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.MANTOMAN.G10_5);
            GameObject go = TSingleton<UIPrefabManager>.Instance.GetUIControlObject(CSEnum.MANTOMAN.G10_5, CSEnum.MANTOMAN.G10_5_2_1_6_3_Squad);

            if (go != null && go.activeSelf)
            {
                TSingleton<UIPrefabManager>.Instance.UpdateGrid(CSEnum.MANTOMAN.G10_5, CSEnum.MANTOMAN.G10_5_2_1_6_3_Squad, 0);
                TSingleton<UIPrefabManager>.Instance.UpdateGrid(CSEnum.MANTOMAN.G10_5, CSEnum.MANTOMAN.G10_5_5_1_1_Grid, 0);
                TSingleton<UIPrefabManager>.Instance.UpdateGrid(CSEnum.MANTOMAN.G10_5, CSEnum.MANTOMAN.G10_5_2_1_6_5_Party, 0);

                TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.MANTOMAN.G10_5, UIMessage.UI_UPDATE_PAR_GAMEOBJECT, (long)0, (long)0, "g10_5_2_1_4_3_2_Count");
                G10_5_UI.UpdateFormationUI();
            }
        }

        // G3_5 is deleted whenever it is active.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_5))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMANDER.G3_5);
        }

        // An active G3_1 returns to the SQUAD window and rebuilds its commander list.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_1))
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_1);
            if (uiManager != null)
            {
                ((CSG3_1)uiManager).OnUpdateQuitUI(CSEnum.COMMANDER.WINDOW_TYPE.SQUAD);
                ((CSG3_1)uiManager).UpdateCmdList();
            }
        }
        // Releases input on every path, after all window updates.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }


    //PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1 = 405,
    //"진에 소속된 모두의 영웅을 빼라.
    //PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1	= 405,	//	Variant		0	- 분대 TID
    public void OnReq_PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1(long a_SquadTID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the squad TID as the only varint.
        OB.WriteVariant64(a_SquadTID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3 = 584,
    //"서신 사용 패킷"
    //PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3	= 584,
    //											//	Variant		0			- 국가 TID
    //											//	Variant		1			- 출진 진 TID
    //											//	Variant		2			- 서신류 갯수 
    public void OnReq_PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3(long nationID, long troopID, long count)
    {
        byte[] sendBuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer writeOptStream = new COutputBuffer(sendBuff);
        // Nation ID, troop ID and count are written in that order.
        writeOptStream.WriteVariant64(nationID);
        writeOptStream.WriteVariant64(troopID);
        writeOptStream.WriteVariant64(count);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3, writeOptStream.Length(), sendBuff);
    }

    //PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1 = 585,
    //"서신 사용 패킷 완료"
    //PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1	= 585,
    //											 0 :	만료 날짜
    public void OnRcv_PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1(long result)
    {
        // Only result 0 refreshes the G10_5 label and grids and starts the G10_17 result action;
        // result 1 only releases input, and other values do nothing.
        if (result == 0)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.MANTOMAN.G10_5))
            {
                TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.MANTOMAN.G10_5, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, CSEnum.MANTOMAN.G10_5_2_1_6_2_0_Label);
                TSingleton<UIPrefabManager>.Instance.UpdateGrid(CSEnum.MANTOMAN.G10_5, CSEnum.MANTOMAN.G10_5_2_1_6_3_Squad, 0);
                TSingleton<UIPrefabManager>.Instance.UpdateGrid(CSEnum.MANTOMAN.G10_5, CSEnum.MANTOMAN.G10_5_2_2_6_3_Squad, 0);
                TSingleton<UIPrefabManager>.Instance.UpdateGrid(CSEnum.MANTOMAN.G10_5, CSEnum.MANTOMAN.G10_5_5_1_1_Grid, 0);
            }
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.FREEWAR.G10_17))
            {
                CSG10_17 uiManager = (CSG10_17)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.FREEWAR.G10_17);
                if (uiManager != null)
                {
                    uiManager.BeginResultAction();
                }
            }
        }
        else if (result == 1) // wrong packet, beacuase packet Used to know clear all squad.
        {
            TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        }
    }

    //[ 진법 변경 ]
    //----------------------------------------------------------------------------------------------------
    //PCCOMMAND_CG_CHANGE_STAR_BIN_VAR2 = 243,					//"진 내의 진법 교체 패킷"
    public void OnReq_PCCOMMAND_CG_CHANGE_STAR_BIN_VAR2(long a_SquadTID, long a_FormationTID)
    {
        // Blocked here; OnRcv_PCCOMMAND_GC_CHANGE_STAR_ACK_BIN_VAR1 releases it at its end.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_SquadTID);
        OB.WriteVariant64(a_FormationTID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_CHANGE_STAR_BIN_VAR2, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_CHANGE_STAR_ACK_BIN_VAR1 = 244,
    //"변경된 진법 번호
    //PCCOMMAND_GC_CHANGE_STAR_ACK_BIN_VAR1	= 244,		//	Variant64		- 만료 날짜
    public void OnRcv_PCCOMMAND_GC_CHANGE_STAR_ACK_BIN_VAR1(long a_ConstellationTID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("진법 교체 " + a_ConstellationTID);

        // MaxSqaudCount is decremented but never below 0; RefreshInfo runs once, then again if
        // IsUpgrade ends up false. Example: 1 becomes 0, IsUpgrade is set false and RefreshInfo
        // runs twice.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMANDER.G8082_1_FormationUI) == true)
        {
            // The formation manager is cast and used without its own null check, inside the
            // IsUIManger guard.
            CSG8082_1 result = (CSG8082_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G8082_1_FormationUI);

            if (result.MaxSqaudCount > 0)
                result.MaxSqaudCount -= 1;

            //품질 저하 정보 업데이트
            result.RefreshInfo();

            if (result.MaxSqaudCount <= 0)
                result.IsUpgrade = false;

            if (result.IsUpgrade == false)
                result.RefreshInfo();


        }

        // An active G10_5 has its formation display updated after the formation window.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.MANTOMAN.G10_5))
        {
            if (CSUtils.IsDebug())
                Debug.Log("Update Formation");

            CSG10_5 G10_5_UI = (CSG10_5)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.MANTOMAN.G10_5);
            G10_5_UI.UpdateFormationUI();
        }

        // gosiptable
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_2))
        {
            // The G3_2 constellation info refreshes when G3_2 is active and its manager is
            // non-null.
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_2);
            if (uiManager != null)
            {
                ((CSG3_2)uiManager).OnUpdateContellationInfo();
            }
        }

        // Releases input on every path, after all refreshes.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }


    //PCCOMMAND_CG_REQ_UPGRADE_STAR_BIN_VAR1 = 253,
    //"진법 강화 패킷"
    //PCCOMMAND_CG_REQ_UPGRADE_STAR_BIN_VAR1	= 253,	//	Variant		0 - 강화할 진법 TID
    public void OnReq_PCCOMMAND_CG_REQ_UPGRADE_STAR_BIN_VAR1(long a_FormationTID)
    {
        // Blocked here; released at the end of OnRcv_PCCOMMAND_GC_RES_UPGRADE_STAR_BIN_VAR2.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_FormationTID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_UPGRADE_STAR_BIN_VAR1, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_RES_UPGRADE_STAR_BIN_VAR2 = 254,
    //"강화된 진법 번호" -> 만료 시간 U64 추가
    //PCCOMMAND_GC_RES_UPGRADE_STAR_BIN_VAR2	= 254,	//	Variant64		- 강화된 진법 ID
    //											//			Variant64		- 유효 시간. -1이면 무한대. 
    public void OnRcv_PCCOMMAND_GC_RES_UPGRADE_STAR_BIN_VAR2(long a_ConstellationTID)
    {
        if (CSUtils.IsDebug())
        {
            Debug.LogError("Constellation Upgrade succeeded.");
        }

        // The cast of a missing manager yields null, so the null check skips the whole
        // formation-window block.
        CSG8082_1 refreshUIManager = (CSG8082_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G8082_1_FormationUI);
        if (refreshUIManager != null)
        {
            // Squad and old formation are saved before Formation is replaced, because
            // UpdateAlreadyUsed needs both the old and the new formation and the grid is keyed by
            // the squad.
            long tempSquadTID = refreshUIManager.Squad;
            long tempFormationTID = refreshUIManager.Formation;

            refreshUIManager.Formation = a_ConstellationTID;
            TSingleton<UIPrefabManager>.Instance.UpdateGrid(CSEnum.COMMANDER.G8082_1_FormationUI, "8082_1_2_1_0_Grid", tempSquadTID);
            refreshUIManager.RefreshInfo();
            refreshUIManager.UpdateAlreadyUsed(tempFormationTID, refreshUIManager.Formation);
        }

        //gosiptable
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_2))
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_2);
            if (uiManager != null)
            {
                ((CSG3_2)uiManager).OnUpdateContellationInfo();
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.MANTOMAN.G10_5))
        {
            // An active G10_5 refreshes its change-button child.
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.MANTOMAN.G10_5, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g10_5_2_1_6_4_3_1_ChangeBtn");
        }

        // Releases input on every path.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    //PCCOMMAND_CG_REQ_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1 = 262,
    //"커맨드 스킬 셋을 초기화 한다."
    public void OnReq_PCCOMMAND_CG_REQ_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1(long a_CMDUID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the commander UID as the only varint.
        OB.WriteVariant64(a_CMDUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1 = 263,
    //"초기화 완료됨."
    public void OnRcv_PCCOMMAND_GC_ACK_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1(long a_CMDUID)
    {
        // G3_11 and G3_8 each get a UI_UPDATE message carrying the commander UID when registered.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMANDER.G3_11))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.COMMANDER.G3_11, UIMessage.UI_UPDATE, 0, a_CMDUID, CSEnum.COMMANDER.G3_11);
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMANDER.G3_8))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.COMMANDER.G3_8, UIMessage.UI_UPDATE, 0, a_CMDUID, CSEnum.COMMANDER.G3_8);
        }
    }


    //[ 대표단 변경 ]
    //-------------------------------------------------------------------------------------
    //PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1 = 338,
    //"리더 커맨더 변경"
    public void OnReq_PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1(long a_CMDUID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the commander UID as the only varint.
        OB.WriteVariant64(a_CMDUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_LEADER_CMD_BIN_VAR1, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_CHANGED_LEADER_CMD_BIN_VAR1 = 339,
    //"리더가 바뀌었음."
    public void OnRcv_PCCOMMAND_GC_CHANGED_LEADER_CMD_BIN_VAR1(long a_CMDUID)
    {
        // G3_1 resets its selection, reopens on INFO and reselects the new leader; G2_1's icon and
        // G2_3's character child refresh when active.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_1))
        {
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_1);
            if (result != null)
            {
                ((CSG3_1)result).OnResetSelectData();
                ((CSG3_1)result).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);	//우선 info 리셋
                ((CSG3_1)result).OnUpdateSelectUI(a_CMDUID);
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMON_UI.G2_1))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.COMMON_UI.G2_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_1_1_1_1_1_Icon");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMON_UI.G2_3))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.COMMON_UI.G2_3, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_3_1_1_Character");
        }
    }


    //[ 대표단 잠금 ]
    //----------------------------------------------------------------------------------------------
    //PCCOMMAND_CG_REQ_LOCK_CMD_BIN_VAR2 = 339,
    //영웅 Lock On/Off Requst
    //PCCOMMAND_CG_REQ_LOCK_CMD_BIN_VAR2	=	339,			//	Variant	0	- 잠구고 싶은 영웅 UID
    //												//			1 - 0: Unlock, 1 : Lock
    public void OnReq_PCCOMMAND_CG_REQ_LOCK_CMD_BIN_VAR2(long a_ChampionUID, bool a_IsLock)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_ChampionUID);
        // The bool maps to 1 for lock and 0 for unlock.
        long isLock = a_IsLock == true ? 1 : 0;
        OB.WriteVariant64(isLock);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_LOCK_CMD_BIN_VAR2, OB.Length(), sendbuff);
    }


    //PCCOMMAND_GC_LOCKED_CMD_BIN_VAR2 = 340,
    //영웅 Lock On/Off 결과 알림
    //PCCOMMAND_GC_LOCKED_CMD_BIN_VAR2	=	340,		//	Variant	0	- 잠근 영웅 UID
    //												//			1	- 0: Unlock, 1 : Lock
    public void OnRcv_PCCOMMAND_GC_LOCKED_CMD_BIN_VAR2(long a_CMDUID, long a_Lock)
    {
        // Same G3_1 reset and reselect as a leader change; a_Lock is not read.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_1))
        {
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_1);
            if (result != null)
            {
                ((CSG3_1)result).OnResetSelectData();
                ((CSG3_1)result).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);	//우선 info 리셋
                ((CSG3_1)result).OnUpdateSelectUI(a_CMDUID);
            }
        }
    }

    //[ 영웅 판매 ]
    //-----------------------------------------------------------------------------------------------------
    // 	   PCCOMMAND_CG_REQ_SELL_CMD_BIN_VAR10 = 411,
    //"대표단 판매 요청. 10개 단위로 호출해야 됨. 만약 판매할 목록이 10개가 안되면 0을 밀고라도 넣어줘야 됨."

    // 영웅 판매 처리요청
    public void OnReq_PCCOMMAND_CG_REQ_SELL_CMD_BIN_VAR10(List<long> a_CMDUIDList)
    {
        // Blocked here and released as the first step of
        // OnRcv_PCCOMMAND_GC_SELL_COMPLETED_BIN_VAR2.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Same count-plus-ten-slots layout as item selling, with commander UIDs: the count carries
        // the list's Count, and at most ten UIDs follow, padded with zeros.
        OB.WriteVariant64(a_CMDUIDList.Count);
        for (int i = 0; i < 10; ++i)
        {
            if (a_CMDUIDList.Count > i)
            {
                OB.WriteVariant64(a_CMDUIDList[i]);
            }
            else
            {
                OB.WriteVariant64(0);
            }
        }
            

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_SELL_CMD_BIN, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_SELL_COMPLETED_BIN_VAR2 = 412,
    //"일정 수준 도착후 이 패킷 옴."
    // 판매 처리가 끝나고 결과 수신
    public void OnRcv_PCCOMMAND_GC_SELL_COMPLETED_BIN_VAR2(long a_CMDCount, long a_Price)
    {
        // Releases input, then reopens an active G3_1 on the SELL window; the count and price are
        // ignored.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_1))
        {
            UIManager2 g3_1UIManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_1);
            if (g3_1UIManager != null)
            {
                ((CSG3_1)g3_1UIManager).OnResetSelectData();
                ((CSG3_1)g3_1UIManager).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.SELL);
            }
        }
    }

    //[ 영웅 진화 ]
    //-----------------------------------------------------------------------------------------------------
    //PCCOMMAND_CG_CMDSKILL_ENT_OPTION_BIN_VAR3
    //"진화된 능력 적용 유무 선택
    //PCCOMMAND_CG_CMDSKILL_ENT_OPTION_BIN_VAR3		//	Variant		- 영웅 UID
    //											//			- EnumIndex
    //											//			- 0== ON, 1 == OFF
    public void OnReq_PCCOMMAND_CG_CMDSKILL_ENT_OPTION_BIN_VAR3(long a_CMDUID, long a_EnumIndex, bool a_IsActive)
    {
        // The mapping is inverted: active true sends 0, false sends 1.
        long active = a_IsActive == true ? 0 : 1;

        // Commander UID, index and the mapped flag are written to a MAX_PACKETSIZE buffer.
        byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_CMDUID);
        OB.WriteVariant64(a_EnumIndex);
        OB.WriteVariant64(active);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_CMDSKILL_ENT_OPTION_BIN_VAR3, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7 = 220

    public void OnReq_PCCOMMAND_CG_REQ_CMDREINFORCE_BIN_7(long a_CMDUID, List<long> a_CMDList)
    {
        //materialCmdUIDs
        if (a_CMDList != null)
        {
            // A null list sends nothing. Otherwise the target UID is followed by each material UID
            // with no count written, so the number of materials is carried only by the payload
            // length.
            byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
            COutputBuffer OB = new COutputBuffer(sendbuff);
            OB.WriteVariant64(a_CMDUID);

            for (int i = 0; i < a_CMDList.Count; ++i)
            {
                OB.WriteVariant64(a_CMDList[i]);
            }

            CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_CMDREINFORCE_BIN, OB.Length(), sendbuff);
        }

    }

    public void OnRcv_PCCOMMAND_GC_REQ_CMDREINFORCE_BIN_3(long a_CMDUID)
    {
        // Releases input first, then opens the G7_4 result with CMD_REINFORCE for the commander.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_CMDUID, false);

        if (result != null)
        {
            ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.CMD_REINFORCE);
        }
    }

    //PCCOMMAND_CG_REQ_CMDEVO_BIN_7 = 222

    public void OnReq_PCCOMMAND_CG_REQ_CMDEVO_BIN_7(long a_CMDUID, List<long> a_CMDList)
    {
        // Same layout as reinforcement: a null list sends nothing, else the target UID then every
        // material UID with no count.
        if (a_CMDList != null)
        {
            byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
            COutputBuffer OB = new COutputBuffer(sendbuff);
            OB.WriteVariant64(a_CMDUID);

            for (int i = 0; i < a_CMDList.Count; ++i)
            {
                OB.WriteVariant64(a_CMDList[i]);
            }

            CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_CMDEVO_BIN, OB.Length(), sendbuff);
        }
    }

    /// <summary>
    /// Releases input, then opens the G7_4 result with CMD_EVOLUTION for the commander.
    /// </summary>
    public void OnRcv_PCCOMMAND_GC_REQ_CMDEVO_BIN_1(long a_CMDUID)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
        UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_CMDUID, false);

        if (result != null)
        {
            ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.CMD_EVOLUTION);
        }
    }

    //[ 영웅 합성 ]
    //----------------------------------------------------------------------------------------------------
    public void OnReq_PCCOMMAND_CG_REQ_CMD_COMPOSE_BIN_2(long a_SelectCMDUID, long a_TargetCMDUID)
    {
        byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Selected UID then target UID; no input block is set here, though the reply handler
        // releases one.
        OB.WriteVariant64(a_SelectCMDUID);
        OB.WriteVariant64(a_TargetCMDUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_CMD_COMPOSE_BIN, OB.Length(), sendbuff);
    }

    public void OnRcv_PCCOMMAND_GC_CMD_COMPOSE_COMPLETE_BIN_1(long a_CMDUID)
    {
        // Releases input, then opens the G7_4 result with CMD_SYNTHESIS.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_CMDUID, false);
        if (result != null)
        {
            ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.CMD_SYNTHESIS);
        }
    }
    
    /// <summary>
    /// Commander UID then material UID, with no input block.
    /// </summary>
    public void OnReq_PCCOMMAND_CG_REQ_AWAKEN_CMD_BIN_1(long a_CMDUID, long a_MaterialUID)
    {
        byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_CMDUID);
        OB.WriteVariant64(a_MaterialUID);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_AWAKEN_CMD_BIN, OB.Length(), sendbuff);
    }

    /// <summary>
    /// Opens the G7_4 result with CMD_AWAKENING and does not touch the input block.
    /// </summary>
    public void OnRcv_PCCOMMAND_GC_ACK_AWAKEN_CMD_BIN_1(long a_CMDUID)
    {
        UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_CMDUID, false);
        if (result != null)
        {
            ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.CMD_AWAKENING);
        }
    }


    //[ 전투 종류 변경 ]
    //-----------------------------------------------------------------------------------------------------------
    //PCCOMMAND_CG_REQ_INIT_MOS_BIN_VAR2 = 260,
    //"전투 종류 변경"
    public void OnReq_PCCOMMAND_CG_REQ_INIT_MOS_BIN_VAR2(long a_CMDUID, long a_MOSTID)
    {
        byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Commander UID then the new value, in a MAX_PACKETSIZE buffer.
        OB.WriteVariant64(a_CMDUID);
        OB.WriteVariant64(a_MOSTID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_INIT_MOS_BIN_VAR2, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_INIT_MOS_BIN_VAR1 = 261,
    //"전투 종류 변경되었음을 알려준다"
    public void OnRcv_PCCOMMAND_GC_ACK_INIT_MOS_BIN_VAR1(long a_CMDUID)
    {
        // For a known commander the message list carries the commander UID and the value read into
        // cmdTID; it is sent only when the AssistRoot object also exists, and mosTID is read but
        // not used.
        Commander cmdInfo = CSPlayer.Instance.GetCommander(a_CMDUID);
        if (cmdInfo != null)
        {
            long cmdTID;
            cmdInfo.GetData(125, out cmdTID);
            long mosTID;
            cmdInfo.GetData(40125, out mosTID);

            GameObject AssistRoot = TSingleton<CS2DAssetManager>.Instance.AssistRoot;
            if (AssistRoot != null)
            {
                List<long> a_Liststr = new List<long>();
                a_Liststr.Add(a_CMDUID);
                a_Liststr.Add(cmdTID);

                MsgSystem2.Instance.OnMessage(MsgBoxID.SYS_CMD_MOS_CHANGE_RESULT, 0, 0, null, a_Liststr);
            }
        }

        // An active G3_1 resets its selection, reopens on INFO and reselects the commander,
        // whether or not the message above was sent.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_1))
        {
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_1);
            if (result != null)
            {
                ((CSG3_1)result).OnResetSelectData();
                ((CSG3_1)result).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);	//우선 info 리셋
                ((CSG3_1)result).OnUpdateSelectUI(a_CMDUID);
            }
        }
    }


    //-----------------------------------------------------------------------------------------------------------
    //PCCOMMAND_CG_REQ_CMD_CHANGE_MOSTYPE_BIN_2 = 563,
    //"전투 종류 변경"
    public void OnReq_PCCOMMAND_CG_REQ_CMD_CHANGE_MOSTYPE_BIN_2(long a_CMDUID, long a_MOSType)
    {
        // Blocked here; released at the end of
        // OnRcv_PCCOMMAND_GC_CMD_CHANGE_MOSTYPE_COMPLETE_BIN_1.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
        
        byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_CMDUID);
        OB.WriteVariant64(a_MOSType);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_CMD_CHANGE_MOSTYPE_BIN, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_CMD_CHANGE_MOSTYPE_COMPLETE_BIN_1 = 564,
    //"전투 종류 변경되었음을 알려준다"
    public void OnRcv_PCCOMMAND_GC_CMD_CHANGE_MOSTYPE_COMPLETE_BIN_1(long a_CMDUID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("PCCOMMAND_GC_CMD_CHANGE_MOSTYPE_COMPLETE_BIN_1 " + a_CMDUID);

        // G3_20 is deleted unconditionally, before the commander lookup.
        TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMANDER.G3_20);

        // Same message build as the OnRcv_PCCOMMAND_GC_ACK_INIT_MOS_BIN_VAR1 reply, sent under
        // SYS_CMD_MOSTYPE_CHANGE_RESULT.
        Commander cmdInfo = CSPlayer.Instance.GetCommander(a_CMDUID);
        if (cmdInfo != null)
        {
            long cmdTID;
            cmdInfo.GetData(125, out cmdTID);
            GameObject AssistRoot = TSingleton<CS2DAssetManager>.Instance.AssistRoot;
            if (AssistRoot != null)
            {
                List<long> a_Liststr = new List<long>();
                a_Liststr.Add(a_CMDUID);
                a_Liststr.Add(cmdTID);

                MsgSystem2.Instance.OnMessage(MsgBoxID.SYS_CMD_MOSTYPE_CHANGE_RESULT, 0, 0, null, a_Liststr);
            }
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_1))
        {
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_1);
            if (result != null)
            {
                ((CSG3_1)result).OnResetSelectData();
                ((CSG3_1)result).OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);	//우선 info 리셋
                ((CSG3_1)result).OnUpdateSelectUI(a_CMDUID);
            }
        }

        // Releases input on every path.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }


    // 대표단 슬롯 추가
    public void OnReq_PCCOMMAND_CG_REQ_ADD_CMDSLOT()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Empty payload under ADD_CMDSLOT.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_ADD_CMDSLOT, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_ADD_CMDSLOT = 53,
    //"대표단 슬롯 추가 성공"
    public void OnRcv_PCCOMMAND_GC_ACK_ADD_CMDSLOT()
    {
        // Only the INFO window type is reloaded and reselected; every active G3_1 gets its slot
        // value child refreshed.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_1))
        {
            CSG3_1 commanderUI = (CSG3_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_1);

            if (commanderUI != null)
            {
                if (commanderUI.CommanderType == CSEnum.COMMANDER.WINDOW_TYPE.INFO)
                {
                    commanderUI.OnResetSelectData();
                    commanderUI.OnOpenUI(CSEnum.COMMANDER.WINDOW_TYPE.INFO);
                    UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMON_UI.G3_7);
                    if (uiManager != null)
                    {
                        // The reselected UID comes from G3_7's SelectUID, so nothing is reselected
                        // when G3_7 has no manager.
                        commanderUI.OnUpdateSelectUI(((CSG3_7)uiManager).SelectUID);
                    }
                }

                TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.COMMANDER.G3_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g3_1_2_2_2_2_1_Value");
            }
        }

    }

    // 공훈 슬롯 추가
    public void OnReq_PCCOMMAND_CG_REQ_CHANGE_CHEEREUP_SLOT_BIN_VAR1(long a_MoneyType)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the money type as the only varint.
        OB.WriteVariant64(a_MoneyType);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_CHEEREUP_SLOT_BIN_VAR1, OB.Length(), sendbuff);
    }


    //PCCOMMAND_GC_ACK_CHANGE_CHEEREUP_SLOT_BIN_VAR0 = 131,
    //"그런 경우에는 그냥 100개의 슬롯으로 보내자."	
    public void OnRcv_PCCOMMAND_GC_ACK_CHANGE_CHEEREUP_SLOT_BIN_VAR0()
    {
        // G3_25 is deleted first, then an active G3_1 resets its selection UI.
        TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMANDER.G3_25);

        // 갱신을 위해 대표단 정보 초기화시킴
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMANDER.G3_1))
        {
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_1);
            if (result != null)
            {
                ((CSG3_1)result).OnResetSelectUI();
            }
        }
    }

    //[ 돈으로 무기 경험치 획득 ]
    //---------------------------------------------------------------------------------------------
    public void OnReq_UseCmdExpItem(long cmdUID, long TID, long amount)
    {
        // Blocks input, then sends commander UID, TID and amount in that order.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        OB.WriteVariant64(cmdUID);
        OB.WriteVariant64(TID);
        OB.WriteVariant64(amount);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_USE_CMDEXPITEM, OB.Length(), sendbuff);
    }

    public void OnRcv_ResultUseCmdExpItem(long cmdUID, long exp)
    {
        // G3_26 is closed first; a cmdUID of 0 or less stops there.
        TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.COMMANDER.G3_26);

        if (cmdUID > 0)
        {
            // beforeEXP is read when the reply is handled and compared with the exp sent back:
            // before <= exp runs StartLevelupAction, otherwise StartExpUpAction(exp). Example: 500
            // and 800 level up; 500 and 120 run StartExpUpAction(120).
            long beforeEXP = CSCMDBasicInfo.Instance.GetCMDCurEXP(cmdUID);
            long afterEXP = exp;

            CSG3_30 result = (CSG3_30)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMANDER.G3_30);
            // The test relies on CSG3_30's implicit conversion to bool, which for Unity objects is
            // false when the reference is null or destroyed.
            if (result)
            {
                if (beforeEXP <= afterEXP)
                {
                    result.StartLevelupAction();
                }
                else
                {
                    result.StartExpUpAction(afterEXP);
                }
            }
        }
    }

    /// <summary>
    /// Sends the mission TID as the only varint; the reply is handled by
    /// OnRcv_PCCOMMAND_GC_ACK_GAIN_SMISSION_BIN_VAR1.
    /// </summary>
    public void OnReq_PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN_VAR1(long a_SMTID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_SMTID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_GAIN_SMISSION_BIN, OB.Length(), sendbuff);
    }

    public void OnRcv_PCCOMMAND_GC_ACK_GAIN_SMISSION_BIN_VAR1(long a_SMTID)
    {
        // Integer division drops the last two digits. Example: 157 gives 100, 2345 gives 2300.
        // Group 100 refreshes G41_1, the DEF_RWD_GID_NEW_USER_EVENT group refreshes G41_2, any
        // other refreshes active G29_1 and G40_1.
        long missionGroup = a_SMTID / 100 * 100;
        if (missionGroup == 100)
        {
            CSG41_1 g41_1 = (CSG41_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.EVENT.G41_1);
            if (g41_1 != null)
            {
                g41_1.RefreshUI();
            }
        }
        else if (missionGroup == CSReadOnly.DEF_RWD_GID_NEW_USER_EVENT)
        {
            CSG41_2 g41_2 = (CSG41_2)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.EVENT.G41_2);
            if (g41_2 != null)
            {
                g41_2.RefreshUI();
            }
        }
        else
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.QUEST.G29_1))
            {
                UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.QUEST.G29_1);
                if (uiManager != null)
                {
                    ((CSG29_1)uiManager).OnUpdateResultUI();
                }
            }

            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.EVENT.G40_1))
            {
                UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.EVENT.G40_1);
                if (uiManager != null)
                {
                    ((CSG40_1)uiManager).OnUpdateResultUI();
                }
            }
        }
    }

    //[ 길드 게시판 정보 요청 ] PCCOMMAND_CG_GET_GUILDBOARD_BIN_VAR0 = 437
    public void OnReq_PCCOMMANDID_CG_GET_GUILDBOARD_BIN_VAR0()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Empty payload; the reply opens the board window.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_GET_GUILDBOARD_BIN, OB.Length(), sendbuff);
    }

    public void OnRcv_PCCOMMANDID_GC_ACK_GET_GUILDBOARD_BIN_VAR0()
    {
        // Opens G1_25, initialises it and refreshes its grid, addressing the window by the string
        // "g1_25" in the grid call.
        CSG1_25 result = (CSG1_25)TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.COMMON_UI.G1_25, true);
        if (result != null)
        {
            result.InitUI();
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g1_25", "g1_25_2_1_1_Grid", 0);
        }
    }

    // 자신이 가진 게시판을 새로 쓰고 저장해서 보냄
    //PCCOMMAND_CG_WRITE_GUILDBOARD_BIN_VAR1	= 439,	//	UnicodeString: 자유 게시판 메시지에 들어 있어야 하는 내용. 1024자까지 보낼 수 있음.

    public void OnReq_PCCOMMANDID_CG_WRITE_GUILDBOARD_BIN_VAR1(string a_Par)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_256];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // The text is written with WriteUnicodeString into a PACKETSIZE_256 buffer.
        OB.WriteUnicodeString(a_Par);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_WRITE_GUILDBOARD_BIN, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_WRITE_GUILDBOARD_BIN_VAR0

    public void OnRcv_PCCOMMANDID_GC_ACK_WRITE_GUILDBOARD_BIN_VAR0()
    {
        // Redraws the G1_25 grid with key 0 after a post is stored.
        TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(CSEnum.COMMON_UI.G1_25, "g1_25_2_1_1_Grid", 0);
    }

    /// <summary>
    /// Parses a run of board records from a raw buffer, each handed to the player's guild.
    /// </summary>
    public void OnRcv_PCCOMMANDID_GC_GUILDBOARD_BIN_VAR1_L(byte[] a_Buffer, int a_Length)
    {
        // Board data is applied only when the player has a guild; otherwise it is dropped with a
        // debug error.
        Guild myGuild = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuild();

        if (myGuild != null)
        {
            // start is the byte offset of the next record and a_Length the bytes left; each pass
            // opens a new CInputBuffer at start and reads type, aid, time and message.
            int start = 0;
            while (a_Length > 0)
            {
                CInputBuffer InBuf = new CInputBuffer(a_Buffer, start);
                long type = InBuf.ReadVarint64();
                long aid = InBuf.ReadVarint64();
                long time = InBuf.ReadVarint64();
                DateTime date = CSUtils.GetConvertedDateTimeFromLong(time);

                string dataMessage = InBuf.ReadUnicodeString();

                // InBuf.Length() is taken as the size of the record just read and advances start
                // and reduces a_Length by it. Example: 30 bytes holding records of 12 and 18 bytes
                // loop twice, ending at start 30 and length 0.
                start += InBuf.Length();
                a_Length -= InBuf.Length();

                if (CSUtils.IsDebug())
                    Debug.Log("dataLength " + a_Length);

                // Arguments go to OnArrivedBoardData in aid, type, date, message order, which
                // differs from the read order.
                myGuild.OnArrivedBoardData(aid, type, date, dataMessage);
            }
        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.LogError("CriticalError ptype: 길드 가입 안됐는데 길드 게시판 정보옴.");
        }

    }


    // 게시판의 게시물 개별 삭제 요청.
    //PCCOMMAND_CG_DELETE_GUILDBOARD_BIN_VAR1	= 442,	//	Variant64		0:	삭제 요청할 게시물 넘버

    public void OnReq_PCCOMMANDID_CG_DELETE_GUILDBOARD_BIN_VAR1(long a_BoardNumber)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the board number as the only varint.
        OB.WriteVariant64(a_BoardNumber);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_DELETE_GUILDBOARD_BIN, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_DELETE_GUILDBOARD_BIN_VAR1


    public void OnRcv_PCCOMMANDID_GC_ACK_DELETE_GUILDBOARD_BIN_VAR1(long a_BoardNumber)
    {
        Guild myGuild = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuild();

        if (myGuild != null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("Deleted From Server " + a_BoardNumber);

            // The local board entry is removed first, then the window and its grid redraw, all
            // only when the player has a guild.
            myGuild.DeleteBoardData(a_BoardNumber);
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.COMMON_UI.G1_25, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_25");
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(CSEnum.COMMON_UI.G1_25, "g1_25_2_1_1_Grid", 0);
        }



    }

    //[ 길드 기능 - 길드 이름 변경 ]
    //------------------------------------------------------------------------------------------------
    public void OnReq_GuildRename(string name)
    {
        // Blocked here; OnRcv_GuildRename releases it for every flag value.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_1024];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        OB.WriteUnicodeString(name);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_RENAMEGUILD, OB.Length(), sendbuff);
    }

    public void OnRcv_GuildRename(long flag)
    {
        // Flag 0 reopens an active G4_1 on the MATERIAL window and deletes g1_38; flag 1 shows the
        // warning in g1_38 if registered; other flags only release input.
        if (flag == 0)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.COMMON_UI.G4_1))
            {
                CSG4_1 g4_1_uiManager = (CSG4_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMON_UI.G4_1);
                g4_1_uiManager.OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.MATERIAL, false);
            }

            TSingleton<UIPrefabManager>.Instance.UIDelete("g1_38");
        }
        else if (flag == 1)
        {
            if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_38"))
            {
                CSG1_38 uiManager = (CSG1_38)TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_38");
                uiManager.SetWarningLabel(flag);
            }
        }

        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }



    //[ 전투 ]
    //-----------------------------------------------------------------------------------------------------


    //PCCOMMAND_GC_PVE_BATTLE_RESULT = 28,			//"PVE 전투 결과 수신"
    public void OnRcv_PCCOMMAND_GC_PVE_BATTLE_RESULT(byte[] a_Buffer, int a_Length)
    {
        if (CSUtils.IsDebug())
            Debug.LogError("PVE 전투 종료");

        //튜토리얼 모드 예외
        if (!TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop())
        {
            // Outside the current tutorial troop, G6_1 is opened through UIValOpen with the TOWER
            // and BATTLE scene values and given the raw result buffer to parse; in the tutorial
            // nothing opens.
            UIManager2 result = (CSG6_1)TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMON_UI.G6_1, (int)eGameScene.TOWER, (int)eGameScene.BATTLE, false);

            if (result != null)
            {
                ((CSG6_1)result).OnOpenUI(a_Buffer, a_Length);
            }
        }
    }

    //PCCOMMAND_GC_CHAOS_BATTLE_RESULT_BIN_VAR6  = 551,		//혼란의 시대 전투 결과
    public void OnRcv_PCCOMMAND_GC_CHAOS_BATTLE_RESULT_BIN_VAR6(byte[] a_Buffer, int a_Length)
    {
        if (CSUtils.IsDebug())
            Debug.LogError("혼란의 시대 전투 종료");

        // Same open-and-forward as the PVE result, with no tutorial check.
        UIManager2 result = (CSG6_1)TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMON_UI.G6_1, (int)eGameScene.TOWER, (int)eGameScene.BATTLE, false);

        if (result != null)
        {
            ((CSG6_1)result).OnOpenUI(a_Buffer, a_Length);
        }
    }

    //PCCOMMAND_GC_FREEWAR_BATTLE_RESULT_BIN_VAR6  = 200,		//천하무투전 전투 결과
    public void OnRcv_PCCOMMAND_GC_FREEWAR_BATTLE_RESULT_BIN_VAR6(byte[] a_Buffer, int a_Length)
    {
        if (CSUtils.IsDebug())
            Debug.LogError("천하무투전 전투 종료");

        // Same open-and-forward of the raw buffer to G6_1, used for the freewar result.
        UIManager2 result = (CSG6_1)TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMON_UI.G6_1, (int)eGameScene.TOWER, (int)eGameScene.BATTLE, false);

        if (result != null)
        {
            ((CSG6_1)result).OnOpenUI(a_Buffer, a_Length);
        }
    }

    //PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2 = 176,		//	Variant	0	친선 대결 전투 결과의 만료 날짜
    public void OnRcv_PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2(byte[] a_Buffer, int a_Length)
    {
        if (CSUtils.IsDebug())
            Debug.LogError("친선 결투 전투 종료");

        // Same open-and-forward of the raw buffer to G6_1, used for the duel result.
        UIManager2 result = (CSG6_1)TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMON_UI.G6_1, (int)eGameScene.TOWER, (int)eGameScene.BATTLE, false);

        if (result != null)
        {
            ((CSG6_1)result).OnOpenUI(a_Buffer, a_Length);
        }
    }


    //PCCOMMAND_GC_COMPETE_BATTLE_RESULT_BIN_VAR5 = 498,		//비무 전투 결과의 만료 날짜 Time64
    public void OnRcv_PCCOMMAND_GC_COMPETE_BATTLE_RESULT_BIN_VAR5(byte[] a_Buffer, int a_Length)
    {
        if (CSUtils.IsDebug())
            Debug.LogError("비무 전투 종료");

        // Same open-and-forward of the raw buffer to G6_1, used for the compete result.
        UIManager2 result = (CSG6_1)TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMON_UI.G6_1, (int)eGameScene.TOWER, (int)eGameScene.BATTLE, false);

        if (result != null)
        {
            ((CSG6_1)result).OnOpenUI(a_Buffer, a_Length);
        }
    }


    //PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5 = 655,		//비무 전투 결과의 만료 날짜 Time64
    public void OnRcv_PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5(byte[] a_Buffer, int a_Length)
    {
        if (CSUtils.IsDebug())
            Debug.LogError("비무 전투 종료");

        // Same open-and-forward of the raw buffer to G6_1, used for the one-on-one result.
        UIManager2 result = (CSG6_1)TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMON_UI.G6_1, (int)eGameScene.TOWER, (int)eGameScene.BATTLE, false);

        if (result != null)
        {
            ((CSG6_1)result).OnOpenUI(a_Buffer, a_Length);
        }
    }

    //PCCOMMAND_GC_RAID_BATTLE_RESULT_BIN_VAR10 = 514,		//전투 결과의 만료 날짜 Time64
    //"레이드 결과 수신"
    public void OnRcv_PCCOMMAND_GC_RAID_BATTLE_RESULT_BIN_VAR10(byte[] a_Buffer, int a_Length)
    {
        if (CSUtils.IsDebug())
            Debug.LogError("레이드 전투 종료");

        // Same open-and-forward of the raw buffer to G6_1, used for the raid result.
        UIManager2 result = (CSG6_1)TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMON_UI.G6_1, (int)eGameScene.TOWER, (int)eGameScene.BATTLE, false);

        if (result != null)
        {
            ((CSG6_1)result).OnOpenUI(a_Buffer, a_Length);
        }
    }


    //PCCOMMAND_GC_BATTLE_END_VAR1 = 27,			//"배틀 종료"
    public void OnRcv_PCCOMMAND_GC_BATTLE_END_VAR1(long a_Winner)
    {
        // The chat UI is hidden first, even when no G6_1 window exists.
        CSChatManager.Instance.Set_Active_ChatUI(false);

        if (CSUtils.IsDebug())
        {
            UnityEngine.Debug.LogError("Packet : Battle End : PCCOMMAND_GC_BATTLE_END_VAR1");
        }

        // Only an existing G6_1 receives the winner; this handler does not open one.
        UIManager2 result = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMON_UI.G6_1);
        if ((result != null))
        {
            ((CSG6_1)result).OnUpdateUI(a_Winner);
        }
    }

    public void RequestEmotion(long emotionTID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Sends the emotion TID as the only varint, with a debug log after the send.
        OB.WriteVariant64(emotionTID);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_EMOTION_PAR1, OB.Length(), sendbuff);

        if (CSUtils.IsDebug())
            Debug.Log("PCCOMMAND_CG_REQ_EMOTION_PAR1 " + emotionTID);
    }

    public void OnReq_PCCOMMAND_CG_CASH_PURCHASE_START_REQ_BIN_VAR2(string a_ProductID)
    {
        // Input is blocked before the product ID check, and an empty ID sends nothing.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        if (!string.IsNullOrEmpty(a_ProductID))
        {
            byte[] sendbuff = new byte[VarParser.PACKETSIZE_256];

            COutputBuffer OB = new COutputBuffer(sendbuff);
            // The store type enum is cast to int and written as a 64-bit varint, followed by the
            // ASCII product ID.
            OB.WriteVariant64((int)GlobalConfig.Instance.StoreType);
            OB.WriteASCIIString(a_ProductID);

            CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_CASH_PURCHASE_START_REQ_BIN, OB.Length(), sendbuff);
        }
    }

    //PCCOMMAND_CG_REQUEST_BUY_ITEM_BIN_VAR1 = 435,		// Variant64		- Billing TID
    public void OnReq_PCCOMMAND_CG_REQUEST_BUY_ITEM_BIN_VAR1(string a_ProductID)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        if (!string.IsNullOrEmpty(a_ProductID))
        {
            // Sends only the ASCII product ID in a PACKETSIZE_128 buffer after blocking input.
            byte[] sendbuff = new byte[VarParser.PACKETSIZE_128];
            COutputBuffer OB = new COutputBuffer(sendbuff);
            OB.WriteASCIIString(a_ProductID);

            CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_BUY_ITEM_BIN, OB.Length(), sendbuff);
        }
    }

    public void OnRcv_PCCOMMAND_GC_CASH_RECHARGE_ACK_BIN_VAR3(string productId, string orderID, long flag)
    {
        // Releases input first, then refreshes the G28_1 grid when its manager exists.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        CSG28_1 result = (CSG28_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMON_UI.G28_1);
        if (result != null)
        {
            result.RefreshGrid();
        }

        // Analytics defaults: the product ID serves as identifier and name, price 0, quantity 1,
        // currency KR_KRW and category "cash".
        string currencyUnit = "cash";

        string actionCode = productId;
        // Purchase tracking runs only for a non-empty product ID with flag 1.
        if (!string.IsNullOrEmpty(actionCode) && flag == 1)
        {
            string productIdentifier = actionCode;
            string productName = actionCode;

            double productPrice = 0;
            int quantity = 1;

            string currency = IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW;
            string actionCategory = currencyUnit;

            // For StoreType.ONE_STORE the identifier and price come from the store item data for
            // this product ID.
            if (GlobalConfig.Instance.StoreType == StoreType.ONE_STORE)
            {
                SGOneStoreIapManager.OnestoreItemData data = TSingleton<SGOneStoreIapManager>.Instance.GetOnestoreItemData(actionCode);
                productIdentifier = data.onestoreID;
                productPrice = data.price;
                currency = IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW;
            }

            // A price still at or below 0 is looked up in BILLING: the first row whose PRODUCT_ID
            // equals the product ID gives PRICE. Example: two matching rows use the first; no
            // match leaves 0.
            if (productPrice <= 0)
            {
                List<long> tempList = CSVDataParser.Instance.GetColumnSameList(CS_TABLE.BILLING, CSVBilling.PRODUCT_ID, actionCode);
                if (tempList.Count > 0)
                {
                    long billTID = tempList[0];
                    productPrice = CSVDataParser.Instance.GetCSVIntData(CS_TABLE.BILLING, CSVBilling.PRICE, billTID);
                }
            }

            // orderID is passed through unchanged together with the resolved identifier and price.
            TSingleton<SGIgawManager>.Instance.purchase(orderID, productIdentifier, productName, productPrice, quantity, currency, actionCategory);

            // An active G40_1 updates its result UI after the purchase is recorded.
            if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.EVENT.G40_1))
            {
                UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.EVENT.G40_1);
                if (uiManager != null)
                {
                    ((CSG40_1)uiManager).OnUpdateResultUI();
                }
            }
        }
    }

    //PCCOMMAND_GC_ACK_BUYITEM_BIN_VAR2 = 150,			//	Variant64		- MissionActionID
    //												//	Variant64		- Success == 1
    public void OnRcv_PCCOMMAND_GC_ACK_BUYITEM_BIN_VAR2(long a_BillingTID, long a_Success)
    {
        // Releases input first, on every result value.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        if (CSUtils.IsDebug())
            Debug.Log("OnRcv_PCCOMMAND_GC_ACK_BUYITEM_BIN_VAR1 " + a_BillingTID);

        // The G28_1 refresh takes precedence; G40_1 is updated only when no G28_1 manager exists.
        CSG28_1 result = (CSG28_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMON_UI.G28_1);
        if (result != null)
        {
            result.RefreshGrid();
        }
        else if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.EVENT.G40_1))
        {
            UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.EVENT.G40_1);
            if (uiManager != null)
            {
                ((CSG40_1)uiManager).OnUpdateResultUI();
            }
        }

        // On success 1, the BILLING product ID of the TID is mapped through a fixed if-chain to a
        // CSConstrData key; an unmatched ID leaves the key empty.
        if (a_Success == 1)
        {
            string billingProductId = CSVDataParser.Instance.GetCSVData(CS_TABLE.BILLING, CSVBilling.PRODUCT_ID, a_BillingTID);

            string adbrixID = string.Empty;
            if(billingProductId == "shop_ap_1")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_ENERGY0;
            }
            else if (billingProductId == "shop_activepoint_100")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_ENERGY100;
            }
            else if (billingProductId == "shop_silver_5000k")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_SILVER500K;
            }
            else if (billingProductId == "shop_silver_120m")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_SILVER1200K;
            }
            else if (billingProductId == "shop_evo_1")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_MATERIAL_STR;
            }
            else if (billingProductId == "shop_evo_2")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_MATERIAL_DEX;
            }
            else if (billingProductId == "shop_evo_5")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_MATERIAL_WIZ;
            }
            else if (billingProductId == "shop_evo_3")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_MATERIAL_INT;
            }
            else if (billingProductId == "shop_evo_4")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_MATERIAL_DEF;
            }
            else if (billingProductId == "pvpshop_1")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_EQP_SEARCH1;
            }
            else if (billingProductId == "pvpshop_2")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_EQP_SEARCH11;
            }
            else if (billingProductId == "pvpshop_3")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_REINFORCE400;
            }
            else if (billingProductId == "pvpshop_4")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_CONVERT400;
            }
            else if (billingProductId == "pvpshop_5")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_PROMOTE200;
            }
            else if (billingProductId == "pvpshop_6")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_REMODEL200;
            }
            else if (billingProductId == "pvpshop_6")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_SMELT200;
            }
            else if (billingProductId == "event_shop_1")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_JADESHOP_SILVER;
            }
            else if (billingProductId == "event_shop_2")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_JADESHOP_DRUG;
            }
            else if (billingProductId == "event_shop_3")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_JADESHOP_SEOSI;
            }
            else if (billingProductId == "event_shop_4")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_JADESHOP_RECRUIT;
            }
            else if (billingProductId == "shop_pribuff_1")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_BUFF_EXP_5;
            }
            else if (billingProductId == "shop_pribuff_4")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_BUFF_EXP_15;
            }
            else if (billingProductId == "shop_pribuff_3")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_BUFF_SILVER_5;
            }
            else if (billingProductId == "shop_pribuff_6")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_BUFF_SILVER_15;
            }
            else if (billingProductId == "shop_pribuff_2")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_BUFF_CEXP_5;
            }
            else if (billingProductId == "shop_pribuff_5")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_BUY_BUFF_CEXP_15;
            }
            else if (billingProductId == "regionshop_1")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_ACT_CORPS_CHALL10BUY;
            }
            else if (billingProductId == "regionshop_2")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_ACT_CORPS_DRUG2;
            }
            else if (billingProductId == "regionshop_3")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_ACT_CORPS_DRUG3;
            }
            else if (billingProductId == "regionshop_4")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_ACT_CORPS_2STARBUY;
            }
            else if (billingProductId == "regionshop_5")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_ACT_CORPS_3STARBUY;
            }
            else if (billingProductId == "regionshop_6")
            {
                adbrixID = CSConstrData.DEF_ADBRIX_ACT_CORPS_COMPOSE100;
            }

            // A retention event is logged only when a key was found.
            if (string.IsNullOrEmpty(adbrixID) == false)
            {
                TSingleton<SGIgawManager>.Instance.Retention(adbrixID);
            }
        }
    }


    //PCCOMMAND_GC_ACK_ITEMSUMMON_BIN_VAR	= 117,			//	Variant		Count
    //												//	Variant	x 10		Drop Item TID...
    //상자 오픈의 배경 정보를 받는 건에 관한 태그
    // 가챠
    public void OnRcv_PCCOMMAND_GC_ACK_ITEMSUMMON_BIN_VAR(int a_Length, byte[] a_Buffer)
    {
        // Releases input before parsing.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);

        CInputBuffer InBuf = new CInputBuffer(a_Buffer, 0);

        // A count followed by that many TIDs; non-positive TIDs are read but skipped, so the list
        // passed to G28_2 may be shorter than the count.
        long a_ItemCount = InBuf.ReadVarint64();
        List<long> a_ItemTIDList = new List<long>();
        long tempTID = 0;

        for (int i = 0; i < a_ItemCount; i++)
        {
            tempTID = InBuf.ReadVarint64();
            if (tempTID > 0)
            {
                a_ItemTIDList.Add(tempTID);
            }
        }

        UIManager2 object2 = TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.SERIAL.G28_2, true);
        if (object2 != null)
        {
            ((CSG28_2)object2).OnOpenUI(a_ItemTIDList);
        }
    }

    //----------------------------------------------------------------------------------------------
    //[ 우편함 ]
    //----------------------------------------------------------------------------------------------
    //PCCOMMAND_CG_REQ_GETALLMAIL_COMPLETE_VAR0 = 551,
    public void OnReq_PCCOMMAND_CG_REQ_GETALLMAIL_COMPLETE_VAR0()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Empty payload under GETALLMAIL_COMPLETE.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_GETALLMAIL_COMPLETE, OB.Length(), sendbuff);
    }


    //PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0	= 552,		//	"

    public void OnRcv_PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0()
    {
        // Each attachment type triggers its own grid refresh; OnResetSaveMailElement runs last, so
        // both IsUpdateElement checks see the saved state before it is cleared.
        bool isCMD = CSMailManager.Instance.IsUpdateElement(AttatchedType.COMMANDER);
        if (isCMD)
        {
            TSingleton<CSUIManagerUtils>.Instance.OnUpdateGridCMD();
        }

        bool isItem = CSMailManager.Instance.IsUpdateElement(AttatchedType.ITEM);
        if (isItem)
        {
            TSingleton<CSUIManagerUtils>.Instance.OnUpdateGridItem();
        }

        CSMailManager.Instance.OnResetSaveMailElement();
    }

    //[ 길드 전 ]
    //---------------------------------------------------------------------------------------------
    //PCCOMMAND_CG_REQ_MYGUILD_SILVERLIST_VAR1		= 574,	//"길드 은 랭킹 요청"
    // 길드 은 랭킹 요청
    public void OnReq_PCCOMMAND_CG_REQ_MYGUILD_SILVERLIST_VAR1(long castleTID)
    {
        // Blocked here; released after the scene change in
        // OnRecv_PCCOMMAND_GC_SENDCOMPLETE_MYGUILD_SILVERLIST_VAR2.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        OB.WriteVariant64(castleTID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_MYGUILD_SILVERLIST, OB.Length(), sendbuff);
    }


    //PCCOMMAND_GC_SENDCOMPLETE_MYGUILD_SILVERLIST_VAR2 = 575,
    //"요청한 길드 은 랭킹 리스트 전송 완료"
    public void OnRecv_PCCOMMAND_GC_SENDCOMPLETE_MYGUILD_SILVERLIST_VAR2(long castleTID, long result)
    {
        // Switches to the GUILDSILVER scene for any result value; castleTID and result are not
        // read.
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDSILVER);
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    //PCCOMMAND_CG_REQ_DIG_CASTLESILVER_VAR2= 569,			//채굴 시작 요청
    // 채굴 시작 요청
    public void OnReq_PCCOMMAND_CG_REQ_DIG_CASTLESILVER_VAR2(long castleTID, long index)
    {
        // Blocks input, then sends castle TID and index.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        OB.WriteVariant64(castleTID);
        OB.WriteVariant64(index);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_DIG_CASTLESILVER, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_DIG_STARTED_VAR1	= 568,					//채굴이 시작되었다는 알림
    // 채굴이 시작되었다는 알림
    public void OnRecv_PCCOMMAND_GC_DIG_STARTED_VAR1(long index)
    {
        // An index of 0 or less skips the mine state and remaining time refresh, but input is
        // still released.
        if (index > 0)
        {
            CSG38_2 result2 = (CSG38_2)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.GBATTLECASTLE.G38_2);
            if (result2 != null)
            {
                result2.UpdateMineState();
            }

            CSG38_7 result3 = (CSG38_7)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.GBATTLECASTLE.G38_7);
            if (result3 != null)
            {
                result3.UpdateRemainTime();
            }
        }
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    //PCCOMMAND_CG_REQ_GIVEUP_DIG_CASTLESILVER_VAR2= 572,			//채굴 취소 요청
    // 채굴 취소 요청
    public void OnReq_PCCOMMAND_CG_REQ_GIVEUP_DIG_CASTLESILVER_VAR2(long castleTID, long index)
    {
        // Blocks input, then sends castle TID and index under GIVEUP_DIG_CASTLESILVER.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        OB.WriteVariant64(castleTID);
        OB.WriteVariant64(index);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_GIVEUP_DIG_CASTLESILVER, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_GIVEUPED_DIG_VAR1	= 573,				//채굴 중단 알림
    // 채굴 중단 알림
    public void OnRecv_PCCOMMAND_GC_GIVEUPED_DIG_VAR1(long index)
    {
        // Unlike the start reply there is no index check: mine state and remaining time refresh
        // for any index before input is released.
        CSG38_2 result2 = (CSG38_2)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.GBATTLECASTLE.G38_2);
        if (result2 != null)
        {
            result2.UpdateMineState();
        }

        CSG38_7 result3 = (CSG38_7)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.GBATTLECASTLE.G38_7);
        if (result3 != null)
        {
            result3.UpdateRemainTime();
        }
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }


    //[ 로그 ]
    public void OnRequest_Log(string data, long type)
    {
        byte[] sendbuff = new byte[VarParser.MAX_PACKETSIZE];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Type first, then the ASCII message, in a MAX_PACKETSIZE buffer.
        OB.WriteVariant64(type);
        OB.WriteASCIIString(data);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_LOGMESSAGE, OB.Length(), sendbuff);
    }
    //PCCOMMAND_GC_UPDATE_HUD_CASTLE_VAR0 = 324, //"성이 겁탈 당했다."
    public void OnRcv_PCCOMMAND_GC_UPDATE_HUD_CASTLE_VAR0()
    {
        //성 배치 설정 창 닫기
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.GBATTLECASTLE.G38_4))
        {
            // Each of the following refreshes runs only for a window IsUIManger reports, so
            // unregistered windows are skipped.
            TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.GBATTLECASTLE.G38_4);
        }

        //부대 배치 창 갱신
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.GBATTLECASTLE.G38_6))
        {
            // The castle TID for the G38_6 refresh comes from CSGuildBattleCastleManager's current
            // selection, because this packet carries no parameters.
            long selectCastleTID = TSingleton<CSGuildBattleCastleManager>.Instance.SelectCastleTID;
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.GBATTLECASTLE.G38_6, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, selectCastleTID, CSEnum.GBATTLECASTLE.G38_6);
        }

        //진영전 랭킹 정보 UI 갱신
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.GBATTLECASTLE.G38_1))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.GBATTLECASTLE.G38_1, UIMessage.UI_UPDATE, 0, 0, CSEnum.GBATTLECASTLE.G38_1);
            TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue(CSEnum.GBATTLECASTLE.G38_1, "g38_1_3_1_1_Grid", 0);
        }

        //성 인포매시션 갱신
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.GBATTLECASTLE.G38_3))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.GBATTLECASTLE.G38_3, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, CSEnum.GBATTLECASTLE.G38_3);
        }

        // 채굴 상태 갱신
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.GBATTLECASTLE.G38_2))
        {
            // The G38_7 remaining time refresh is nested inside the G38_2 check, so it is skipped
            // when G38_2 is absent.
            CSG38_2 result2 = (CSG38_2)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.GBATTLECASTLE.G38_2);
            if (result2 != null)
            {
                result2.UpdateMineState();
            }

            CSG38_7 result3 = (CSG38_7)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.GBATTLECASTLE.G38_7);
            if (result3 != null)
            {
                result3.UpdateRemainTime();
            }
        }

        //미니맵 방어성 상태  갱신
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.COMMON_UI.G2_3))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.COMMON_UI.G2_3, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_3_3_11_WorldBtn");
        }

    }


    //PCCOMMAND_GC_DELETE_CASTLESWAR_TEMPINFO_VAR0 = 326, //"오픈 정보 창을 종료해라"
    public void OnRcv_PCCOMMAND_GC_DELETE_CASTLESWAR_TEMPINFO_VAR0()
    {
        //성 배치 CMD 창  갱신
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.GBATTLECASTLE.G38_6))
        {
            // The G38_6 window is deleted only when registered.
            TSingleton<UIPrefabManager>.Instance.UIDelete(CSEnum.GBATTLECASTLE.G38_6);
        }

        // Stamp, member and guild data are reset in that order, after the window is closed.
        TSingleton<CSGuildBattleCastleManager>.Instance.OnResetStamp();
        TSingleton<CSGuildBattleCastleManager>.Instance.OnResetMember();
        TSingleton<CSGuildBattleCastleManager>.Instance.OnResetGuild();
    }

    //PCCOMMAND_GC_CASTLESWAR_OBJECTENTERED_VAR1 = 329, //"진입 진 정보"
    public void OnRcv_PCCOMMAND_GC_CASTLESWAR_OBJECTENTERED_VAR1(int a_Length, byte[] a_Buffer)
    {
        // Reads only the troop ID from the start of the buffer.
        CInputBuffer InBuf = new CInputBuffer(a_Buffer, 0);

        long troopTOID = InBuf.ReadVarint64();
        // Packets for the player's own troop are ignored.
        if (troopTOID != LanvoTra.PlayerData.DungeonManager.Instance.PlayerTOID)
        {
            //출진 이펙트 출력
            DunTroopsObject dunObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(troopTOID);
            if (dunObject != null)
            {
                // With a sprite key the effect plays at once; without one, the same lookup is
                // retried after one second through LeanTween.delayedCall, reading SpriteKeyName
                // again inside the callback.
                if (!string.IsNullOrEmpty(dunObject.SpriteKeyName))
                {
                    CSCharacterObjectInfo tempObject = CSCharacterObjectInfoManager.Instance.FindObjectInfo(dunObject.SpriteKeyName);
                    if (tempObject != null)
                    {
                        // The effect is parented to the character object's transform at
                        // Vector3.zero and then repositioned below.
                        GameObject effectGO = TSingleton<CSEffectManager>.Instance.OnPlay(CSEnum.BATTLE.EFFECT_BUILDING_MOVE, Vector3.zero, tempObject.gameObject.transform);
                        if (effectGO != null)
                        {
                            //pos 재할당
                            long inner_Squadsize;
                            dunObject.GetData(16307, out inner_Squadsize);
                            // When the value read under key 16307 is 0 or 1 the effect is raised
                            // by half the sprite height, otherwise it sits at the origin; both use
                            // z -10. Example: sprite height 64 places it at (0, 32, -10).
                            if (inner_Squadsize == 0 || inner_Squadsize == 1)
                            {
                                //Object Rendering
                                CSObjectSprite csObjectSprite = (CSObjectSprite)tempObject.gameObject.GetComponent(typeof(CSObjectSprite));
                                if (csObjectSprite != null)
                                {
                                    PackedSprite currPackedSprite = csObjectSprite.Sprite;
                                    if (currPackedSprite != null)
                                    {
                                        effectGO.transform.localPosition = new Vector3(0f, currPackedSprite.height / 2f, -10);
                                    }
                                }
                            }
                            else
                            {
                                effectGO.transform.localPosition = new Vector3(0f, 0, -10);
                            }

                            // The effect object is destroyed three seconds after it is placed.
                            LeanTween.delayedCall(3.0f, () =>
                            {
                                Destroy(effectGO);
                            });
                        }
                    }
                }
                else
                {
                    // The delayed callback captures dunObject, so it uses that object's
                    // SpriteKeyName as it stands one second later; if no object info matches,
                    // nothing plays.
                    LeanTween.delayedCall(1.0f, () =>
                    {
                        CSCharacterObjectInfo tempObject = CSCharacterObjectInfoManager.Instance.FindObjectInfo(dunObject.SpriteKeyName);
                        if (tempObject != null)
                        {
                            GameObject effectGO = TSingleton<CSEffectManager>.Instance.OnPlay(CSEnum.BATTLE.EFFECT_BUILDING_MOVE, Vector3.zero, tempObject.gameObject.transform);
                            if (effectGO != null)
                            {
                                //pos 재할당
                                long inner_Squadsize;
                                dunObject.GetData(16307, out inner_Squadsize);
                                if (inner_Squadsize == 0 || inner_Squadsize == 1)
                                {
                                    //Object Rendering
                                    CSObjectSprite csObjectSprite = (CSObjectSprite)tempObject.gameObject.GetComponent(typeof(CSObjectSprite));
                                    if (csObjectSprite != null)
                                    {
                                        PackedSprite currPackedSprite = csObjectSprite.Sprite;
                                        if (currPackedSprite != null)
                                        {
                                            effectGO.transform.localPosition = new Vector3(0f, currPackedSprite.height / 2f, -10);
                                        }
                                    }
                                }
                                else
                                {
                                    effectGO.transform.localPosition = new Vector3(0f, 0, -10);
                                }

                                LeanTween.delayedCall(3.0f, () =>
                                {
                                    Destroy(effectGO);
                                });
                            }
                        }
                    });
                }
            }
        }
    }

    //[ 가방 재료 강화 ]
    //-------------------------------------------------------
    //PCCOMMAND_CG_REQ_MNF_ITEM_BIN_3 = 233,
    public void OnReq_PCCOMMAND_CG_REQ_MNF_ITEM_BIN_3(long a_TargetTID, long a_MaterialUID, long a_Option = 0)
    {
        // Blocks input, then sends target TID, material UID and option.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        OB.WriteVariant64(a_TargetTID);
        OB.WriteVariant64(a_MaterialUID);
        // a_Option defaults to 0 and is always written as the third varint.
        OB.WriteVariant64(a_Option);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_MNF_ITEM, OB.Length(), sendbuff);
    }
    //PCCOMMAND_CG_REQ_MNF_ITEMINCMD_BIN_4 = 234,
    public void OnReq_PCCOMMAND_CG_REQ_MNF_ITEMINCMD_BIN_4(long a_CMDUID, long a_TargetTID, long a_MaterialUID, long a_Option = 0)
    {
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // The equipped variant puts the commander UID first, sending four varints under
        // MNF_ITEMINCMD.
        OB.WriteVariant64(a_CMDUID);
        OB.WriteVariant64(a_TargetTID);
        OB.WriteVariant64(a_MaterialUID);
        OB.WriteVariant64(a_Option);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_MNF_ITEMINCMD_BIN, OB.Length(), sendbuff);
    }
    /// <summary>
    /// Shows the fabrication result for the made item and then computes a key for unique gear.
    /// </summary>
    public void OnRcv_PCCOMMAND_GC_RES_MNF_ITEM_BIN_1(int a_Length, byte[] a_Buffer)
    {
        CInputBuffer InBuf = new CInputBuffer(a_Buffer, 0);

        long a_ItemTID = InBuf.ReadVarint64();

        // A TID of 0 or less opens nothing.
        if (a_ItemTID > 0)
        {
            UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.ACT.G7_4, 0, a_ItemTID, false);
            if (result != null)
            {
                ((CSG7_4)result).OnOpen(CSEnum.ACT.RESULT_TYPE.ITEM_FABRICATION);
            }

            //아이템 만들기에서 한 추가 패킷...
            UIManager2 result2 = TSingleton<UIPrefabManager>.Instance.UIValOpen(CSEnum.COMMON_UI.G39_3, 0, a_ItemTID, false);
            // The G39_3 window is given the TID with a fixed count of 1.
            if (result2 != null)
            {
                ((CSG39_3)result2).OnSelectUI(a_ItemTID, 1);
            }


            // For UNIQUE rarity only, the detail type picks one of four CSConstrData keys into
            // achievementID; other detail types leave it empty.
            long rarity = CSItemBasicInfo.Instance.GetItemRarity(a_ItemTID);

            if (rarity == CSVDefine.EQUIP_RARITY.UNIQUE)
            {
                long itemDetailType = CSItemBasicInfo.Instance.GetItemDetailType(a_ItemTID);
                string achievementID = string.Empty;

                // 고유 공격외장구라면
                if (itemDetailType == CSVDefine.EQUIP_TYPE.UNIQUE_ATTACK)
                {
                    achievementID = CSConstrData.DEF_ADBRIX_ACT_BLACKSMITH_STR;
                }
                // 고유 마법외장구라면
                else if (itemDetailType == CSVDefine.EQUIP_TYPE.UNIQUE_MAGIC)
                {
                    achievementID = CSConstrData.DEF_ADBRIX_ACT_BLACKSMITH_INT;
                }
                // 고유 공격방어장구라면
                else if (itemDetailType == CSVDefine.EQUIP_TYPE.UNIQUE_ATTACK_DEFENCE)
                {
                    achievementID = CSConstrData.DEF_ADBRIX_ACT_BLACKSMITH_STRDEF;
                }
                // 고유 마법방어장구라면
                else if (itemDetailType == CSVDefine.EQUIP_TYPE.UNIQUE_MAGIC_DEFENCE)
                {
                    achievementID = CSConstrData.DEF_ADBRIX_ACT_BLACKSMITH_INTDEF;
                }
            }
        }
    }

    public void RequestGainQuest(long a_missionTID, long a_gainNoticeOption)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(a_missionTID);
        OB.WriteVariant64(a_gainNoticeOption);

        // Sends mission TID and notice option with the literal command 320 cast to
        // PacketCommandID.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)320, OB.Length(), sendbuff);
    }

    //길드전 - 서방 보상 요청
    //PCCOMMAND_CG_REQ_GETGWARNATIONSTEPREWARD_VAR1 = 596,
    public void RequestGainStarReward(long nationTID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the nation TID as the only varint.
        OB.WriteVariant64(nationTID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_GETGWARNATIONSTEPREWARD, OB.Length(), sendbuff);
    }


    //길드전 - 서방 보상 요청 결과
    //pccommand_gc_getgwarnationstepreward_bin_var1= 597,
    public void ReceiveGainStarReward(long nationTID, long step)
    {
        // An active G10_1 updates its star reward UI; the nation TID and step are not read.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.SERIAL.G10_1))
        {
            CSG10_1 g10_1_UIManager = (CSG10_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.SERIAL.G10_1);
            if (g10_1_UIManager != null)
            {
                g10_1_UIManager.UpdateStarRewardUI();
            }
        }
    }

    //PCCOMMAND_CG_REQ_CHANGE_SUPPORTOR_VAR1 = 598
    public void RequestChangeSupportor(long supportPos)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Sends the support position as the only varint.
        OB.WriteVariant64(supportPos);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_CHANGE_SUPPORTOR, OB.Length(), sendbuff);
    }

    /// <summary>
    /// Only logs the position in debug mode.
    /// </summary>
    public void ReceiveChangeSupportor(long position)
    {
        if (CSUtils.IsDebug())
            Debug.Log("Change Support Pos " + position);
    }

    //PCCOMMAND_CG_REQUEST_BILLING_LIST_0= 608
    public void RequestChanceList()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Empty payload; the reply is handled by ReceiveOpenChanceUI.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_LIST_0, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQUEST_BILLING_ACCEPT_PAR2 = 601
    public void RequestAcceptChance(long chanceUID, long delete = 1)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        OB.WriteVariant64(chanceUID);
        // delete defaults to 1 and is always sent after the chance UID.
        OB.WriteVariant64(delete);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_ACCEPT, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQUEST_BILLING_GETREWARD_PAR1 = 602
    public void RequestGainReward(long chanceUID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Sends the chance UID as the only varint.
        OB.WriteVariant64(chanceUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_GETREWARD, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQUEST_BILLING_EXTEND_SLOT_VAR0 = 604
    public void RequestExtendSlot()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Empty payload under BILLING_EXTEND_SLOT.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_EXTEND_SLOT, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQUEST_BILLING_CONSOLATION_VAR0 = 607
    public void RequestGainConReward()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Empty payload under BILLING_CONSOLATION.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_CONSOLATION, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQUEST_BILLING_REFRESH_VAR1 = 603
    public void RequestRefreshChance(long type = 1)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // type defaults to 1 and is sent as the only varint.
        OB.WriteVariant64(type);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_BILLING_REFRESH, OB.Length(), sendbuff);
    }


    //pccommand_gc_ack_requestbillinglist_var0= 609
    public void ReceiveOpenChanceUI()
    {
        // Opens g43_1 by its string key, casts the result to CSG43_1 and initialises it with 0.
        UIManager2 result = TSingleton<UIPrefabManager>.Instance.UIOpen("g43_1", true);
        ((CSG43_1)result).InitUI(0);
    }

    //pccommand_gc_updatebillinglist_var0= 600
    public void ReceiveUpdateChanceUI()
    {
        // The update reaches g43_1 only while it is active.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g43_1"))
        {
            CSG43_1 uiManager = (CSG43_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g43_1");
            uiManager.OnUpdateUI();
        }
    }

    public void ReceiveDeleteChance(long chanceUID)
    {
        // Removes the chance from the player's nation; no window is refreshed here.
        CSPlayer.Instance.GetPlayerNation().DeleteChance(chanceUID);
    }

    //activity rank
    //PCCOMMAND_CG_REQUEST_GENERALRANKING
    public void RequestActivityRank()
    {
        if (CSUtils.IsDebug())
            Debug.Log("RequestActivityRank");

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Empty payload; the rank data comes back through the init, data and completion handlers
        // below.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQUEST_GENERALRANKING, OB.Length(), sendbuff);
    }

    //pccommand_gc_ack_startshareranking_var0
    public void ReceiveInitActivityRank()
    {
        if (CSUtils.IsDebug())
            Debug.Log("ReceiveInitActivityRank");

        // First of the activity-rank sequence: reset, then adventure, PK and growth data, then
        // ReceiveCompleteActivityRankData opens G44_1.
        CSRankManager.Instance.ResetActivityRank();

    }

    //pccommand_gc_sendgeneralranking_adv_bin_var11
    public void ReceiveAdvRankData(int length, byte[] buffer)
    {
        if (CSUtils.IsDebug())
            Debug.Log("ReceiveAdvRankData");

        // All three data handlers share OnArrivedActivityRankInfo and differ only in the
        // ActionPointType tag passed with the raw buffer.
        CSRankManager.Instance.OnArrivedActivityRankInfo(length, buffer, ActionPointType.ADVENTURE);
    }

    //pccommand_gc_sendgeneralranking_cbat_bin_var11 = 611,
    public void ReceivePKRankData(int length, byte[] buffer)
    {
        if (CSUtils.IsDebug())
            Debug.Log("ReceivePKRankData");

        CSRankManager.Instance.OnArrivedActivityRankInfo(length, buffer, ActionPointType.PK);
    }

    //pccommand_gc_sendgeneralranking_grow_bin_var11 = 613,
    public void ReceiveGrowthRankData(int length, byte[] buffer)
    {
        if (CSUtils.IsDebug())
            Debug.Log("ReceiveGrowthRankData");

        CSRankManager.Instance.OnArrivedActivityRankInfo(length, buffer, ActionPointType.GROWTH);
    }

    //pccommand_gc_ack_endgeneralranking_var0 = 614,
    public void ReceiveCompleteActivityRankData()
    {
        if (CSUtils.IsDebug())
            Debug.Log("ReceiveCompleteActivityRankData");

        // Opens G44_1 with true once all rank data has arrived.
        TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.INDUN.G44_1, true);
    }

    //[ 전투 서포트 ]
    //--------------------------------------------------------
    
    //PCCOMMAND_CG_REQ_BATTLE_USING_ITEM_VAR1 = 620
    public void RequestUseTacticsBag(long index)
    {
        if (CSUtils.IsDebug())
            Debug.Log("RequestUseTacticsBag");

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];

        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends only the bag index; no input block is set.
        OB.WriteVariant64(index);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_BATTLE_USING_ITEM, OB.Length(), sendbuff);
    }


    //PCCOMMAND_CG_REQ_BATTLE_USING_ITEMSHOP_PAR3 = 617
    public void RequestBuyTacticsItem(long itemTID, long amount, long type)
    {
        if (CSUtils.IsDebug())
            Debug.Log("RequestBuyTacticsItem");

        // Blocked here; the chain ReceiveBuyTacticsItemResult, then RequestUpdateTacticsUI, then
        // ReceiveUpdateTacticsUI releases it.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];

        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(itemTID);
        OB.WriteVariant64(amount);
        OB.WriteVariant64(type);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_BATTLE_USING_ITEMSHOP, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_CARRYON_BATTLE_USING_ITEM_VAR2 = 621
    public void RequestExtractTacticsOnSlot(long bagIndex, long slotIndex, long ItemUID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("RequestExtractTacticsOnSlot");

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];

        COutputBuffer OB = new COutputBuffer(sendbuff);
        // bagIndex, slotIndex and ItemUID in that order; RequestPositionTacticsOnSlot uses the
        // same layout under another command.
        OB.WriteVariant64(bagIndex);
        OB.WriteVariant64(slotIndex);
        OB.WriteVariant64(ItemUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_CARRYON_BATTLE_USING_ITEM, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_EQUIP_BATTLE_USING_ITEM_VAR3 = 622
    public void RequestPositionTacticsOnSlot(long bagIndex, long slotIndex, long ItemUID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("RequestPositionTacticsOnSlot");

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];

        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Same three-varint layout as RequestExtractTacticsOnSlot, under EQUIP_BATTLE_USING_ITEM.
        OB.WriteVariant64(bagIndex);
        OB.WriteVariant64(slotIndex);
        OB.WriteVariant64(ItemUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_EQUIP_BATTLE_USING_ITEM, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_REFRESH_BATTLE_USING_ITEM_VAR0 = 623
    public void RequestUpdateTacticsUI()
    {
        if (CSUtils.IsDebug())
            Debug.Log("RequestUseTacticsBag");

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];

        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Empty payload; the reply is handled by ReceiveUpdateTacticsUI.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_REFRESH_BATTLE_USING_ITEM, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ACK_BATTLE_USING_ITEMSHOP_VAR1 = 618
    public void ReceiveBuyTacticsItemResult(long result)
    {
        if (CSUtils.IsDebug())
            Debug.Log("ReceiveBuyTacticsItemResult " + result);

        // Any result value triggers a refresh request, so the block from RequestBuyTacticsItem is
        // released in ReceiveUpdateTacticsUI once that refresh reply arrives.
        RequestUpdateTacticsUI();
    }

    //PCCOMMAND_GC_SENDED_REFRESH_BATTLE_USING_ITEM_VAR0 = 625
    public void ReceiveUpdateTacticsUI()
    {
        if (CSUtils.IsDebug())
            Debug.Log("ReceiveUpdateTacticsUI");

        // G45_1 updates when its manager exists; input is released either way.
        CSG45_1 uiManager = (CSG45_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.INDUN.G45_1);

        if (uiManager != null)
        {
            uiManager.UpdateUI();
        }

        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    //PCCOMMAND_CG_REQ_USE_BATTLE_USING_ITEM_VAR3 = 624
    public void RequestUseTactics(long slotIndex, long itemTID, long targetCMDUID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("RequestUseTactics");

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];

        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Slot index, item TID and target commander UID in that order.
        OB.WriteVariant64(slotIndex);
        OB.WriteVariant64(itemTID);
        OB.WriteVariant64(targetCMDUID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_USE_BATTLE_USING_ITEM, OB.Length(), sendbuff);
    }


    /// <summary>
    /// Clears battle icon effects and, when this commander's tactic is found, opens one G5_12 clone
    /// for the result.
    /// </summary>
    public void ReceiveUseTacticsResult(long result, long itemTID, long cmdUID, long index)
    {
        if (CSUtils.IsDebug())
            Debug.Log("ReceiveUseTacticsResult " + result);

        // Clears every battle icon effect on G5_1 except the turn effect.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(CSEnum.BATTLE.G5_1))
        {
            UIManager2 result2 = TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.BATTLE.G5_1);
            if (result2 != null)
            {
                ((CSBattle_UIManager)result2).DeleteEffectOfAllBattleIconExceptType(CSBattleObjectMgr.BattleIconEffectType.BattleIEffectType_Turn);
            }
        }

        string localizingKey = string.Empty;
        long cmdActorID = 0;
        long actorID = 0;
        long guype = 0;

        // The actor ID comes from whichever side of the battle the commander is on.
        if (CSBattleObjectMgr.Instance.IsLeftCommander(cmdUID))
        {
            actorID = CSBattleObjectMgr.Instance.GetLeftAID();
        }
        else
        {
            actorID = CSBattleObjectMgr.Instance.GetRightAID();
        }

        // With a tactic at that index its support type and champion UID are read, and the clone
        // key joins CSEnum.BATTLE.G5_12, the type and cmdUID with underscores. Example: type 2 and
        // cmdUID 77 give G5_12 followed by "_2_77".
        CSTactObject currTacticsInfo = CSBattleObjectMgr.Instance.GetTactObject(actorID, index);
        if (currTacticsInfo != null)
        {
            //support item static type
            guype = currTacticsInfo.GetVarValue(CSVDefine.BATTLESUPPORT.SUPPORTTYPE);
 
            localizingKey = string.Format("{0}_{1}_{2}", CSEnum.BATTLE.G5_12, guype, cmdUID);

            cmdActorID = currTacticsInfo.GetVarValue(CSVDefine.BATTLESUPPORT.CHAMPIONUID);
        }

        // The G5_12 clone opens only when the tactic belongs to this commander and no clone with
        // that key exists; with no tactic found, cmdActorID stays 0 and nothing opens.
        if (cmdActorID > 0 && cmdActorID == cmdUID && !TSingleton<CS2DAssetManager>.Instance.IsClone(CSEnum.BATTLE.G5_12, localizingKey))
        {
            GameObject clone = TSingleton<CS2DAssetManager>.Instance.OpenClone(CSEnum.BATTLE.G5_12);
            if (clone != null)
            {
                CSG5_12 SE = clone.GetComponent<CSG5_12>();
                if (SE != null)
                {
                    SE.InitData(itemTID, index, cmdUID, result);
                }                
            }
        }
    }

    /// <summary>
    /// Hands the effect list and commander UID to CSTacticsManager.ActResultEffect.
    /// </summary>
    public void ReceiveExecutedTactics(List<long> aeList, long cmdUID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("ReceiveExecutedTactics Count : " + aeList.Count);

        TSingleton<CSTacticsManager>.Instance.ActResultEffect(aeList, cmdUID);
    }

    //[ 직위의 두루마리 ]
    //-------------------------------------------------------------------------------------
    //PCCOMMAND_CG_REQ_ENTER_JEWELDUN_VAR2 = 632
    public void RequestEnterJewelDungeon(long nationTID, long par2 = 0)
    {
        if (CSUtils.IsDebug())
            Debug.Log("PCCOMMAND_CG_REQ_ENTER_JEWELDUN_VAR2 nationTID" + nationTID);

        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        OB.WriteVariant64(nationTID);
        // par2 defaults to 0 and is always sent after the nation TID.
        OB.WriteVariant64(par2);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_ENTER_JEWELDUN, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_LEAVE_JEWELDUN_VAR1 = 633
    public void RequestLeaveJewelDungeon(long type)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the type as the only varint.
        OB.WriteVariant64(type);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_LEAVE_JEWELDUN, OB.Length(), sendbuff);
    }
    //PCCOMMAND_CG_REQ_GETMAXSILVER_JEWELDUN_VAR1 = 635,
    public void RequestRefillSoldier(long silver)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Sends the silver amount as the only varint.
        OB.WriteVariant64(silver);
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_GETMAXSILVER_JEWELDUN, OB.Length(), sendbuff);
    }

    //PCCOMMAND_GC_ENTER_JEWELDUN_VAR1 = 636
    public void ReceiveEnterJewelDungeon(long nationTID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("PCOMMANDID_GC_ENTER_JEWELDUN_VAR1 nationTID" + nationTID);

        // The nation TID is stored on DungeonManager before the scene changes to JEWELDUNGEON.
        LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID = nationTID;
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.JEWELDUNGEON);
    }

    //PCCOMMAND_GC_LEAVE_JEWELDUN_VAR1 = 637,
    public void ReceiveLeaveJewelDungeon(long nationTID)
    {
        // Leaving does the same as entering: stores the TID and changes to the JEWELDUNGEON scene.
        LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID = nationTID;
        TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.JEWELDUNGEON);
    }

    //PCCOMMAND_GC_GETMAXSILVER_JEWELDUN_VAR2
    public void ReceiveResultRefillSoldier(long silver, long soldier)
    {
        // G46_4 and G46_1 money lists refresh independently when active; silver and soldier are
        // not read.
        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.INDUN.G46_4))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.INDUN.G46_4, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g46_4_0_0_MoneyList");
        }

        if (TSingleton<UIPrefabManager>.Instance.IsUIActivate(CSEnum.INDUN.G46_1))
        {
            TSingleton<UIPrefabManager>.Instance.SendMsg(CSEnum.COMMON_UI.UIMAINROOT, CSEnum.INDUN.G46_1, UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g46_1_1_0_MoneyList");
        }
    }

    //PCCOMMAND_CG_REQ_SUMMON_RAID_VAR2 = 453
    public void RequestSummonRaid(long nationGID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Sends the nation value as the only varint.
        OB.WriteVariant64(nationGID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_SUMMON_RAID, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_REFRESH_RAID_VAR1 = 509
    public void RequestRaidInfo(long nationGID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Same single-varint layout as the summon request, under REFRESH_RAID.
        OB.WriteVariant64(nationGID);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_REFRESH_RAID, OB.Length(), sendbuff);
    }

    //사망 시 부활 요청 패킷
    public void RequestRevive()
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Empty payload with the literal command 638 cast to PacketCommandID.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)638, OB.Length(), sendbuff);
    }

    //PCCOMMAND_CG_REQ_UPGRADE_STIPENDSKILLAMT_VAR2 = 255
    //무혼 수당 강화 스킬을 다른 걸로 바꾼다.
    public void Request_Upgrade_StipendSkill(long a_CurrTID, long a_NextTID)
    {
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);
        // Both TIDs are cast to int for 32-bit varints, keeping only the low 32 bits of each long.
        OB.WriteVariant32((int)a_CurrTID);      // - 현재 업그레이드중인 스킬 TID (없으면 0이겠죠?)
        OB.WriteVariant32((int)a_NextTID);      // - 강화 스킬의 다음 TID
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_UPGRADE_STIPENDSKILLAMT, OB.Length(), sendbuff);
    }

    // 길드전 Apply //old
    public void RequestGWarApply(long Command, long MemberAID, long Role)
    {
        // Blocked here; ReceiveGWarApply releases it.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

        //Role 은 RG_NONE,	//"없음"
        //       RG_DEPUTY",	//"부길드장
        //        RG_ATTACK",	//"공격대원
        //        RG_DEFENSE",	//"수비대원
        //        RG_COMMANDER", //"공격대장
        //         RG_STAMP",	//"인장 관리관
        //        RG_CHIEF"	//"총괄대장

        //Command 은 GWC_CHANGED_ROLE = 1,	//"직위 변경",
        //        GWC_SET_CHIEF",	//"총괄대장 지정",
        //        GWC_SET_DEPUTY",	//"부길드장 지정",
        //        GWC_DEL_DEPUTY",	//"부길드장 해제",
        //        GWC_AUTH_STAMP",	//"인장권한 양도",
        //        GWC_CLEAR_MEMBER_ATTACK",//"공격대원 일괄해제",
        //        GCW_CLEAR_MEMBER_DEFENSE",//"수비대원 일괄해제",
        //        GWC_APPOINT_ATTACKTEAM",	//"길드원 공격대 등록",
        //        GWC_APPOINT_DEFENSETEAM",	//"길드원 수비대 등록",
        //        GWC_APPROVE_ATTACKTEAM",	//"길드원 공격대 합류 허가",
        //        GWC_APPROVE_DEFENSETEAM",	//"길드원 수비대 합류 허가",
        //        GWC_DENY_ATTACKTEAM",	//"길드원 공격대 등록 거부",
        //        GWC_DENY_DEFENSETEAM",	//"길드원 수비대 등록 거부",
        //        GWC_APPLY_ATTACKTEAM",	//"길드원 공격대 합류 신청",
        //        GWC_APPLY_DEFENSETEAM",	//"길드원 수비대 합류 신청",
        //        GWC_CANCEL_ATTACKTEAM",	//"길드원 공격대 등록 취소",
        //        GWC_CANCEL_DEFENSETEAM",	//"길드원 수비대 등록 취소",
        //        GWC_LEAVE_ATTACKTEAM",	//"길드원 공격대 합류 취소",
        //        GWC_LEAVE_DEFENSETEAM",	//"길드원 수비대 합류 취소",
        //        GWC_DENY_JOIN_ATTACKTEAM",	//"길드원 공격대 합류 거부",
        //        GWC_DENY_JOIN_DEFENSETEAM",	//"길드원 수비대 합류 거부",


        //PCCOMMAND_CG_REQ_GWARAPPLY_VAR3 = 644
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Command, member AID and role in that order.
        OB.WriteVariant64(Command);
        OB.WriteVariant64(MemberAID);
        OB.WriteVariant64(Role);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_GWARAPPLY, OB.Length(), sendbuff);
    }

    /// <summary>
    /// Sends a role change only when it would change something.
    /// </summary>
    public void RequestChangedRole(long MemberAID, long Role)
    {
        // Looks up the member's guild and record; nothing is sent, and input is not blocked,
        // unless the member exists and the role differs. Example: a current role equal to Role
        // sends nothing.
        long GuildID = CSPlayer.Instance.Get_GuildID(MemberAID);
        GuildMember guildMember = GuildManager.Instance.Find_GuildMember(GuildID, MemberAID);
        if (guildMember != null)
        {
            long currentRole = (long)guildMember.GetGuildMemberRole();
            if (currentRole != Role)
            {
                TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);

                // The command is fixed to GWC_CHANGED_ROLE, and the wire layout matches
                // RequestGWarApply.
                long command = (long)LanvoTra.GWAR_APPLY_COMMAND.GWC_CHANGED_ROLE;

                //PCCOMMAND_CG_REQ_GWARAPPLY_VAR3 = 644

                byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
                COutputBuffer OB = new COutputBuffer(sendbuff);

                OB.WriteVariant64(command);
                OB.WriteVariant64(MemberAID);
                OB.WriteVariant64(Role);

                CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_GWARAPPLY, OB.Length(), sendbuff);
            }
        }
    }

    public void ReceiveGWarApply(long Command, long Result)
    {
        // USE_NONE selects a switch on the command, any other value a switch on the result code;
        // neither switch changes any state.
        if (Result == (long)LanvoTra.GWAR_APPLY_COMMAND.USE_NONE)
        {
            switch ((LanvoTra.GWAR_APPLY_COMMAND)Command)
            {
                case LanvoTra.GWAR_APPLY_COMMAND.GWC_CHANGED_ROLE:break;
                    
                case LanvoTra.GWAR_APPLY_COMMAND.GWC_SET_CHIEF:break;

                case LanvoTra.GWAR_APPLY_COMMAND.GWC_SET_DEPUTY:break;

                case LanvoTra.GWAR_APPLY_COMMAND.GWC_DEL_DEPUTY:break;

                case LanvoTra.GWAR_APPLY_COMMAND.GWC_AUTH_STAMP:break;
               
                default: break;
            }
        }
        else
        {
            switch ((LanvoTra.GWAR_COMMAND_RESULT)Result)
            {
                case LanvoTra.GWAR_COMMAND_RESULT.GWR_SUCCESS:break;    

                case LanvoTra.GWAR_COMMAND_RESULT.GWR_FAILED:break;    
                
                case LanvoTra.GWAR_COMMAND_RESULT.GWR_INVALID_COMMAND:break;    
                
                case LanvoTra.GWAR_COMMAND_RESULT.GWR_IS_LIMITED:break;
                
                case LanvoTra.GWAR_COMMAND_RESULT.GWR_IS_INVALID:break;    
                
                case LanvoTra.GWAR_COMMAND_RESULT.GWR_CHECK_NO_PERMISSION:break;    
                
                default:break;
            }
        }

        // For GM accounts the result code's enum name is queued as on-screen text and played.
        if (CSPlayer.Instance.IsGM())
        {
            TSingleton<CSTextQueue>.Instance.AddQueue(((LanvoTra.GWAR_COMMAND_RESULT)Result).ToString(), Vector3.zero, Color.white, 4.0f, 0, 170, 24);
            TSingleton<CSTextQueue>.Instance.PlayQueue();
        }

        // G48_1 updates its tab when its manager exists.
        CSG48_1 result = (CSG48_1)TSingleton<UIPrefabManager>.Instance.GetUIManager(CSEnum.COMMON_UI.G48_1);
        if (result != null)
        {
            result.UpdateTab();
        }

        // Releases the block from RequestGWarApply or RequestChangedRole on every reply.
        TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
    }

    public void RequestGWarReconnect(long reconnect)
    {
        //PCCOMMAND_CG_REQ_GWARRECONNECT_VAR1 = 647,		/I64 : 0:취소, 1: 요청
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Sends the reconnect value as the only varint.
        OB.WriteVariant64(reconnect);

        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_GWARRECONNECT, OB.Length(), sendbuff);


        // Only a value of 1 opens G48_7 and starts its count; 0 just sends.
        if (reconnect == 1)
        {
            CSG48_7 result = (CSG48_7)TSingleton<UIPrefabManager>.Instance.UIOpen(CSEnum.COMMON_UI.G48_7, true);
            if (result != null)
            {
                result.StartCount();
            }
        }
    }

    public void RequestGWarReservist()
    {
        //         PCCOMMAND_CG_REQ_GUILDGWAR_ROSTER_BIN = 45,		//"길드전 참가자 명단 요청 패킷"
        //PCCOMMAND_CG_REQ_GUILDGWAR_ROSTER_BIN = 45,			// - 파라메터 없음
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Empty payload under GUILDGWAR_ROSTER.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_GUILDGWAR_ROSTER, OB.Length(), sendbuff);
    }


    public void RequestGWarSummonSupply()
    {
        //PCCOMMAND_CG_REQ_GWARCHAMPIONLIST_VAR3 = 649,
        byte[] sendbuff = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer OB = new COutputBuffer(sendbuff);

        // Empty payload under GWARCHAMPIONLIST.
        CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketCommandID.PCCOMMAND_CG_REQ_GWARCHAMPIONLIST, OB.Length(), sendbuff);
    }
}
