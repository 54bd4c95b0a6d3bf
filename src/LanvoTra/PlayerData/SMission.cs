/*
 * Tracks a special mission group: the group id comes from ex_ep_gid, the current step id from
 * ex_ep_tid and the earned points from ex_pt. Step ids are the group id plus 1 to 31. Each step's
 * required points come from SR_MISSION_AMOUNT in the SpecialMissionReturn table, and a required
 * amount of zero or less ends the scan.
 */
using System.Collections.Generic;
namespace LanvoTra.PlayerData
{
    public class SMission : InventoryBase
    {
        public SMission()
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
        }

        long GetMyGID()
        {
            long GID = GetVarValue((long)eVAR.ex_ep_gid);
            return GID;
        }

        /// <summary>
        /// Returns the first checked step whose requirement the points meet, or 0. With a current
        /// step set, only the step right after it is checked: with group 100, current step 102, a
        /// requirement of 50 and 60 points, it returns 103. With no current step, each step is
        /// tried in order until one is met or a requirement is not positive.
        /// </summary>
        public long GetFinishedTID()
        {
            long gid = GetMyGID();
            long curTID = GetVarValue((long)eVAR.ex_ep_tid);

            long nextTID = 0;
            for (long i = 1; i < 32; ++i) // 한 GID 당 최대 31개 확장 예상
            {
                nextTID = gid + i;
                if (nextTID == curTID + 1 || curTID == 0)
                {
                    long conditionAmount = CSVDataParser.Instance.GetIntData("SpecialMissionReturn", "SR_MISSION_AMOUNT", nextTID);

                    if (conditionAmount > 0)
                    {
                        long totalAmount = GetVarValue((long)eVAR.ex_pt);
                        if (totalAmount >= conditionAmount)
                        {
                            return nextTID;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Moves through steps while the points meet each requirement and returns the last one
        /// reached, or the current step when none is met. Only with no current step can it move
        /// more than one step: group 100, requirements 10, 20 and 30, and 25 points reach 101, then
        /// 102, then stop at 103, returning 102.
        /// </summary>
        public long GetLastFinishedTID()
        {
            long gid = GetMyGID();
            long curTID = GetVarValue((long)eVAR.ex_ep_tid);

            long nextTID = 0;
            long returnId = curTID;
            for (long i = 1; i < 32; ++i) // 한 GID 당 최대 31개 확장 예상
            {
                nextTID = gid + i;
                if (nextTID == curTID + 1 || curTID == 0)
                {
                    long conditionAmount = CSVDataParser.Instance.GetIntData("SpecialMissionReturn", "SR_MISSION_AMOUNT", nextTID);

                    if (conditionAmount > 0)
                    {
                        long totalAmount = GetVarValue((long)eVAR.ex_pt);
                        if (totalAmount >= conditionAmount)
                        {
                            returnId = nextTID;
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return returnId;
        }

        /// <summary>
        /// True when the current step is past the group id and the table value for the step after
        /// it is negative.
        /// </summary>
        public bool IsFinishedAndGainedMission()
        {
            long gid = GetMyGID();
            long curTID = GetVarValue((long)eVAR.ex_ep_tid);

            if (curTID > gid)
            {
                long totalAmount = CSVDataParser.Instance.GetIntData("SpecialMissionReturn", "SR_MISSION_AMOUNT", curTID + 1);
                if (totalAmount < 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
