/*
 * An InventoryBase for one quest in progress. Update only forwards to the base class.
 * UpdateDataPair applies the pairs through the base first; then, only after CSPlayer reports the
 * DB data downloaded, it walks them, skips null entries and tests for a positive QST_SAVED_VAL
 * outside the title scene.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class QuestIng : InventoryBase
    {
        public QuestIng()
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

                        if (val.Var == (long)eVAR.QST_SAVED_VAL
                            && !CSGameUpdator.Instance.IsTitleScene
                            && val.Value > 0)
                        {
                        }
                    }
                }
            }
        }
    }
}
