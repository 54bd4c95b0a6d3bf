/*
 * Holds the client's view of server time and turns server timestamps into spans and display
 * strings. ServerTime is set from a server packet and advanced by the game's one-second tick.
 * StandardTime is used to record _DiffTimeServer, its offset from the device clock, so that
 * GetCurSyncTime can estimate the server's present time without a tick. Most remaining-time and
 * elapsed-time helpers convert a long timestamp with CSUtils.GetConvertedDateTimeFromLong and
 * compare it with GetCurSyncTime. Month, week and day mission deadlines are built by
 * Init_Time_Quest and rebuilt when they are read after they pass.
 */
using System;
using System.Text;




public class CSTimeManager : TSingleton<CSTimeManager>
{
    /// <summary>
    /// Device time minus the standard time at the moment SetStandardTime ran; a positive value
    /// means the device clock is ahead. It stays zero until that call.
    /// </summary>
    private TimeSpan _DiffTimeServer;
    private DateTime _serverTime = new DateTime();
    private DateTime _standartTime = new DateTime();

    /// <summary>
    /// Next reset moments for monthly, weekly and daily missions; they hold the construction time
    /// until Init_Time_Quest sets them.
    /// </summary>
    private DateTime _time_Quest_Month = DateTime.Now;
    private DateTime _time_Quest_Week = DateTime.Now;
    private DateTime _time_Quest_Day = DateTime.Now;
	
    protected override void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void AddSecondsToServerTime(float a_seconds)
    {
        // Adds the given seconds, fractions included; the one-second tick passes 1.0.
        ServerTime = ServerTime.AddSeconds(a_seconds);
    }
	
    public DateTime ServerTime
    {
        set
        {
            _serverTime = value;
        }
        get
        {
            return _serverTime;
        }
    }

    public DateTime StandardTime
    {
        set
        {
            _standartTime = value;
        }
        get
        {
            return _standartTime;
        }
    }
    
    public bool IsPM5Before_ServerTime()
    {
        // Server hours 0 through 16 return true; 17:00 and later return false.
        if (ServerTime.Hour < 17) return true; //5시전이면, 17시전
        return false;
    }
    
    public void SetServerTime(long len, params byte[] inputBuf)
    {
        DateTime time;
        ConvertServerTimeToClient(len, out time, inputBuf);
        ServerTime = time;
    }

    public void SetStandardTime(long len, params byte[] inputBuf)
    {
        DateTime time;
        ConvertServerTimeToClient(len, out time, inputBuf);
        StandardTime = time;
        // GetCurSyncTime later subtracts this offset, so sync time is only as fresh as the last
        // standard time packet.
        _DiffTimeServer = DateTime.Now.Subtract(StandardTime);
    }

    public TimeSpan GetDiffTimeWithServerTime(DateTime time)
    {
        return time.Subtract(ServerTime);
    }

    public DateTime GetCurSyncTime()
    {
        // Both branches give DateTime.Now minus the offset. For example, if the device reads
        // 12:00:10 and the standard time was 12:00:00, the offset is 10 s and sync time is Now
        // minus 10 s. An offset of -30 s gives Now plus 30 s either way.
        if (_DiffTimeServer.TotalSeconds < 0) return DateTime.Now.Add(-_DiffTimeServer);
        return DateTime.Now.Subtract(_DiffTimeServer);
    }

    public TimeSpan GetLeftTime(long leftSec)
    {
        // Span from the current ServerTime to StandardTime plus leftSec. For example, a standard
        // time of 10:00:00, leftSec of 600 and a server time of 10:04:00 give 6 minutes.
        return GetDiffTimeWithServerTime(StandardTime.AddSeconds(leftSec));
    }
    
    private void ConvertServerTimeToClient(long len, out DateTime time, params byte[] inputBuf)
    {

        time = GetConvertedDateTime(len, inputBuf);
    }

    public DateTime GetConvertedDateTime(long len, params byte[] inputBuf)
    {

        // Reads 16-bit fields in machine byte order from offsets 0 to 15, skipping the field at
        // offset 4. Year, month, day, hour, minute and second build the result. Values outside
        // DateTime's ranges make the constructor throw ArgumentOutOfRangeException.
        int loadIndex = 0;

        short nYear = 0;
        short nMonth = 0;
        short nDay = 0;
        short nHour = 0;
        short nMinEx = 0;
        short nSecEx = 0;
        short nSecExEx = 0;

        nYear = BitConverter.ToInt16(inputBuf, loadIndex); loadIndex += 2; //WORD
        nMonth = BitConverter.ToInt16(inputBuf, loadIndex); loadIndex += 2; //WORD
        loadIndex += 2;
        nDay = BitConverter.ToInt16(inputBuf, loadIndex); loadIndex += 2; //WORD
        nHour = BitConverter.ToInt16(inputBuf, loadIndex); loadIndex += 2; //WORD
        nMinEx = BitConverter.ToInt16(inputBuf, loadIndex); loadIndex += 2; //WORD
        nSecEx = BitConverter.ToInt16(inputBuf, loadIndex); loadIndex += 2; //WORD
        nSecExEx = BitConverter.ToInt16(inputBuf, loadIndex); loadIndex += 2; //WORD
        return new DateTime(nYear, nMonth, nDay, nHour, nMinEx, nSecEx);
    }

