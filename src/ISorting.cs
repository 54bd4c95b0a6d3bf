using System.Collections.Generic;

/// <summary>
/// A record for CSSortingController: Init takes the key followed by the values to compare.
/// </summary>
public interface ISorting
{
	void Init(List<object> a_ObjList);
	long GetKey();
	List<object> GetData();
}
