/*
 * Holds a commander's active CSBuff objects and rebuilds from them a grouped, per-category view of
 * battle buffs for display. Update_BattleBuffInfo gathers AE ids from the buffs and from player
 * buffs. It reads each id's field values from the AE_Commander table or from overrides stored by
 * Add_Buff_Support and Add_Buff_Player, and routes every non-zero value through AddBattleBuffInfo
 * into a BBuffInfo per BBuffinfoType. Overrides must be recorded before the update to take effect,
 * and Clear_BattleBuffInfo drops them together with all categories.
 */
using System.Collections.Generic;
using BTLBuff;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSBattleBuff
{
    /// <summary>
    /// Keyed by the caller's buff index; the AE id lives inside each CSBuff, so lookups by AE id
    /// scan the values.
    /// </summary>
    private Dictionary<long, CSBuff> _dic_Buff = new Dictionary<long, CSBuff>();

    /// <summary>
    /// One BBuffInfo per category, mirrored by _list_Key_BattleBuffInfo in creation order, which is
    /// the list handed out to callers.
    /// </summary>
    private Dictionary<BBuffinfoType, BBuffInfo> _dic_BattleBuffInfo = new Dictionary<BBuffinfoType, BBuffInfo>();

    private List<BBuffinfoType> _list_Key_BattleBuffInfo = new List<BBuffinfoType>();

    /// <summary>
    /// AE id to (field id to value); when an AE id has an entry here, Update_BattleBuffInfo uses
    /// these values instead of the table row.
    /// </summary>
    private Dictionary<long, Dictionary<long, long>> _dic_supportBuf = new Dictionary<long, Dictionary<long, long>>();

    private List<long> _list_Key_supportBuf = new List<long>();

    /// <summary>
    /// AE ids reached through player buffs, each stored once; they join the buff ids on every
    /// update.
    /// </summary>
    private List<long> _list_PBuffToAeBuffID = new List<long>();

    /// <summary>
    /// Scratch list, filled and emptied within Update_BattleBuffInfo.
    /// </summary>
    private List<long> _list_BuffID_Temp = new List<long>();

    public CSBattleBuff()
    {
    }

    private bool IsBattleBuffDisPosition(long buffID)
    {
        // A buff qualifies when its CAE_TYPE column equals 3.
        long type = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_TYPE", buffID);
        if(type == 3 )
        {
            return true;
        }

        return false;
    }

    public long GetID_Buff_DisPosition()
    {
        // Returns the AE id of whichever qualifying buff the enumeration reaches first, or
        // GlobalVar.ErrorValue when none does.
        System.Collections.IDictionaryEnumerator etor = ( System.Collections.IDictionaryEnumerator )_dic_Buff.GetEnumerator();
        while(etor.MoveNext())
        {
            CSBuff buff = ( CSBuff )etor.Value;
            long id = buff.GetVarValue( ( long )E_SCRIPTS_KEY.FIN_BTL_BO_BUFF_AE );
            if(IsBattleBuffDisPosition( id ) == true)
            {
                return id;
            }
        }

        return GlobalVar.ErrorValue;
    }

    public CSBuff Find_Buff( long fin_btl_bo_ae_id )
    {
        System.Collections.IDictionaryEnumerator etor = ( System.Collections.IDictionaryEnumerator )_dic_Buff.GetEnumerator();
        while ( etor.MoveNext() )
        {
            CSBuff buff = ( CSBuff )etor.Value;
            // Matches on the AE id stored in the buff, not on the dictionary key, so this is a
            // linear scan.
            if(buff.GetVarValue( ( long )E_SCRIPTS_KEY.FIN_BTL_BO_BUFF_AE ) == fin_btl_bo_ae_id)
            {
                return buff;
            }
        }

        return null;
    }

    public CSBuff Find_Buff_ByGroup(long buffGroupID )
    {
        System.Collections.IDictionaryEnumerator etor = ( System.Collections.IDictionaryEnumerator )_dic_Buff.GetEnumerator();
        while(etor.MoveNext())
        {
            CSBuff buff = ( CSBuff )etor.Value;
            long fin_btl_bo_ae_id = buff.GetVarValue( ( long )E_SCRIPTS_KEY.FIN_BTL_BO_BUFF_AE );
            // Integer division drops the last digit, e.g. 4037 becomes 4030, so any id in 4030 to
            // 4039 matches group 4030.
            long groupID = fin_btl_bo_ae_id / 10 * 10;
            if ( groupID == buffGroupID )
            {
                return buff;
            }
        }

        return null;
    }

    public CSBuff Add_Buff( long index_Buff )
    {
        // Get-or-create: a repeated index returns the existing CSBuff, not a fresh one.
        if ( _dic_Buff.ContainsKey( index_Buff ) == false )
        {
            _dic_Buff.Add( index_Buff, new CSBuff() );
        }
        return _dic_Buff[ index_Buff ];
    }
    public bool Remove_Buff( long index_Buff )
    {
        if ( _dic_Buff.ContainsKey( index_Buff ) == true )
        {
            _dic_Buff.Remove( index_Buff );
            return true;
        }
        return false;
    }

    private void UpdateBattleBuffInfo( BBuffinfoType type, long fin_btl_bo_ae_id, AE_Field field, long cae_buff_type, long originValue )
    {
        // Categories are created lazily on their first value.
        if ( _list_Key_BattleBuffInfo.Contains( type ) == false )
        {
            _dic_BattleBuffInfo.Add (type, new BBuffInfo( type ) );
            _list_Key_BattleBuffInfo.Add( type );
        }

        _dic_BattleBuffInfo[type].UpdateBuff( fin_btl_bo_ae_id, field, cae_buff_type, originValue );
    }

    private void AddBattleBuffInfo( long fin_btl_bo_ae_id, AE_Field field, long cae_buff_divd, long cae_buff_type, long originValue )
    {
        BBuffinfoType type = CSBuffBasicManager.Instance.GetBattleBuffType( field, cae_buff_divd );

        // A _SPECIAL value is stored under _SPECIAL and, when positive, also under the category
        // that division 0 gives for the field, or division 1 if that one is DEFAULT.
        if ( type == BBuffinfoType._SPECIAL )
        {
            UpdateBattleBuffInfo( type, fin_btl_bo_ae_id, field, cae_buff_type, originValue );

            if ( originValue > 0 )
            {
                BBuffinfoType type2 = CSBuffBasicManager.Instance.GetBattleBuffType( field, 0 );
                if ( type2 == BBuffinfoType.DEFAULT )
                {
                    type2 = CSBuffBasicManager.Instance.GetBattleBuffType( field, 1 );
                }
                UpdateBattleBuffInfo( type2, fin_btl_bo_ae_id, field, cae_buff_type, originValue );
            }
        }
        else
        {
            // Values with no mapped category are shown under _TACTICS.
            if ( type == BBuffinfoType.DEFAULT )
            {
                type = BBuffinfoType._TACTICS;
            }
            UpdateBattleBuffInfo( type, fin_btl_bo_ae_id, field, cae_buff_type, originValue );
        }
    }

    private void ResetBattleBuffInfo()
    {
        for ( int i = 0, maxCnt = _list_Key_BattleBuffInfo.Count; i < maxCnt; i++ )
        {
            // Zeroes totals but keeps every category object, so the following update recomputes
            // totals in place.
            _dic_BattleBuffInfo[_list_Key_BattleBuffInfo[i]].Reset();
        }
    }

    private void CleanBattleBuffInfo()
    {
        // Backwards, so removing index i keeps unvisited indices valid; clean categories are
        // dropped whole, and the others only lose their zero-count buffs.
        for(int i = _list_Key_BattleBuffInfo.Count - 1, j = 0; i >= j; i-- )
        {
            BBuffinfoType btype = _list_Key_BattleBuffInfo[i];

            if(_dic_BattleBuffInfo[btype].IsClean() == true)
            {
                _dic_BattleBuffInfo[btype].AllClear();
                _dic_BattleBuffInfo[btype] = null;

                _dic_BattleBuffInfo.Remove( btype );
                _list_Key_BattleBuffInfo.Remove( btype );
            }
            else
            {
                _dic_BattleBuffInfo[btype].Clean();
            }
        }
    }

    public void Clear_BattleBuffInfo()
    {
        for(int i = 0, maxCnt = _list_Key_BattleBuffInfo.Count; i < maxCnt; i++ )
        {
            BBuffinfoType btype = _list_Key_BattleBuffInfo[i];

            _dic_BattleBuffInfo[btype].AllClear();
            _dic_BattleBuffInfo[btype] = null;
        }
        _dic_BattleBuffInfo.Clear();
        _list_Key_BattleBuffInfo.Clear();

        // Support and player-buff overrides are cleared too, while _dic_Buff itself is kept.
        for( int i = 0, maxCnt = _list_Key_supportBuf.Count; i < maxCnt; i++ )
        {
            _dic_supportBuf[_list_Key_supportBuf[i]].Clear();
        }
        _dic_supportBuf.Clear();
        _list_Key_supportBuf.Clear();
        _list_PBuffToAeBuffID.Clear();
    }

    public BBuffInfo Find_BBuffInfo(BBuffinfoType type)
    {
        if(_list_Key_BattleBuffInfo.Contains(type) == true)
        {
            return _dic_BattleBuffInfo[type];
        }

        return null;
    }

    private void Add_TempDic(long key, long type, long value)
    {
        // Upserts one override; a later value for the same AE id and field replaces the earlier
        // one.
        if ( _dic_supportBuf.ContainsKey( key ) == false )
        {
            Dictionary<long, long> dic = new Dictionary<long, long>();
            dic.Add( type, value );

            _dic_supportBuf.Add( key, dic );
            _list_Key_supportBuf.Add( key );
        }
        else
        {
            if ( _dic_supportBuf[key].ContainsKey( type ) == false )
            {
                _dic_supportBuf[key].Add( type, value );
            }
            else
            {
                _dic_supportBuf[key][type] = value;
            }
        }
    }

    private void Check_Buff_Support(long fin_btl_bo_ae_id, long cmdID, int position)
    {
        Commander cmd = CSPlayer.Instance.GetCommander( cmdID );
        // An unknown commander adds nothing.
        if ( cmd == null) { return; }

        long type, value, type2, value2;
        CSBuffBasicManager.Instance.GetSupportorBuf( position, cmd, out type, out value, out type2, out value2 );

        // Up to two values per commander are stored, and only positive ones.
        if ( value > 0 )
        {
            Add_TempDic( fin_btl_bo_ae_id, type, value );
        }
        if ( value2 > 0 )
        {
            Add_TempDic( fin_btl_bo_ae_id, type2, value2 );
        }
    }

    public void Add_Buff_Support( long cmdID1, long cmdID2, long cmdID3 )
    {
        // The three commanders are recorded under fixed AE ids and positions, one pair per slot.
        Check_Buff_Support( 4001, cmdID1, 10 );
        Check_Buff_Support( 4011, cmdID2, 11 );
        Check_Buff_Support( 4021, cmdID3, 12 );

        long fin_btl_bo_ae_id = 4031;

        long groupID = fin_btl_bo_ae_id / 10 * 10;
        // If an active buff falls in group 4030, its two ff type/value pairs are copied into the
        // overrides for id 4031.
        CSBuff buff = Find_Buff_ByGroup( groupID );
        if(buff != null)
        {
            long ff_type = buff.GetVarValue( ( long )E_SCRIPTS_KEY.BUFF_AD_FF_TYPE );
            long ff_value = buff.GetVarValue( ( long )E_SCRIPTS_KEY.BUFF_AD_FF_VALUE );
            long bs_ff_type = buff.GetVarValue( ( long )E_SCRIPTS_KEY.BUFF_AD_BS_FF_TYPE );
            long bs_ff_value = buff.GetVarValue( ( long )E_SCRIPTS_KEY.BUFF_AD_BS_FF_VALUE );

            if(ff_value > 0)
            {
                Add_TempDic( fin_btl_bo_ae_id, ff_type, ff_value );
            }

            if(bs_ff_value > 0)
            {
                Add_TempDic( fin_btl_bo_ae_id, bs_ff_type, bs_ff_value );
            }
        }
    }

    public void Add_Buff_Player(List<long> gwarBuffIDList)
    {
        // An empty list adds nothing.
        if(gwarBuffIDList.Count < 1)
        {
            return;
        }

        for(int i = 0, maxCnt = gwarBuffIDList.Count; i < maxCnt; i++ )
        {
            long PBuffID = gwarBuffIDList[i];

            long 배틀버프ID = CSVDataParser.Instance.GetCSVIntData( "PBuff", "PBUFF_AE_BUFF", PBuffID );
            if(배틀버프ID > 0)
            {
                // Every AE field from CAE_PATK up to CAE_END is read from the table row named
                // after the enum value.
                for(AE_Field field = AE_Field.CAE_PATK, max = AE_Field.CAE_END; field < max; field++ )
                {
                    long fieldId = CSVDataParser.Instance.GetEnumAEFiled( field );

                    long fieldValue = CSVDataParser.Instance.GetCSVIntData( "AE_Commander", field.ToString(), 배틀버프ID );
                    if(fieldValue > 0)
                    {
                        // The AE id is recorded once even when several of its fields are positive.
                        if(_list_PBuffToAeBuffID.Contains(배틀버프ID) == false)
                        {
                            _list_PBuffToAeBuffID.Add( 배틀버프ID );
                        }

                        Add_TempDic( 배틀버프ID, fieldId, fieldValue );
                    }
                }
            }
        }
    }

    public void Update_BattleBuffInfo(long btl_cmd_id)
    {
        _list_BuffID_Temp.Clear();

        // Clear
        ResetBattleBuffInfo();

        System.Collections.IDictionaryEnumerator etor1 = ( System.Collections.IDictionaryEnumerator )_dic_Buff.GetEnumerator();
        while ( etor1.MoveNext() )
        {
            long id = ( ( CSBuff )etor1.Value ).GetVarValue( ( long )E_SCRIPTS_KEY.FIN_BTL_BO_BUFF_AE );
            // Buffs without a positive AE id are ignored.
            if ( id > 0 )
            {
                _list_BuffID_Temp.Add( id );
            }
        }

        if(_list_PBuffToAeBuffID.Count > 0)
        {
            for ( int i = 0, maxCnt = _list_PBuffToAeBuffID.Count; i < maxCnt; i++ )
            {
                _list_BuffID_Temp.Add( _list_PBuffToAeBuffID[i] );
            }
        }

        Commander cmd = CSPlayer.Instance.GetCommander( btl_cmd_id );
        if ( cmd == null )
        {
            // Without the commander the method stops here, after the reset, leaving every category
            // at zeroed totals.
            return;
        }

        long _cmdCardType;
        cmd.GetData( ( long )E_SCRIPTS_KEY.FIN_CMDCARDSTEP, out _cmdCardType );

        for ( int i = 0, maxCnt = _list_BuffID_Temp.Count; i < maxCnt; i++ )
        {
            long fin_btl_bo_ae_id = _list_BuffID_Temp[i];

            long CAE_SHOW_ICON_value = CSVDataParser.Instance.GetCSVIntData( "AE_Commander", "CAE_SHOW_ICON", fin_btl_bo_ae_id );
            // Only ids whose CAE_SHOW_ICON is 1 are displayed.
            if ( CAE_SHOW_ICON_value == 1 )
            {
                long CAE_BUFF_DIVD_value = CSVDataParser.Instance.GetCSVIntData( "AE_Commander", "CAE_BUFF_DIVD", fin_btl_bo_ae_id );
                long CAE_BUFF_TYPE_value = CSVDataParser.Instance.GetCSVIntData( "AE_Commander", "CAE_BUFF_TYPE", fin_btl_bo_ae_id );
                long CAE_TYPE_value = CSVDataParser.Instance.GetCSVIntData( "AE_Commander", "CAE_TYPE", fin_btl_bo_ae_id );

                for ( AE_Field field = AE_Field.CAE_PATK, max = AE_Field.CAE_END; field < max; field++ )
                {
                    long fieldValue = 0;
                    long fieldId = CSVDataParser.Instance.GetEnumAEFiled( field );

                    // With overrides present, only overridden fields count and all others stay 0;
                    // the table row is read only for ids without overrides.
                    if ( _dic_supportBuf.ContainsKey( fin_btl_bo_ae_id ) == true )
                    {
                        if ( _dic_supportBuf[fin_btl_bo_ae_id].ContainsKey( fieldId ) == true)
                        {
                            fieldValue = _dic_supportBuf[fin_btl_bo_ae_id][fieldId];
                        }
                    }
                    else
                    {
                        fieldValue = CSVDataParser.Instance.GetCSVIntData( "AE_Commander", field.ToString(), fin_btl_bo_ae_id );
                    }

                    // Zero and GlobalVar.ErrorValue are both treated as no value.
                    if ( fieldValue != 0 && fieldValue != GlobalVar.ErrorValue )
                    {
                        // Up to the SP_READY card step every value is shown; past it, only ids
                        // whose CAE_TYPE is SP.
                        if(_cmdCardType <= ( long )LanvoTra.CMDCA_STEP.CMDCA_STEP_SP_READY )
                        {
                            AddBattleBuffInfo( fin_btl_bo_ae_id, field, CAE_BUFF_DIVD_value, CAE_BUFF_TYPE_value, fieldValue );
                        }
                        else
                        {
                            if(CAE_TYPE_value == (long)CAE_BTYPE.SP)
                            {
                                AddBattleBuffInfo( fin_btl_bo_ae_id, field, CAE_BUFF_DIVD_value, CAE_BUFF_TYPE_value, fieldValue );
                            }
                        }
                    }
                }

                // E_SPEND ids are registered under CAE_END with value 0, so they appear even with
                // no field values.
                if ( CAE_BUFF_DIVD_value == ( long )E_BUFF_DIVISION.E_SPEND )
                {
                    AddBattleBuffInfo( fin_btl_bo_ae_id, AE_Field.CAE_END, CAE_BUFF_DIVD_value, CAE_BUFF_TYPE_value, 0 );
                }
            }
        }

        // clear
        _list_BuffID_Temp.Clear();

        // Runs after all values are in, so categories and buffs that stayed at zero are removed.
        CleanBattleBuffInfo();
    }

    public List<BBuffinfoType> GetList_BattleBuffInfoType( long btl_cmd_id )
    {
        // Info 정보 Update.
        Update_BattleBuffInfo( btl_cmd_id );

        if ( _list_Key_BattleBuffInfo.Count > 0)
        {
            return _list_Key_BattleBuffInfo;
        }

        return null;
    }

    public List<long> GetList_BuffInfo(BBuffinfoType type)
    {
        if(_list_Key_BattleBuffInfo.Contains(type) == true)
        {
            // Returns that category's live AE id list, or null if the category or its buffs are
            // absent.
            return _dic_BattleBuffInfo[type].GetList_Buff(); //배틀 버프
        }

        return null;
    }

    public List<CSBuff> GetList_Buff()
    {
        List<CSBuff> list = new List<CSBuff>();
        if ( _dic_Buff != null && _dic_Buff.Count > 0 )
        {
            // A copy of the values, so callers can change it freely; the result is empty, never
            // null.
            list = new List<CSBuff>( _dic_Buff.Values );
        }
        return list;
    }
}