    public string GetTimeStr(System.TimeSpan diffTime)
    {
        // Drops the fractional seconds and keeps any days: "1.02:03:04.5" gives "1.02:03:04",
        // "02:03:04.5" gives "02:03:04".
        string timeStr = new TimeSpan(diffTime.Days, diffTime.Hours, diffTime.Minutes, diffTime.Seconds).ToString();
        return timeStr;
    }
    
	public string GetTimeStrKR(System.TimeSpan diffTime, bool secVisible = true)
    {
    	StringBuilder time = new StringBuilder();
		string result;
		// Each unit greater than zero is formatted with its localized template and followed by a
		// space; negative spans skip the day, hour and minute parts.
		if (diffTime.Days > 0)
		{
			result = string.Format(CSUtils.GetLocalString("CSTimeManager__12"), diffTime.Days);
			time.Append(result);
			time.Append(" ");
		}

		if (diffTime.Hours > 0)
		{
			result = string.Format(CSUtils.GetLocalString("CSTimeManager__13"), diffTime.Hours);
			time.Append(result);
			time.Append(" ");
		}

		if (diffTime.Minutes > 0)
		{
			result = string.Format(CSUtils.GetLocalString("CSTimeManager__14"), diffTime.Minutes);
			time.Append(result);
			time.Append(" ");
		}
    
		// Seconds print whenever secVisible is true and the seconds are not negative, so zero
		// seconds still appear. With secVisible false and a span under one minute, the result is
		// empty.
		if (secVisible == true && diffTime.Seconds >= 0)
		{
			result = string.Format(CSUtils.GetLocalString("CSTimeManager__15"), diffTime.Seconds);
			time.Append(result);
			time.Append(" ");
		}
		
		string timeStr = time.ToString();
		// Removes only the final space, the one after the last unit.
		int index = timeStr.LastIndexOf(" ");
		if (index >= 0)
		{
			timeStr = timeStr.Remove(index, 1);
		}
		return timeStr;
    }
    
    public bool IsCurTimeOver(long value)
    {
        DateTime time = CSUtils.GetConvertedDateTimeFromLong(value);
        // Returns true once the timestamp is at or before the synced present time.
        if ((time - GetCurSyncTime()).CompareTo(TimeSpan.Zero) > 0)
            return false;

        return true;
    }

    public string GetConvertedStrDateTimeFromLong(long value)
    {
        DateTime time = new DateTime(value);
        // Adding 1600 years moves the tick origin from year 1 to 1601. The format uses the current
        // culture's AM/PM designator and a 12-hour clock.
        time = time.AddYears(1600); //윈도우(C#) 시간 때문에 1600년 세팅됨

        return string.Format("{0:yyyy/MM/dd, tt hh:mm}", time);
    }

    public double GetPassedSeconds(long a_lastTime)
    {
        DateTime time = CSUtils.GetConvertedDateTimeFromLong(a_lastTime);
        TimeSpan gap = GetCurSyncTime() - time;
        // Clamped at zero, so a timestamp in the future gives 0 rather than a negative count.
        if (gap.CompareTo(TimeSpan.Zero) > 0)
            return gap.TotalSeconds;

        return 0;
    }

    public double GetRemainSeconds(long a_lastTime)
    {
        DateTime time = CSUtils.GetConvertedDateTimeFromLong(a_lastTime);
        TimeSpan gap = time - GetCurSyncTime();
        // Clamped at zero, so a timestamp already passed gives 0.
        if (gap.CompareTo(TimeSpan.Zero) > 0)
            return gap.TotalSeconds;

        return 0;
    }

    public void Init_Time_Quest()
    {
        SetTime_Quest_Month();
        SetTime_Quest_Week();
        SetTime_Quest_Day();
    }

    void Calculate_Month(ref int year, ref int month)
    {
        // Moves to the next month, wrapping December to January of the next year.
        month++;
        if (month > 12)
        {
            month = 1;
            year++;
        }
    }

