/*
 * An InventoryBase for one troops position. UpdateDataPair applies the pairs through the base
 * first and, once CSPlayer reports the DB data downloaded, inspects UPD_TPOS_TAKING and
 * UPD_TPOS_DURATION pairs. PlayerInfoManager.IsClearTroopsPos treats a stored UPD_TPOS_TAKING of 1
 * as a cleared position.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class TroopsPos : InventoryBase
    {
        public TroopsPos()
            : base()
        {
        }

        public override void Update(long var, long Val, out bool IsNew) //  서버로 부터 호출됨.
        {
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);

            if (CSPlayer.Instance.IsDBDataDownLoaded )
            {
                for (int i = 0; i < DataList.Count; ++i)
                {
                    if (null != DataList[i])
                    {
                        VarDataPair val = (VarDataPair)DataList[i];

                        if (val.Var == (long)eVAR.UPD_TPOS_TAKING)
                        {
                            long troopsID;

                            // The base update has already run, so the position id read here
                            // includes one sent in the same batch.
                            GetData((long)eVAR.UPD_TPOS_ID, out troopsID);
                            if ((val.Value == 1) && (troopsID == 10018))
                            {
                            }
                        }
                        else if (val.Var == (long)eVAR.UPD_TPOS_DURATION)
                        {
                            if (val.Value > 0)
                            {
                                long tPosID = 0;
                                GetData((long)eVAR.UPD_TPOS_ID, out tPosID);
                            }
                        }
                    }
                }
            }
        }
    }
}
