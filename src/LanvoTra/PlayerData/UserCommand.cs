/*
 * An InventoryBase for one user command. UpdateDataPair resets UPD_USC_NORES to 0 when a batch
 * sets USC_TYPE_NORMAL to 0. The time helpers all measure the gap between the stored
 * USC_V_MOVE_ENDTIME and the synced current time from CSTimeManager.
 */
using System;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class UserCommand : InventoryBase
    {
        public UserCommand()
            : base()
        {

        }

        // 서버로 부터 호출됨.
        public override void Update(long var, long Val, out bool IsNew) 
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

                        //'USC_TYPE' 1:일반; 2:임무 ;3:명령; 4:유람
                        if (val.Var == (long)eVAR.USC_TYPE_NORMAL && val.Value == 0)
                        {
                            bool isNew;
                            // Goes through this class's own Update, which only forwards to the
                            // base, after the batch has already been stored.
                            this.Update((long)eVAR.UPD_USC_NORES, 0, out isNew);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Converts the stored end time with CSUtils and subtracts the synced current time; a
        /// negative span means the end time has passed.
        /// </summary>
        TimeSpan GetLeftTimeSpan()
        {
            long endTime = 0;

            GetData((long)eVAR.USC_V_MOVE_ENDTIME, out endTime);

            DateTime t = CSUtils.GetConvertedDateTimeFromLong(endTime);
            TimeSpan diffTime = t - CSTimeManager.Instance.GetCurSyncTime();

            return diffTime;
        }

        /// <summary>
        /// Counts only a strictly positive span: an end time equal to now gives false here, while
        /// IsRestTime gives true.
        /// </summary>
        public bool IsLeftTime()
        {
            if (GetLeftTimeSpan().CompareTo(TimeSpan.Zero) > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clamps to 0 once the end time is reached; with the end 90 seconds ahead, it returns 90.
        /// </summary>
        public double GetLeftTimeSec()
        {
            var diff = GetLeftTimeSpan();
            if (diff.CompareTo(TimeSpan.Zero) > 0)
            {
                return diff.TotalSeconds;
            }

            return 0;
        }

        /// <summary>
        /// Returns an empty string unless time is left, otherwise the span formatted by
        /// CSTimeManager.GetTimeStr.
        /// </summary>
        public string GetLeftTimeStr()
        {
            var diff = GetLeftTimeSpan();
            if (diff.CompareTo(TimeSpan.Zero) > 0)
            {
                return CSTimeManager.Instance.GetTimeStr(diff);
            }
            return string.Empty;
        }

        /// <summary>
        /// Truncates the span to a float of seconds and accepts zero, so it stays true at the exact
        /// end time.
        /// </summary>
        public bool IsRestTime()
        {
            var diff = GetLeftTimeSpan();
            float val = (float)diff.TotalSeconds;

            if( val >= 0 )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Like GetLeftTimeStr, except that a span of exactly zero is still formatted instead of
        /// giving an empty string.
        /// </summary>
        public string GetRestTimeSTR()
        {
            var diff = GetLeftTimeSpan();

            float val = (float)diff.TotalSeconds;

            if( val >= 0 )
            {
                return CSTimeManager.Instance.GetTimeStr(diff);
            }

            return string.Empty;
        }
    }
}
