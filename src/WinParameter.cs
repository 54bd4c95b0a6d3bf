/*
 * Holds one string and two long values on a GameObject; the 140 and 160 button handlers fetch this
 * component from their window root.
 */
using UnityEngine;

public class WinParameter : MonoBehaviour
{
	private string _strPar1;
	private long _intPar1;
	private long _intPar2;
	public string StrPar1
	{
		get
		{
			return this._strPar1;
		}
		set
		{
			this._strPar1 = value;
		}
	}
	public long IntPar1
	{
		get
		{
			return this._intPar1;
		}
		set
		{
			this._intPar1 = value;
		}
	}
	public long IntPar2
	{
		get
		{
			return this._intPar2;
		}
		set
		{
			this._intPar2 = value;
		}
	}
}
