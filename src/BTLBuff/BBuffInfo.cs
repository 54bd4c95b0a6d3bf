/*
 * Aggregates buff values for one display category. UpdateBuff adds each incoming value to a
 * running total per AE_Field and registers or updates a BBuff per AE id. The Get methods turn
 * those totals into a number, a short string or colour-tagged property text. Totals and buffs are
 * each held as a dictionary plus a key list that keeps first-seen order for iteration. A refresh
 * cycle is Reset (zero totals, keep keys), then repeated UpdateBuff calls, then IsClean and Clean
 * to drop buffs whose TotalCount fell to zero.
 */
using System.Collections.Generic;
using System.Text;

namespace BTLBuff
{
    public class BBuffInfo
    {
        /// <summary>
        /// Set by the first IsClean call, so Set_CSBuffValue_Origin runs once, and only for the
        /// buffs present at that moment.
        /// </summary>
        private bool _isInit = false;

        private BBuffinfoType _bbuffInfoType = BBuffinfoType.DEFAULT;

        /// <summary>
        /// Summed value per field, mirrored by _list_Key_TotalValue in first-seen order; every loop
        /// walks the list, so both must change together.
        /// </summary>
        private Dictionary<AE_Field, long> _dic_TotalValue = new Dictionary<AE_Field, long>();

        private List<AE_Field> _list_Key_TotalValue = new List<AE_Field>();

        /// <summary>
        /// BBuff per AE id, mirrored by _list_Key_Buff; a key in the list without a dictionary
        /// entry would make the indexer lookups throw.
        /// </summary>
        private Dictionary<long, BBuff> _dic_Buff = new Dictionary<long, BBuff>();

        private List<long> _list_Key_Buff = new List<long>();


        public BBuffInfo(BBuffinfoType type)
        {
            _bbuffInfoType = type;
        }

        public long GetTotlaValueByBuffType()
        {
            // For _DMG_COR the result is the number of distinct AE ids held, not a summed field
            // value.
            if ( _bbuffInfoType == BBuffinfoType._DMG_COR )
            {
                return _dic_Buff.Count;
            }

            long _val = 0;
            // Any other category reads the total of the field the manager maps it to, and yields 0
            // if that field was never added.
            AE_Field _fieldIndex = CSBuffBasicManager.Instance.GetFieldByBuffType( _bbuffInfoType );
            if ( _list_Key_TotalValue.Contains( _fieldIndex ) )
            {
                _val = _dic_TotalValue[_fieldIndex];
            }

            return _val;
        }

        public string GetString_TotlaValueByBuffType()
        {
            if ( _bbuffInfoType == BBuffinfoType._TACTICS )
            {
                // _TACTICS shows a buff count instead of a value, e.g. three AE ids give "x3".
                return "x" + _dic_Buff.Count.ToString();
            }

            long _val = 0;
            AE_Field _fieldIndex = CSBuffBasicManager.Instance.GetFieldByBuffType( _bbuffInfoType );
            if ( _list_Key_TotalValue.Contains( _fieldIndex ) )
            {
                _val = _dic_TotalValue[_fieldIndex];
            }

            return CSBuffBasicManager.Instance.GetStringOfSupprotBuffValue( _fieldIndex, _val );
        }

        public void GetString_ToBuffProperty( ref StringBuilder strHeadB, ref StringBuilder strValueB, int fontsize )
        {
            // The flag becomes true after the first field is written, so the blank-line separator
            // goes only between entries, never before the first.
            bool _isFirst = false;

            for ( int i = 0, maxCnt = _list_Key_TotalValue.Count; i < maxCnt; i++ )
            {
                AE_Field _field = _list_Key_TotalValue[i];

                if ( _isFirst == true )
                {
                    strHeadB.Append( "\n\n" );
                    strValueB.Append( "\n\n" );
                }

                strHeadB.Append( "[" );
                strHeadB.Append( CSReadOnly.COLOR_HEX_GREEN_BRIGHT );
                strHeadB.Append( "]" );
                strHeadB.Append( CSVDataParser.Instance.GetKoreanName( "AEProperty", "AP_KORNAME", ( long )_field ) );
                strHeadB.Append( "[-] " );

                strHeadB.Append( "[" );
                strHeadB.Append( CSReadOnly.COLOR_HEX_GREEN_BRIGHT );
                strHeadB.Append( "]" );

                strHeadB.Append( CSBuffBasicManager.Instance.GetStringOfSupprotBuffValue( _field, _dic_TotalValue[_field] ) );
                strHeadB.Append( "[-] " );

                // After the green field name and total, each buff appends its own lines for this
                // field in insertion order.
                for ( int j = 0, cnt = _list_Key_Buff.Count; j < cnt; j++ )
                {
                    _dic_Buff[_list_Key_Buff[j]].GetStringBuffProperty( _bbuffInfoType, _field, ref strHeadB, ref strValueB );
                }

                _isFirst = true;
            }
        }

