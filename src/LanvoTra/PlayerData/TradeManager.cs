/*
 * Keeps a client-side cache of trade listings, each an item or a commander wrapped in a Trade
 * subclass, and sends the requests that fill it and act on it. Listings are found by the value
 * under var 20102, and their attached item or commander by that object's own vars. Each request
 * method writes its fields as variants into a fixed byte buffer in a set order and hands it to
 * CSGameConnector. Most requests first pass the timeout helper and the in-flight flag, then set
 * that flag. So only one goes out until the flag is cleared through IsTradeSendRequest, and the
 * list searches also empty the cache before sending.
 */
using System.Collections.Generic;
using UnityEngine;
using DralaTec;

namespace LanvoTra.PlayerData
{
    /// <summary>
    /// Base for one cached listing; its fields are read with GetData by var ID, such as 20102 for
    /// the trade ID and 20108 for the state.
    /// </summary>
    public class Trade : InventoryBase
    {
        // Listing var ids; 20108 is the state.
        public enum INDEX { SELL_ID = 20104, SELL_PRICE = 20105, EXPIRED_TIME = 20106, STATE = 20108 }
        // State 0 is sold.
        public enum TRADE_STATE { SELL = 1, EXPIRED = 2, CANCELED = 3, DELETED = 4 }

        /// <summary>
        /// The base returns TYPE_MAX, so a plain Trade never matches the ITEM or COMMANDER checks
        /// used throughout TradeManager.
        /// </summary>
        public virtual TRADE_TYPE GetMyType()
        {
            return TRADE_TYPE.TYPE_MAX;
        }
    }

    public class TradeItem : Trade
    {
        /// <summary>
        /// Created together with the listing so it can be filled in place;
        /// GetItemInfoFromTradeByEID matches on its var 2.
        /// </summary>
        public ItemComponent m_attatchedItem = new ItemComponent();

        public override TRADE_TYPE GetMyType()
        {
            return TRADE_TYPE.ITEM;
        }
    }

    public class TradeCommander : Trade
    {
        /// <summary>
        /// Created together with the listing; GetCommanderInfoFromTradeByEID matches on its var
        /// 102.
        /// </summary>
        public Commander m_attatchedCommander = new Commander();

        public override TRADE_TYPE GetMyType()
        {
            return TRADE_TYPE.COMMANDER;
        }
    }

    public class TradeManager
    {
        static TradeManager instance = null;
        /// <summary>
        /// Built once in Init; IsSendableReqSearchTrade consults it before each gated request.
        /// </summary>
        CSRequestTimeout _reqTimeout;
        /// <summary>
        /// Set true after each gated send, and nothing in this class sets it back to false, so
        /// gated requests return early until it is set false through IsTradeSendRequest.
        /// </summary>
        bool _isTradeSendRequest;

        /// <summary>
        /// Cached listings in insertion order; the search and my-list requests clear it, and
        /// GetNewTrade appends to it.
        /// </summary>
        public List<Trade> m_tradesList = new List<Trade>();

        /// <summary>
        /// Creates the instance and runs Init on first access.
        /// </summary>
        public static TradeManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TradeManager();
                    instance.Init();
                }

