
/// <summary>
/// Computes contest rewards from a fixed table: a single step's reward, or the running total of
/// steps 1 through Index.
/// </summary>
public class CSServerFormula : TSingleton<CSServerFormula>
{
    protected override void Awake()
    {   //Manager Check off
        if (FindObjectsOfType(typeof(CSServerFormula)).Length > 1) Destroy(gameObject);
        else DontDestroyOnLoad(gameObject);
    }

    //경합 보상
    public long GetCompeteReturn(float Level, long Index)
    {
        long rValue = 0;
        if (Index > 0 && Index <= 10)
        {
            if (Index >= 1 && Index <= 10)
            {
                // Each table entry equals Index squared times 100, and the result is multiplied by
                // 6. For example, Index 3 gives 900 * 6 = 5400. Any Index outside 1..10 leaves
                // rValue at 0, so the method returns 0.
                switch (Index - 1)
                {
                    case 0:  // 1
                        rValue = 100;
                        break;
                    case 1:  // 2
                        rValue = 400;
                        break;
                    case 2:  // 3
                        rValue = 900;
                        break;
                    case 3:  // 4
                        rValue = 1600;
                        break;
                    case 4:  // 5
                        rValue = 2500;
                        break;
                    case 5:  // 6
                        rValue = 3600;
                        break;
                    case 6:  // 7
                        rValue = 4900;
                        break;
                    case 7:  // 8
                        rValue = 6400;
                        break;
                    case 8:  // 9
                        rValue = 8100;
                        break;
                    case 9:  // 10
                        rValue = 10000;
                        break;
                }
            }
        }

        return rValue * 6;
    }

    public long GetCompeteReturnSum(float Level, long Index)
    {
        long rValue = 0;

        // Adds the single-step rewards from 1 up to Index. For example, Index 3 gives 600 + 2400 +
        // 5400 = 8400. Outside 1..10 the result is 0.
        if (Index > 0 && Index <= 10)
        {
            for (int i = 1; i <= Index; ++i)
            {
                rValue += GetCompeteReturn(Level, i);
            }
        }

        return rValue;
    }
}
