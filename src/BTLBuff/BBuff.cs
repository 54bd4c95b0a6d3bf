/*
 * Tracks, for one buff ID, how many times each AE_Field was applied and the running sum of values
 * applied to it. It also writes that data as text into two parallel StringBuilders. UpdateBBuff
 * adds one stack to a field, creating the field's entry on first use. Reset zeroes every entry but
 * keeps the fields. GetStringBuffProperty emits a line only for the requested field, and only when
 * that field is in the manager's list for the info type and has been recorded. The dictionary and
 * the key list always hold the same fields, and the list keeps them in first-insertion order for
 * indexed loops.
 */
using System.Collections.Generic;
using System.Text;

namespace BTLBuff
{
    public class BBuff
    {
        long _buffID;
        /// <summary>
        /// Counts every UpdateBBuff call across all fields, so two fields updated once each and one
        /// field updated twice gives 4.
        /// </summary>
        int _totalCount;
        Dictionary<AE_Field, CSBuffValue> _dic_Value = new Dictionary<AE_Field, CSBuffValue>();
        /// <summary>
        /// Holds the same fields as _dic_Value in the order they were first added, so Reset and
        /// Set_CSBuffValue_Origin can walk the dictionary by index.
        /// </summary>
        List<AE_Field> _list_Key_Value = new List<AE_Field>();

        /// <summary>
        /// The constructor records the first stack right away, so TotalCount is 1 after
        /// construction.
        /// </summary>
        public BBuff(long buffID, AE_Field field, long originVlaue)
        {
            _buffID = buffID;
            UpdateBBuff(field, originVlaue);
        }


        public int TotalCount
        {
            get { return _totalCount; }
        }


        /// <summary>
        /// The finalizer empties both collections and drops the references.
        /// </summary>
        ~BBuff()
        {
            AllClear();
            _dic_Value = null;
            _list_Key_Value = null;
        }

        public void AllClear()
        {
            _list_Key_Value.Clear();
            _dic_Value.Clear();
        }

        public void UpdateBBuff(AE_Field field, long originVlaue)
        {
            // If the field is already stored, its stack count goes up by one and the value is
            // added to the sum. For example, updates of 5 and 3 on one field leave Key 2 and Value
            // 8.
            if (_dic_Value.ContainsKey(field))
            {
                _dic_Value[field].CurValue.Key++;
                _dic_Value[field].CurValue.Value += originVlaue;
            }
            else
            {
                // On a field's first use it goes into the list and the dictionary together, which
                // keeps the two collections in step.
                _list_Key_Value.Add(field);
                _dic_Value.Add(field, new CSBuffValue(1, originVlaue));
            }
            ++_totalCount;
        }

        /// <summary>
        /// Reset zeroes counts and sums but keeps every field, so a later UpdateBBuff on a known
        /// field counts up from 0 again instead of adding a new entry.
        /// </summary>
        public void Reset()
        {
            for(int i=0, max=_list_Key_Value.Count; i<max; i++)
            {
                AE_Field field = _list_Key_Value[i];
                _dic_Value[field].CurValue.Key =0;
                _dic_Value[field].CurValue.Value =0;
            }
            _totalCount = 0;

        }

        /// <summary>
        /// Calls Set_OriginValue on every stored entry, in first-insertion order.
        /// </summary>
        public void Set_CSBuffValue_Origin()
        {
            for (long i = 0, max = _list_Key_Value.Count; i < max; i++)
            {
                _dic_Value[_list_Key_Value[(int)i]].Set_OriginValue();
            }
        }

        /// <summary>
        /// The loop over the type's field list only checks that parField is in it. Any other field
        /// is skipped, so output appears only for parField. It repeats once for each time parField
        /// occurs in the list, and only if this buff has recorded that field.
        /// </summary>
        public void GetStringBuffProperty(BBuffinfoType type, AE_Field parField, ref StringBuilder strHeadB, ref StringBuilder strValueB)
        {
            List<AE_Field> listField = CSBuffBasicManager.Instance.GetBattleAeField(type);
            for (long i = 0, max = listField.Count; i < max; ++i)
            {
                AE_Field field = listField[(int)i];
                if (field != parField)
                {
                    continue;
                }

                if (_list_Key_Value.Contains(field))
                {
                    strHeadB.Append("\n · "); 
                    strValueB.Append("\n ");

                    CSBuffValue buffValue = _dic_Value[field];
                    long stackCount = buffValue.CurValue.Key;
                    long curValue = buffValue.CurValue.Value;
                    // A colour tag is opened only when IsChange reports true. Values above 0 get
                    // one tag, and zero or negative values get the other.
                    bool IsChangeColor = buffValue.IsChange();

                    if (IsChangeColor)
                    {
                        if( curValue > 0 ){
                          strHeadB.Append("[00ae48]");
                          strValueB.Append("[00ae48]");
                        }
                        else{
                          strHeadB.Append("[b2153c]");
                          strValueB.Append("[b2153c]");
                        }
                    }

                    strHeadB.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", _buffID));
                    // The stack count is shown in parentheses only from 2 stacks upward, so 3
                    // stacks renders as "(3)" and a single stack shows nothing.
                    if (stackCount > 1)
                    {
                      strHeadB.Append("(");
                      strHeadB.Append(stackCount);
                      strHeadB.Append(")");
                    }

                    strHeadB.Append(" ");
                    strHeadB.Append(CSBuffBasicManager.Instance.GetStringOfSupprotBuffValue(field, curValue));

                    // "[-]" closes the colour tag, so it is written only when one was opened
                    // above.
                    if(IsChangeColor)
                    {
                        strHeadB.Append("[-]");
                        strValueB.Append("[-]");
                    }
                    // Both builders always end the entry with "[/sub]", whether or not a colour
                    // tag was used.
                    strHeadB.Append("[/sub]");
                    strValueB.Append("[/sub]");
                }
            }
        }
    }

}