                return instance;
            }

        }

        /// <summary>
        /// Both are set to 0 in Init, and no other member of this class writes them.
        /// </summary>
        public long MyGoodsItemCount { get; set; }	//REVOLT : 등록한 상품 총 갯수
        public long MyGoodsCmdCount { get; set; }	//REVOLT : 등록한 상품 총 갯수

        void Init()
        {
            MyGoodsItemCount = 0;
            MyGoodsCmdCount = 0;

            _reqTimeout = new CSRequestTimeout(
                GlobalVar.CONST_REQTIMEOUT_TERM_TRADE,
                GlobalVar.CONST_REQTIMEOUT_TIMES_TRADE);
        }
        /// <summary>
        /// Returns the cached listing with TradeID if there is one, with IsNew false. Otherwise
        /// type 0 makes a TradeItem and type 1 a TradeCommander, and any other type returns null
        /// with IsNew left true.
        /// </summary>
        public Trade GetNewTrade(long TradeID, long TradeType, out bool IsNew)
        {
            Trade new_trade = FindTrade(TradeID);
            if (new_trade != null)
            {
                IsNew = false;
                return new_trade;
            }

            IsNew = true;
            Trade trade = null;
            if (TradeType == 0)
            {
                trade = new TradeItem();
            }
            else if (TradeType == 1)
            {
                trade = new TradeCommander();
            }
            else
            {
                return null;
            }

            // The new object is stored before any of its data is set, so FindTrade only matches it
            // once its var 20102 holds TradeID.
            m_tradesList.Add(trade);
            return trade;
        }

        // 거래목록중에서 TradeID를 고유값으로 가진 개체를 찾는다
        public Trade FindTrade(long TradeID)
        {

            // Linear scan that returns the first listing whose var 20102 equals TradeID; a later
            // listing with the same ID is never reached.
            for (int i = 0; i < m_tradesList.Count; ++i)
            {
                Trade trade = m_tradesList[i];
                long id;
                trade.GetData(20102L, out id);
                if (TradeID == id)
                {
                    return trade;
                }
            }
            return null;
        }

        // 컨테이너를 리셋한다
        public void ClearTrade()
        {
            m_tradesList.Clear();
        }

        public ItemComponent FindTradeItem(long TradeID)
        {
            Trade trade = FindTrade(TradeID);
            if (trade != null)
            {
                // The type check guards the downcast, so a commander listing with this ID gives
                // null, just like a missing one.
                if (trade.GetMyType() == TRADE_TYPE.ITEM)
                {
                    TradeItem trade_item = (TradeItem)trade;
                    return trade_item.m_attatchedItem;
                }
            }
            return null;
        }

        public Commander FindTradeCmd(long TradeID)
        {
            Trade trade = FindTrade(TradeID);
            if (trade != null)
            {
                if (trade.GetMyType() == TRADE_TYPE.COMMANDER)
                {
                    TradeCommander trade_cmd = (TradeCommander)trade;
                    return trade_cmd.m_attatchedCommander;
                }
            }
            return null;
        }

        public long GetTradeCmdOriginalID(long TradeID)
        {
            // -1 means no commander listing has this trade ID; otherwise var 103 of the attached
            // commander is returned.
            long originalCommanderID = -1;

            Commander cmd = FindTradeCmd(TradeID);
            if (cmd != null)
            {
                cmd.GetData(103L, out originalCommanderID);
            }

            return originalCommanderID;
        }

        public long GetTradeItemOriginalID(long TradeID)
        {
            // -1 means no item listing has this trade ID; otherwise var 3 of the attached item is
            // returned.
            long origin_id = -1;

            ItemComponent item = FindTradeItem(TradeID);
            if (item != null)
            {
                item.GetData(3L, out origin_id);
            }
            return origin_id;
        }

        // 현재 가지고 있는 정보로 부터 해당 type 인 항목만 리턴한다
        public List<long> GetTradeTypeList(TRADE_TYPE type)
        {
            // Collects the var 20102 ID of each listing whose type matches, keeping cache order;
            // no match gives an empty list.
            List<long> reList = new List<long>();

            for (int i = 0; i < m_tradesList.Count; ++i)
            {
                Trade trade = m_tradesList[i];
                if (trade.GetMyType() == type)
                {
                    long gid;

                    trade.GetData(20102L, out gid); // globalid , instance id

                    reList.Add(gid);
                }
            }
            return reList;
        }

        // 현재 가지고 있는 정보로 부터 해당 type인 항목의 갯수 리턴
        public long GetTradeTypeCount(TRADE_TYPE type)
        {
            long retotal = 0;
            for (int i = 0; i < m_tradesList.Count; ++i)
            {
                Trade trade = m_tradesList[i];
                if (trade.GetMyType() == type)
                {
                    retotal++;
                }
            }
            return retotal;
        }

        // 현재 목록에 있는 TradeID의 list 리턴
        public List<long> GetTradeList()
        {
            List<long> reList = new List<long>();

            for (int i = 0; i < m_tradesList.Count; ++i)
            {
                Trade trade = m_tradesList[i];
                long gid;
                trade.GetData(20102L, out gid);
                reList.Add(gid);
            }

            return reList;
        }

        /// <summary>
        /// Matches on the commander's own var 102 rather than the trade ID, returning the first
        /// commander listing that fits.
        /// </summary>
        public Commander GetCommanderInfoFromTradeByEID(long CommanderID)
        {
            for (int i = 0; i < m_tradesList.Count; ++i)
            {
                Trade trade = m_tradesList[i];

                if (trade.GetMyType() == TRADE_TYPE.COMMANDER)
                {
                    TradeCommander cmdBundle = (TradeCommander)trade;
                    long cid;
                    cmdBundle.m_attatchedCommander.GetData(102L, out cid);

                    if (cid == CommanderID)
                    {
                        return (cmdBundle.m_attatchedCommander);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on the attached item's var 2 rather than the trade ID, returning the first item
        /// listing that fits.
        /// </summary>
        public ItemComponent GetItemInfoFromTradeByEID(long ItemEID)
        {
            for (int i = 0; i < m_tradesList.Count; ++i)
            {
                Trade trade = m_tradesList[i];

                if (trade.GetMyType() == TRADE_TYPE.ITEM)
                {
                    TradeItem itemBundle = (TradeItem)trade;
                    long cid;
                    itemBundle.m_attatchedItem.GetData(2L, out cid);

                    if (cid == ItemEID)
                    {
                        return (itemBundle.m_attatchedItem);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false, with a debug warning, when the helper's Check_ReqTime reports false;
        /// every gated request calls this before it looks at the in-flight flag.
        /// </summary>
        public bool IsSendableReqSearchTrade()
        {
            if (!_reqTimeout.Check_ReqTime())
            {
                if (CSUtils.IsDebug() == true) Debug.Log("TRDSYS_SEARCH_WARNING");
                return false;
            }
            return true;
        }
        public bool IsTradeSendRequest
        {
            get { return _isTradeSendRequest; }
            set
            {
                // Assigns only on change, which behaves the same as a plain setter.
                if (_isTradeSendRequest != value)
                {
                    _isTradeSendRequest = value;
                }
            }
        }

        // 아이템 거래 목록을 서버에 요청한다.
        public void SendRequestItemList(
            List<long> itemList,
            long nameCount,
            long minLevel,
            long maxLevel,
            long rarity,
            long grade,
            long type,
            long page,
            long Sortcolumn)
        {
            // Both gates must pass; a blocked call sends nothing and leaves the cache as it is.
            if (!IsSendableReqSearchTrade()) return;
            if (IsTradeSendRequest == true) return;

            // The cache is emptied before the send, so the previous search's listings are gone
            // from this point on.
            instance.ClearTrade();

            byte[] buffer = new byte[VarParser.PACKETSIZE_1024];

            COutputBuffer buf = new COutputBuffer(buffer);

            // The wire layout is min level, max level, rarity, name count, then nameCount IDs,
            // then grade, type, page and sort column.
            buf.WriteVariant64(minLevel);
            buf.WriteVariant64(maxLevel);
            buf.WriteVariant64(rarity);
            buf.WriteVariant64(nameCount);

            // nameCount must not exceed itemList.Count, or the indexer throws
            // ArgumentOutOfRangeException; with nameCount 2 and IDs 11 and 12, both IDs follow the
            // count.
            for (int i = 0; i < nameCount; ++i)
            {
                buf.WriteVariant64(itemList[i]);
            }
            buf.WriteVariant64(grade);
            buf.WriteVariant64(type);
            buf.WriteVariant64(page);
            buf.WriteVariant64(Sortcolumn);

            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.GCICS_REQ_ITEM_TRADE, buf.Length(), buffer);
            // Marks a request in flight, which blocks every later gated request.
            IsTradeSendRequest = true;

            if (CSUtils.IsDebug() == true)
                Debug.Log(
                    "Success MakeRequestItemList "
                    + "nameCount = " + nameCount
                    + " minLevel = " + minLevel
                    + " maxLevel = " + maxLevel
                    + " rarity = " + rarity
                    + " grade = " + grade
                    + " type = " + type
                    + " page = " + page
                    + " Sortcolumn = " + Sortcolumn);

            if (CSUtils.IsDebug() == true) Debug.Log("SendTradeItemList");
        }


        // 무장 거래 목록을 서버에 요청한다.
        public void SendRequestCmdList(
            List<long> itemList,
            long nameCount,
            long country,
            long minLevel,
            long maxLevel,
            long grade,
            long type,
            long mosType,
            long page,
            long Sortcolumn)
        {
            if (!IsSendableReqSearchTrade()) return;
            if (IsTradeSendRequest == true) return;

            instance.ClearTrade();

            byte[] buffer = new byte[VarParser.PACKETSIZE_1024];

            COutputBuffer buf = new COutputBuffer(buffer);

            // Commander search puts country first and adds mosType after type; otherwise it
            // follows the item search layout, with the same nameCount rule.
            buf.WriteVariant64(country);
            buf.WriteVariant64(minLevel);
            buf.WriteVariant64(maxLevel);
            buf.WriteVariant64(nameCount);

            for (int i = 0; i < nameCount; ++i)
            {
                buf.WriteVariant64(itemList[i]);
            }
            buf.WriteVariant64(grade);
            buf.WriteVariant64(type);
            buf.WriteVariant64(mosType);
            buf.WriteVariant64(page);
            buf.WriteVariant64(Sortcolumn);

            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.GCICS_REQ_CMD_TRADE, buf.Length(), buffer);
            IsTradeSendRequest = true;

            if (CSUtils.IsDebug() == true)
                Debug.Log(
                    "Success MakeRequestItemList "
                    + "nameCount = " + nameCount
                    + " country " + country
                    + " minLevel = " + minLevel
                    + " maxLevel = " + maxLevel
                    + " grade = " + grade
                    + " type = " + type
                    + " mosType = " + mosType
                    + " page = " + page
                    + " Sortcolumn = " + Sortcolumn);

            if (CSUtils.IsDebug() == true) Debug.Log("Success RequestCommanderList");
        }


        // 내가등록한 거래 목록을 요청한다.
        public void RequestTraadeMyList(long page)
        {
            if (!IsSendableReqSearchTrade()) return;
            if (IsTradeSendRequest == true) return;

            // Drops the cached listings before requesting this page.
            instance.ClearTrade();

            byte[] buffer = new byte[VarParser.PACKETSIZE_64];

            COutputBuffer buf = new COutputBuffer(buffer);

            buf.WriteVariant64(page);

            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.GCICS_REQ_MY_TRADE, buf.Length(), buffer);
            IsTradeSendRequest = true;

            if (CSUtils.IsDebug() == true) Debug.Log("RequestTraadeMyList,  page:" + page);
        }

        // TradeCommand.TradeType = eType { COMMANDER, ITEM}
        public void RequestTraadeAddGoods(long type, long ID, long price, long endTimeType)
        {
            // Logged before the gates, so blocked attempts are logged too.
            if (CSUtils.IsDebug() == true)
                Debug.Log("type = " + type + " ID = " + ID + " price = " + price + " endTimeType = " + endTimeType);

            if (!IsSendableReqSearchTrade()) return;
            if (IsTradeSendRequest == true) return;
            // Unlike the searches, adding a listing leaves the cache as it is.
            byte[] buffer = new byte[VarParser.PACKETSIZE_64];

            COutputBuffer buf = new COutputBuffer(buffer);

            buf.WriteVariant64(type);
            buf.WriteVariant64(ID);
            buf.WriteVariant64(price);
            buf.WriteVariant64(endTimeType);

            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.GCICS_REQ_ADD_MY_TRADE, buf.Length(), buffer);
            IsTradeSendRequest = true;

            if (CSUtils.IsDebug() == true)
                Debug.Log("RequestTraadeAddGoods Success type = " + type + " ID = " + ID + "price = " + price + " endTimeType =" + endTimeType);
        }

        // 내가 등록한 상품을 취소한다.
        public void RequestTraadeCancel(long tradeID)
        {
            if (!IsSendableReqSearchTrade()) return;
            if (IsTradeSendRequest == true) return;

            long resetTemp = -1;

            // The listing must already be in the cache, since its state var 20108 is read to build
            // the flag.
            Trade trade = FindTrade(tradeID);

            long status = 0;

            trade.GetData(20108, out status);

            // State 2 (EXPIRED) sends 1, state 3 (CANCELED) keeps -1, and any other state,
            // including 0, sends 0.
            if (status == 2)
            {
                resetTemp = 1;
            }
            else if (status != 3)
            {
                resetTemp = 0;
            }

            byte[] buffer = new byte[VarParser.PACKETSIZE_64];

            COutputBuffer buf = new COutputBuffer(buffer);

            // Payload is the trade ID, then that flag.
            buf.WriteVariant64(tradeID);
            buf.WriteVariant64(resetTemp);

            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.GCICS_REQ_TRADE_CANCLE, buf.Length(), buffer);
            IsTradeSendRequest = true;
        }

        // 제누 용병점에서 거래소 패키지(골드 패키지) 상품 구입 시
        // Free Purchse
        public void RequestTraadeBuy(long tradeID)
        {
            if (CSUtils.IsDebug() == true)
                Debug.Log("Request Trade Buy, tradeID: " + tradeID);

            if (!IsSendableReqSearchTrade()) return;
            if (IsTradeSendRequest == true) return;

            byte[] buffer = new byte[VarParser.PACKETSIZE_64];

            COutputBuffer buf = new COutputBuffer(buffer);

            buf.WriteVariant64(tradeID);

            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.GCICS_REQ_TRADE_BUY, buf.Length(), buffer);
            IsTradeSendRequest = true;

            if (CSUtils.IsDebug() == true)
                Debug.Log("Request Trade Buy ee, tradeID: " + tradeID);
        }

        // 판매완료된 상품에 대한 처리
        // 0: 돈   1:아이템 ( 무료)   2: 원가
        public void RequestTraadeGetMoney(long tradeID, long useItem)
        {
            if (!IsSendableReqSearchTrade()) return;
            if (IsTradeSendRequest == true) return;

            byte[] buffer = new byte[VarParser.PACKETSIZE_64];

            COutputBuffer buf = new COutputBuffer(buffer);

            // Payload is the trade ID, then the useItem choice.
            buf.WriteVariant64(tradeID);
            buf.WriteVariant64(useItem);

            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.GCICS_REQ_TRADE_RESULT, buf.Length(), buffer);
            IsTradeSendRequest = true;
        }

        // 등록 슬롯 추가
        public void RequestTraadeAddSlot()
        {
            // Skips both gates and leaves the in-flight flag alone; the packet carries no fields.
            byte[] buffer = new byte[VarParser.PACKETSIZE_64];

            COutputBuffer buf = new COutputBuffer(buffer);

            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.GCICS_REQ_TRADE_SLOT_UPGRADE, buf.Length(), buffer);
        }

        /**
         HoldType : hold 여부
         */
        // 상품의 구입 유예 신청 및 취소
        public void RequestTraadeGoodsHold(long TradeID, long HoldType)
        {
            if (!IsSendableReqSearchTrade()) return;
            if (IsTradeSendRequest == true) return;

            byte[] buffer = new byte[VarParser.PACKETSIZE_64];

            COutputBuffer buf = new COutputBuffer(buffer);

            // Payload is the trade ID, then HoldType.
            buf.WriteVariant64(TradeID);
            buf.WriteVariant64(HoldType);

            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.GCICS_REQ_TRADE_ITEM_HOLD, buf.Length(), buffer);
            IsTradeSendRequest = true;
        }
    }
}
