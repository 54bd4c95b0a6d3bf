/*
 * Limits requests to _reqTimes per _reqTerm seconds of server-synced time: each accepted call
 * stores its expiry, and Check_ReqTime drops passed expiries before admitting another; Refresh
 * empties the window.
 */
using System;
using System.Collections.Generic;

public class CSRequestTimeout
{
	public CSRequestTimeout(long term, long time)
	{
		this._reqTerm = term;
		this._reqTimes = time;
	}

	~CSRequestTimeout()
	{
		this._reqTimeList.Clear();
	}

	public void Refresh()
	{
		this._reqTimeList.Clear();
	}

	public bool Check_ReqTime()
	{
		DateTime curSyncTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
		for (int i = this._reqTimeList.Count - 1; i >= 0; i--)
		{
			// Strictly greater: with term 10 and limit 3, three calls at time 0 fill the window, a
			// call at exactly 10 is refused, and one at 11 passes.
			if (curSyncTime.Subtract(this._reqTimeList[i]).CompareTo(TimeSpan.Zero) > 0)
			{
				this._reqTimeList.RemoveAt(i);
			}
		}
		if ((long)this._reqTimeList.Count < this._reqTimes)
		{
			this._reqTimeList.Add(curSyncTime.AddSeconds((double)this._reqTerm));
			return true;
		}
		return false;
	}

	private long _reqTerm;

	private long _reqTimes;

	private List<DateTime> _reqTimeList = new List<DateTime>();
}
