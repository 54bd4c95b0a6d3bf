/*
 * An InventoryBase for one user building. After the base class applies an update batch,
 * UpdateDataPair plays a UI sound for a positive UBL_STATE, but only once the DB data is
 * downloaded and outside the title scene.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class UserBuilding : InventoryBase
    {
        public UserBuilding()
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

            // Both early returns come after the base update, so the values are stored even when no
            // sound is played.
            if (!CSPlayer.Instance.IsDBDataDownLoaded)
            {
                return;
            }

            if (CSGameUpdator.Instance.IsTitleScene)
            {
                return;
            }
            for (int i = 0; i < DataList.Count; ++i)
            {
                if (null != DataList[i])
                {
                    VarDataPair val = (VarDataPair)DataList[i];

                    if (val.Var == (long)eVAR.UBL_STATE)
                    {
                        if( CSUtils.IsDebug() )
                        {
                            Debug.Log( "건물 상태 올라옴. " + val.Value);
                        }
                        if (val.Value > 0)
                        {
                            CSSoundController.Instance.AddAudioSource(null, "External/Sound/UI2/UI_Good_01");

                            long ubl_id = 0;
                            // The base update has already stored the batch, so this id reflects
                            // any UBL_ID sent alongside the state.
                            GetData((long)eVAR.UBL_ID, out ubl_id);

                            if (ubl_id == GlobalVar.MainBuildingID &&
                                val.Value == (int)UserBuildingProgressStatus.Completed)
                            {
                            }
                            // Returning here limits a batch to one sound, even if it holds several
                            // positive state pairs.
                            return;
                        }
                    }
                }
            }
        }
    }
}