    void Calculate_Day(ref int year, ref int month, ref int day)
    {
        // Folds one month of overflow, so day 32 in January becomes day 1 of February, and 32
        // December becomes 1 January of the next year.
        int dayMax = DateTime.DaysInMonth(year, month);
        if (day > dayMax)
        {
            day -= dayMax;
            Calculate_Month(ref year, ref month);
        }
    }

    int Calculate_WeekToDay(DateTime curTime, int day_Data)
    {
        int day = curTime.Day;
        // Maps .NET's Sunday=0 onto a Monday=1 to Sunday=7 scale and counts forward to weekday
        // day_Data on the same scale. A result of zero or less means the target is today or
        // earlier this week, so 7 is added, and the deadline is always 1 to 7 days ahead. For
        // example, with today Wednesday (3) and a target of Monday (1), plus is -2, which becomes
        // 5.
        int week = (int)curTime.DayOfWeek;
        if(week == 0)
            week = 7;

        int plus = day_Data - week;
        if(plus <= 0)
            plus = 7 + plus;

        day += plus;
        return day;
    }

    // 다음달의 1일로 세팅
    void SetTime_Quest_Month()
    {
        DateTime curTime = GetCurSyncTime();
        int year = curTime.Year;
        int month = curTime.Month;
        Calculate_Month(ref year, ref month);

        // Midnight on the first of the following month.
        _time_Quest_Month = new DateTime(year, month, 1, 0, 0, 0);
    }

    // 다음 조건을 만족하는 요일(날)로 세팅
    void SetTime_Quest_Week()
    {
        // The weekly reset weekday comes from MISSION_INIT_TYPE in the Mission table, for the
        // player's current weekly mission.
        long takeInTID = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetMissionQuestTID(MissionRepeatType.Type_Week);
        int day = (int)CSVDataParser.Instance.GetCSVIntData("Mission", "MISSION_INIT_TYPE", takeInTID);

        DateTime curTime = GetCurSyncTime();
        int year = curTime.Year;
        int month = curTime.Month;
        // nextday can exceed the month's length; Calculate_Day folds it into the next month.
        int nextday = Calculate_WeekToDay(curTime, day);
        Calculate_Day(ref year, ref month, ref nextday);

        _time_Quest_Week = new DateTime(year, month, nextday, 0, 0, 0);
    }

    // 다음날(날짜+1)로 세팅
    void SetTime_Quest_Day()
    {
        DateTime curTime = GetCurSyncTime();
        int year = curTime.Year;
        int month = curTime.Month;
        // Midnight tomorrow; Calculate_Day handles month and year ends.
        int day = curTime.Day + 1;
        Calculate_Day(ref year, ref month, ref day);

        _time_Quest_Day = new DateTime(year, month, day, 0, 0, 0);
    }

    // 타입에 따라 목표타임까지 TimeSpan
    public TimeSpan GetTimeSpan_Missin(MissionRepeatType type)
    {
        switch (type)
        {
            case MissionRepeatType.Type_Month:
                // These spans are measured from DateTime.Now, not from the synced time the
                // deadlines were built from. When a span reaches zero or below, the deadline is
                // rebuilt, but this call still returns the old non-positive span.
                TimeSpan month = _time_Quest_Month.Subtract(DateTime.Now);
                if(month.CompareTo(TimeSpan.Zero) <= 0)
                    SetTime_Quest_Month();
                return month;
            case MissionRepeatType.Type_Week:
                TimeSpan week = _time_Quest_Week.Subtract(DateTime.Now);
                if(week.CompareTo(TimeSpan.Zero) <= 0)
                    SetTime_Quest_Week();
                return week;
            case MissionRepeatType.Type_Day:
                TimeSpan day = _time_Quest_Day.Subtract(DateTime.Now);
                if(day.CompareTo(TimeSpan.Zero) <= 0)
                    SetTime_Quest_Day();
                return day;
        }

        return new TimeSpan();
    }

    public string GetString_Time_Missin(MissionRepeatType type)
    {
        TimeSpan retTime = GetTimeSpan_Missin(type);

        if (type == MissionRepeatType.Type_Day)
        {
           // The daily deadline is under a day away, so days are left out and each unit is two
           // digits, for example 05:07:09.
           return string.Format("{0:d2}:{1:d2}:{2:d2}", retTime.Hours, retTime.Minutes, retTime.Seconds);
        }
        else
        {
	        return string.Format(CSUtils.GetLocalString("CSTimeManager__1"), retTime.Days, retTime.Hours, retTime.Minutes, retTime.Seconds);
        }
    }
    

