/*
 * Keeps one object's numeric variables in a dictionary from var id to value. Update writes through
 * UpdateVar and can also keep a shadow entry at id plus _OLD_VAR_DIFF that holds the previous
 * value. The readers fall back to GlobalVar.ErrorValue when an id is absent.
 */
namespace LanvoTra.PlayerData
{
    using System.Collections.Generic;

    public class InventoryBase
    {
        /// <summary>
        /// Offset between a var id and its shadow id: var 100 is shadowed at 40100.
        /// </summary>
        public static readonly long _OLD_VAR_DIFF = 40000L;
        /// <summary>
        /// Public, so code outside this class can change entries without going through Update.
        /// </summary>
        public Dictionary<long, long> varDataHashTable = new Dictionary<long, long>();

        public InventoryBase()
        {
        }

        public virtual void Clear()
        {
            this.varDataHashTable.Clear();
        }

        public bool DeleteData(long key)
        {
            if (this.varDataHashTable.ContainsKey(key))
            {
                this.varDataHashTable.Remove(key);
                return true;
            }
            return false;
        }

        /// <summary>
        /// val is set before the lookup, so whatever the caller initialised it to is always
        /// overwritten.
        /// </summary>
        public virtual bool GetData(long key, out long val)
        {
            val = GlobalVar.ErrorValue;
            if (this.varDataHashTable.ContainsKey(key))
            {
                val = this.varDataHashTable[key];
                return true;
            }
            return false;
        }

        public virtual bool IsHavingVar(long var)
        {
            return this.varDataHashTable.ContainsKey(var);
        }

        /// <summary>
        /// Like GetData, but also removes the entry when it is found.
        /// </summary>
        public virtual bool PopData(long key, out long val)
        {
            val = GlobalVar.ErrorValue;
            if (this.varDataHashTable.ContainsKey(key))
            {
                val = this.varDataHashTable[key];
                this.varDataHashTable.Remove(key);
                return true;
            }
            return false;
        }

        public virtual long GetVarValue(long key)
        {
            long errorValue = GlobalVar.ErrorValue;
            if (this.varDataHashTable.ContainsKey(key))
            {
                return this.varDataHashTable[key];
            }
            return errorValue;
        }

        /// <summary>
        /// Example: var 100 holds 5 and 40100 exists; Update(100, 7) sets 40100 to 5 and then 100
        /// to 7. If a stored var has no shadow yet, none is created here.
        /// </summary>
        public virtual void Update(long Var, long Value, out bool IsNew)
        {
            if (this.IsHavingVar(Var))
            {
                if (this.IsHavingVar(Var + _OLD_VAR_DIFF))
                {
                    long val = -1L;
                    if (this.GetData(Var, out val))
                    {
                        this.UpdateVar(Var + _OLD_VAR_DIFF, val, out IsNew);
                    }
                }
                this.UpdateVar(Var, Value, out IsNew);
            }
            else
            {
                // For a new var, a shadow is created with the same value only when the CSV parser
                // knows the shadow id. IsNew then reports the shadow write, because it is the last
                // one made.
                this.UpdateVar(Var, Value, out IsNew);
                if (CSVDataParser.Instance.IsHavingEnumByInt(Var + _OLD_VAR_DIFF))
                {
                    this.UpdateVar(Var + _OLD_VAR_DIFF, Value, out IsNew);
                }
            }
        }

        /// <summary>
        /// Pairs are applied in list order, so a later duplicate id overwrites an earlier one. Each
        /// IsNew result is discarded.
        /// </summary>
        public virtual void UpdateDataPair(List<VarDataPair> DataList)
        {
            for (int i = 0; i < DataList.Count; i++)
            {
                bool flag;
                VarDataPair pair = DataList[i];
                this.Update(pair.Var, pair.Value, out flag);
            }
        }

        /// <summary>
        /// IsNew is true only when the key was inserted rather than overwritten.
        /// </summary>
        public void UpdateVar(long key, long value, out bool IsNew)
        {
            if (this.varDataHashTable.ContainsKey(key))
            {
                this.varDataHashTable[key] = value;
                IsNew = false;
            }
            else
            {
                this.varDataHashTable.Add(key, value);
                IsNew = true;
            }
        }
    }
}
