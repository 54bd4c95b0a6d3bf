/*
 * Orders ISorting items by their data fields in sequence. The first index where two items differ
 * decides the order: true sorts before false and larger longs sort first. m_Reverse flips the
 * result.
 */
using System.Collections.Generic;

public class CSSortingComparer : IComparer<ISorting>
{
    public bool m_Reverse = new bool();
    
    public int Compare(ISorting a_SortingLT, ISorting a_SortingRT)
    {
        List<object> ltlist = a_SortingLT.GetData();
        List<object> rtlist = a_SortingRT.GetData();
        
        int comparer = 1;
        if (m_Reverse)
            comparer = -1;
        
        // Loops over the left list and reads the right list at the same index, so both need equal
        // length and matching types. Fields that are neither bool nor long are skipped, and a full
        // tie returns 0 without looking at the key. Example: [true, 5] against [true, 3] ties at
        // index 0, then 5 > 3 returns -1.
        for (int i = 0; i < ltlist.Count; ++i)
        {
            if (ltlist[i] is bool)
            {
                if ((bool)ltlist[i] && !(bool)rtlist[i])
                {
                    return -comparer;
                }
                else if (!(bool)ltlist[i] && (bool)rtlist[i])
                {
                    return comparer;
                }
            }
            else if (ltlist[i] is long)
            {
                if ((long)ltlist[i] > (long)rtlist[i])
                {
                    return -comparer;
                }
                else if ((long)ltlist[i] < (long)rtlist[i])
                {
                    return comparer;
                }
            }
        }
        return 0;
    }
}
