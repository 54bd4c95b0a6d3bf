/*
 * Plain data holder for one guild board entry's number, AID, time and comments.
 */
using System;

namespace LanvoTra.PlayerData
{
    public class GuildBoardInfo
    {
        public long no;
        public long AID;
        public DateTime writeTime;
        public string comments;
    };
};