        public bool IsClean()
        {
            if ( _isInit == false )
            {
                // Runs once per instance, before the first cleanliness check.
                for ( int i = 0, maxCnt = _list_Key_Buff.Count; i < maxCnt; i++ )
                {
                    _dic_Buff[_list_Key_Buff[i]].Set_CSBuffValue_Origin();
                }

                _isInit = true;
            }

            // An empty category counts as clean; a single buff with a positive TotalCount makes it
            // not clean.
            for ( int i = 0, maxCnt = _list_Key_Buff.Count; i < maxCnt; i++ )
            {
                if ( _dic_Buff[_list_Key_Buff[i]].TotalCount > 0 )
                {
                    return false;
                }
            }

            return true;
        }

        private void UpdateBuffDic( long fin_btl_bo_ae_id, long originValue, AE_Field field )
        {
            if ( _list_Key_Buff.Contains( fin_btl_bo_ae_id ) == false )
            {
                // The list and the dictionary are added to together so they stay in step.
                _list_Key_Buff.Add( fin_btl_bo_ae_id );
                _dic_Buff.Add( fin_btl_bo_ae_id, new BBuff( fin_btl_bo_ae_id, field, originValue ) );
            }
            else
            {
                _dic_Buff[fin_btl_bo_ae_id].UpdateBBuff( field, originValue );
            }
        }

        public void UpdateBuff( long fin_btl_bo_ae_id, AE_Field field, long cae_buff_type, long originValue )
        {
            if ( _list_Key_TotalValue.Contains( field ) == false )
            {
                _list_Key_TotalValue.Add( field );
                _dic_TotalValue.Add( field, originValue );
            }
            else
            {
                // Repeated values for a field add up, e.g. 10 then 5 give 15, until Reset sets it
                // back to 0.
                _dic_TotalValue[field] += originValue;
            }

            UpdateBuffDic( fin_btl_bo_ae_id, originValue, field );
        }

        public void Reset()
        {
            for ( int i = 0, maxCnt = _list_Key_TotalValue.Count; i < maxCnt; i++ )
            {
                // Keys are kept and only values zeroed, so field order survives a refresh.
                _dic_TotalValue[_list_Key_TotalValue[i]] = 0;
            }

            for ( int i = 0, maxCnt = _list_Key_Buff.Count; i < maxCnt; i++ )
            {
                _dic_Buff[_list_Key_Buff[i]].Reset();
            }
        }

        public void Clean()
        {
            // Walks backwards so that removing entry i leaves the indices still to visit
            // unchanged.
            for ( int i = _list_Key_Buff.Count - 1, j = 0; i >= j; i-- )
            {
                long key = _list_Key_Buff[i];

                if ( _dic_Buff[key].TotalCount == 0 )
                {
                    _dic_Buff[key].AllClear();
                    _dic_Buff[key] = null;

                    _dic_Buff.Remove( key );
                    _list_Key_Buff.Remove( key );
                }
            }
        }

        public void AllClear()
        {
            // Totals are dropped outright, but Clean still removes only buffs whose TotalCount is
            // zero.
            _list_Key_TotalValue.Clear();
            _dic_TotalValue.Clear();

            Clean();
        }

        public List<long> GetList_Buff()
        {
            // Returns the live key list, not a copy, and null rather than an empty list.
            if(_list_Key_Buff.Count > 0)
            {
                return _list_Key_Buff;
            }

            return null;
        }
    }
}