    //////////////////////////////////////남은 시간 관련////////////////////////////////////////////////////////////////////
    public bool IsRestTime(long a_Time)
    {
        TimeSpan restTimeSpan = GetRestTimeSpan(a_Time);
        float restTime = (float)restTimeSpan.TotalSeconds;
        // Returns true while the timestamp is now or still ahead by the synced clock.
        if (restTime >= 0)
            return true;

        return false;
    }

    public string GetRestTimeSTR(long a_Time)
    {
        string retTimeStr = string.Empty;
        // Timestamps of zero or less give an empty string. When whole days remain, the day count
        // and its localized suffix come before hh:mm:ss; otherwise index 0 gives the span through
        // GetTimeStr.
        if (a_Time > 0)
        {
            StringBuilder timeSB = new StringBuilder();
            int checkDay = 0;
            TimeSpan timeSpan = GetRestTimeSpan(a_Time);
            if (timeSpan.Days > 0)
            {
                timeSB.Append(timeSpan.Days.ToString());
				timeSB.Append(CSUtils.GetLocalString("CSTimeManager__2"));
                
                checkDay = 1;
            }
            timeSB.Append(GetArrTimeSTR(timeSpan, checkDay));

            retTimeStr = CSUtils.GetLocalString("CSTimeManager__16");
			retTimeStr = string.Format(retTimeStr, timeSB.ToString());
        }

        return retTimeStr;
    }

    public string GetRestTimePreSTR(long a_Time)
    {
        StringBuilder timeSB = new StringBuilder();
        if (a_Time > 0)
        {
			timeSB.Append(CSUtils.GetLocalString("CSTimeManager__11"));
            int checkDay = 0;
            TimeSpan timeSpan = GetRestTimeSpan(a_Time);
            if (timeSpan.Days > 0)
            {
                timeSB.Append(timeSpan.Days.ToString());
				timeSB.Append(CSUtils.GetLocalString("CSTimeManager__2"));
                checkDay = 1;
            }
            timeSB.Append(GetArrTimeSTR(timeSpan, checkDay));
        }

        return timeSB.ToString();
    }

    public TimeSpan GetRestTimeSpan(long a_Time)
    {
        DateTime time = CSUtils.GetConvertedDateTimeFromLong(a_Time);
        TimeSpan timeSpan = time - GetCurSyncTime();
        return timeSpan;
    }

    public float GetRestTimeRate(long a_CurTime, long a_MaxTime)
    {
        float curRate = 0;
        if (a_CurTime > 0 && a_MaxTime > 0)
        {
            long curTime = a_CurTime;
            long maxTime = a_MaxTime;
            // Remaining seconds divided by a_MaxTime, so 300 s left of 600 gives 0.5. A passed
            // deadline gives a negative rate, and inputs of zero or less give 0.
            curRate = (float)TSingleton<CSTimeManager>.Instance.GetRestTimeSpan(curTime).TotalSeconds / maxTime;
        }
        return curRate;
    }

    public string GetArrTimeSTR(TimeSpan a_TimeSpan, int a_Index = 0)
    {
        // a_Index 0 gives the whole span without fractional seconds, days included ("1.02:03:04");
        // callers pass 1 after writing the days separately to get "hh:mm:ss".
        if (a_Index == 0) return GetTimeStr(a_TimeSpan);
        // TimeSpan.ToString writes d.hh:mm:ss.fffffff, so index 1 after splitting on '.' is
        // hh:mm:ss only when days are present. With zero days and a fraction, index 1 is the
        // fraction, which is why callers pass 1 only when Days > 0.
        string timeStr = a_TimeSpan.ToString();
        string[] strArr = timeStr.Split('.');
        return strArr[a_Index];
    }
    
	public string GetTimeSTR_MM_dd_HH_mm_ss(long a_Time)
    {
        StringBuilder timeSB = new StringBuilder();
        if (a_Time > 0)
        {
            // Builds the DateTime straight from raw ticks instead of going through
            // CSUtils.GetConvertedDateTimeFromLong.
            DateTime time = new DateTime(a_Time);
            timeSB.Append(time.ToString("MM/dd  HH:mm:ss"));
        }

        return timeSB.ToString();
    }

    public string GetTimeSTR_MM_dd_HH_mm(long a_Time)
    {
        StringBuilder timeSB = new StringBuilder();
        if (a_Time > 0)
        {
            DateTime time = CSUtils.GetConvertedDateTimeFromLong(a_Time);
            timeSB.Append(time.ToString(CSUtils.GetLocalString("CSTimeManager__4")));
        }

        return timeSB.ToString();
    }

