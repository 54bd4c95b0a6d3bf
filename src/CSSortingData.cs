/*
 * Stores one sort key and its ordered data fields: element 0 of the input becomes the key and the
 * rest become the fields.
 */
using System.Collections.Generic;

public class CSSortingData : ISorting
{
    private long m_Key = new long();
    private List<object> m_DataList = new List<object>();

    void ISorting.Init(List<object> a_ObjList)
    {
        if(a_ObjList != null)
        {
            for (int i = 0; i < a_ObjList.Count; ++i)
            {
                if (i == 0)
                    m_Key = (long)a_ObjList[i];
                else
                    m_DataList.Add(a_ObjList[i]);
            }
        }
    }
    
    long ISorting.GetKey()
    {
        return m_Key;
    }
    
    List<object> ISorting.GetData()
    {
        return m_DataList;
    }
}
