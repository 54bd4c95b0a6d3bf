using System;

public static class EnumHelper
{
	/// <summary>
	/// The member named a_Name; throws when T has no such member.
	/// </summary>
	public static T GetStringToEnum<T>(string a_Name) where T : struct
	{
		return (T)Enum.Parse(typeof(T), a_Name);
	}

	public static int GetLength<T>() where T : struct
	{
		return Enum.GetValues(typeof(T)).Length;
	}
}