	public string GetTimeSTR_yy_NewLine_MM_dd(long a_Time)
    {
        DateTime time = new DateTime(a_Time);
        time = time.AddYears(1600); //윈도우(C#) 시간 때문에 1600년 세팅됨

		string result = string.Empty;
		// Chooses the template by whether the hour falls before 17:00; the DateTime itself is the
		// format argument.
		if(time.Hour < 17)
		{
			result = CSUtils.GetLocalString("CSTimeManager__8");
		}
		else
		{
			result = CSUtils.GetLocalString("CSTimeManager__9");
		}
		
        return string.Format(result, time);
    }

    public string GetTimeSTR_HH_mm(long a_Time) //오후 04:00
    {
        StringBuilder timeSB = new StringBuilder();
        if (a_Time > 0)
        {
            DateTime time = CSUtils.GetConvertedDateTimeFromLong(a_Time);
            timeSB.Append(time.ToString(CSUtils.GetLocalString("CSTimeManager__6")));
        }

        return timeSB.ToString();
    }

    public string GetTimeSTR_M_dd(long a_Time) //3월 13일
    {
        StringBuilder timeSB = new StringBuilder();
        if (a_Time > 0)
        {
            DateTime time = CSUtils.GetConvertedDateTimeFromLong(a_Time);
            timeSB.Append(time.ToString(CSUtils.GetLocalString("CSTimeManager__10")));
        }

        return timeSB.ToString();
    }

    public string GetTimeSTR_HH_mm_Digit(long a_Time) //04:00
    {
        StringBuilder timeSB = new StringBuilder();
        if (a_Time > 0)
        {
            DateTime time = CSUtils.GetConvertedDateTimeFromLong(a_Time);
            timeSB.Append(time.ToString("HH:mm"));
        }

        return timeSB.ToString();
    }


    public string GetTimeSTR_HottimeStyle(long time)
    {
        StringBuilder timeSB = new StringBuilder();
        if(time > 0)
        {
            DateTime convertedTime = CSUtils.GetConvertedDateTimeFromLong(time);
			timeSB.Append(convertedTime.ToString(CSUtils.GetLocalString("CSTimeManager__7")));
        }

        return timeSB.ToString();
    }
    //////////////////////////////////////지난 시간 관련////////////////////////////////////////////////////////////////////
    public bool IsLackTotalSeconds_AddSeconds(long a_Time)
    {
        TimeSpan passTimeSpan = GetTimeSpan_AddSeconds(a_Time);
        // Negative while the timestamp is still ahead of the synced clock.
        if (passTimeSpan.TotalSeconds < 0)
        {
            return true;
        }
        return false;
    }

    public string GetTimeSTR_AddSeconds(long a_Time)
    {
        DateTime time = CSUtils.GetConvertedDateTimeFromLong(a_Time);
        TimeSpan timeSpan = GetCurSyncTime() - time;
        // Shows elapsed time, with the day count and its suffix followed by hh:mm:ss once a full
        // day has passed.
        if (timeSpan.Days > 0)
            return timeSpan.Days.ToString() + CSUtils.GetLocalString("CSTimeManager__2") + GetArrTimeSTR(timeSpan, 1);
        return GetArrTimeSTR(timeSpan);
    }

    public TimeSpan GetTimeSpan_AddSeconds(long a_Time)
    {
        DateTime time = CSUtils.GetConvertedDateTimeFromLong(a_Time);
        TimeSpan timeSpan = GetCurSyncTime() - time;
        return timeSpan;
    }

    public float GetAddTimeRate(long a_CurTime, long a_AddTime)
    {
        float curRate = 0;
        if (a_CurTime > 0 && a_AddTime > 0)
        {
            long curTime = a_CurTime;
            long maxTime = a_AddTime;
            // Elapsed seconds divided by a_AddTime, so 150 s elapsed of 600 gives 0.25; inputs of
            // zero or less give 0.
            curRate = (float)TSingleton<CSTimeManager>.Instance.GetTimeSpan_AddSeconds(curTime).TotalSeconds / maxTime;
        }
        return curRate;
    }

    public bool IsOverTime(long a_Time, double a_AddSeconds)
    {
        TimeSpan restTimeSpan = GetRestTimeSpan(a_Time);
        double restTotalTime = restTimeSpan.TotalSeconds;
        // Returns true when at most a_AddSeconds remain or the time has passed. For example, 20 s
        // left with a_AddSeconds of 30 returns true.
        if (restTotalTime <= a_AddSeconds)
            return true;

        return false;
    }
}
