/*
 * Tracks a buff as a current pair that can be edited in place, plus a snapshot taken on demand, so
 * IsChange can tell whether the pair moved since the last Set_OriginValue. CSObjectPool keeps
 * inactive prefab instances under one parent and hands them out through PopObject. PushObject
 * takes them back and has each instance's CSPooledObject clear its own state. CSUtils gathers
 * helpers for local strings, number formatting, random picks, tick conversion and typed reads from
 * a Hashtable. It also holds IsDebug, which gates every log call in these helpers, and one stored
 * turn UID that FireSkillCMD compares against.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 버프값
/// CSBuffManager의 nested class 로서 사용되던 각각의 버프 값을 리팩토링
/// 리팩토링 목적은, List로 관리가 가능하게 하기 위함
/// </summary>
public class CSBuffValue
{
    /// <summary>
    /// 원본 값
    /// </summary>
    public CSPairStruct OriginValue;

    /// <summary>
    /// 변경 되는 값 ( Key -> ServerID ( ItemDEFINE_ID ) , Value -> ClientID ( OccupationInfo )  )
    /// </summary>
    public CSPairLong CurValue;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="count">버프 능력의 갯수</param>
    /// <param name="value">버프 능력의 값</param>
    public CSBuffValue(long count, long value)
    {
        // Only CurValue is built here; OriginValue stays the default (0, 0) struct until
        // Set_OriginValue runs, so IsChange reports true for any nonzero pair before that first
        // snapshot.
        CurValue = new CSPairLong(count, value);       
    }

    /// <summary>
    /// 버프 원본 값 설정
    /// </summary>
    public void Set_OriginValue()
    {
        // CSPairStruct is a value type, so this stores a copy, and later writes to CurValue.Key or
        // CurValue.Value leave the snapshot untouched. Example: after new CSBuffValue(3, 10) and
        // this call IsChange is false, and setting CurValue.Value to 12 makes it true.
        OriginValue = new CSPairStruct(CurValue.Key, CurValue.Value);
    }

    public bool IsChange()
    {
        if( OriginValue.Key == CurValue.Key && OriginValue.Value == CurValue.Value )
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// CS 개서용 Pair Long
/// </summary>
public class CSPairLong
{
    public long Key;
    public long Value;
   
    public CSPairLong( long par_01, long par_02 )
    {
        Key = par_01;
        Value = par_02;
    }
}

/// <summary>
/// CS 개서용 Pair Struct
/// </summary>
public struct CSPairStruct
{
    public long Key;
    public long Value;

    public CSPairStruct( long par_01, long par_02 )
    {
        Key = par_01;
        Value = par_02;
    }
}
/**
 오브젝트 풀링을 위해 사용되는 클래스. 프리팹에 CSPooledObject 가 반드시 추가 필요.
- 프리팹 원본은 비활성화 되도록 저장하여 주십시오.
- 초기화는 CSObjectPool 의 Init() 에서 처리

*/
public class CSObjectPool
{
    /// <summary>
    /// Parent for every instance the pool creates or takes back; with null they sit at the scene
    /// root.
    /// </summary>
    private Transform mRootTrans;

    private GameObject mPrefab;
    private int mPoolCount;
    /// <summary>
    /// Free, inactive instances; PopObject always takes the one at index 0.
    /// </summary>
    private List<GameObject> mPoolList;
    /// <summary>
    /// Instances handed out by PopObject and not yet pushed back; GetActiveCount reports its size.
    /// </summary>
    private List<GameObject> mActiveList;

    /// <summary>
    /// Must run before any other member, since it allocates both lists; it fills the free list with
    /// poolCount inactive instances, and a count of zero or less creates none.
    /// </summary>
    public void Init(int poolCount, GameObject prefab, Transform parent = null )
    {
        mPoolList = new List<GameObject>();
        mActiveList = new List<GameObject>();
        mPoolCount = poolCount;
        mPrefab = prefab;
        mRootTrans = parent;

        for (int i = 0; i < poolCount; ++i)
        {
            GameObject temp = CreateItem();
            mPoolList.Add(temp);
        }
    }

    /// <summary>
    /// Destroys every free and every handed-out instance and nulls both lists, so Init must run
    /// again before PopObject, PushObject or GetActiveCount.
    /// </summary>
    public void Reset()
    {
        for ( int i = 0; i < mPoolList.Count; ++i )
        {
            NGUITools.Destroy(mPoolList[i]);
        }
        mPoolList.Clear();
        mPoolList = null;

        for ( int i = 0; i < mActiveList.Count; ++i )
        {
            NGUITools.Destroy(mActiveList[i]);
        }
        mActiveList.Clear();
        mActiveList = null;

        mPoolCount = 0;
        mPrefab = null;
        mRootTrans = null;
    }
    /// <summary>
    /// Moves the item from the active list to the free list, restores its parent, inactive state
    /// and identity transform, then calls Reset on its CSPooledObject.
    /// </summary>
    public void PushObject(GameObject item)
    {
        mPoolList.Add(item);
        mActiveList.Remove(item);

        item.transform.SetParent( mRootTrans );
        item.SetActive(false);
        item.transform.localScale = Vector3.one;
        item.transform.localRotation = Quaternion.identity;
        item.transform.localPosition = Vector3.zero;

        CSPooledObject p = item.GetComponent<CSPooledObject>();
        p.Reset();      
    }

    public GameObject PopObject()
    {
        GameObject popItem;
        // An empty free list grows the pool by one new instance instead of failing, so the pool
        // has no upper size.
        if ( mPoolList.Count == 0 )
        {
            GameObject temp = CreateItem();
            mPoolList.Add(temp);
        }

        popItem = mPoolList[0];
        mPoolList.RemoveAt(0);

        // Only activation happens on the way out; the instance keeps the pool root as parent and
        // the identity transform from creation or the last push.
        popItem.SetActive(true);
        mActiveList.Add(popItem);

        return popItem;
    }

    public int GetActiveCount()
    {
        return mActiveList.Count;
    }

    private GameObject CreateItem()
    {
        // New instances are parented, given an identity transform and deactivated before anyone
        // sees them, the same state PushObject restores.
        GameObject pooledObject = (GameObject)GameObject.Instantiate(mPrefab);
        pooledObject.transform.SetParent(mRootTrans);
        pooledObject.transform.localScale = Vector3.one;
        pooledObject.transform.localRotation = Quaternion.identity;
        pooledObject.transform.localPosition = Vector3.zero;

        pooledObject.SetActive(false);
        return pooledObject;
    }
}

/// <summary>
/// PushObject calls Reset on this component each time an instance returns to the pool, so
/// subclasses clear their per-use state there.
/// </summary>
public abstract class CSPooledObject : MonoBehaviour
{
    public abstract void Reset();
}
/// <summary>
/// CS 전반적으로 쓰이는 유틸성 함수들 모음 
/// </summary>
public class CSUtils
{
    static CSUtils instance = null;

    public CSUtils()
    {
    }

    /// <summary>
    /// Creates one shared instance on first access; the public constructor still allows separate
    /// instances, each with its own turn UID.
    /// </summary>
    public static CSUtils Instance
    {
        get
        {

            if (instance == null)
            {
                instance = new CSUtils();
            }

            return instance;
        }

    }

    /// <summary>
    /// Key값으로, CSV 문자열을 가져옴. ( 리소스 폴더의 CSV를 읽어옴 )
    /// </summary>
    /// <param name="key_str">local_key_데이터</param>
    /// <returns></returns>
    public static string GetLocalString(string key_str)
    {
        // Looks up key_str in the LOCAL_STRING_VALUE column of the LocalString table through
        // CSVDataParser.
        string reStr = CSVDataParser.Instance.GetCSVData("LocalString", "LOCAL_STRING_VALUE", key_str);
        return reStr;
    }

    public string GetString_Currency(long a_Number)
    {
        // Groups thousands with the current culture's separator; a long has no fraction, so the
        // .## part never shows, and 1234567 gives 1,234,567 under comma grouping.
        return string.Format("{0:#,0.##}", a_Number);
    }

    public string GetString_WithCurrency(long a_Number)
    {
        // The escaped pair in the literal is one backslash character placed before the grouped
        // number, so 1500 becomes \1,500 under comma grouping.
        return string.Format("\\{0:#,0.##}", a_Number);
    }

    public string GetCurrencyUnitString()
    {
        return "¥";
    }

    /// <summary>
    /// 입력된 리스트에서, 무작위로 하나 선택
    /// </summary>
    /// <param name="alist">입력 리스트</param>
    /// <returns></returns>
    public long GetRandomFromList(ref List<long> alist)
    {
        int arrayCnt = alist.Count;
        if (arrayCnt > 0)
        {
            // With int bounds, Random.Range excludes the upper bound, so ran stays within 0 to
            // arrayCnt - 1; an empty list returns 0.
            int ran = UnityEngine.Random.Range(0, arrayCnt);
            return alist[ran];
        }

        return 0;
    }
    /// <summary>
    /// long 값을 C#의 DateTime 로 변환
    /// </summary>
    /// <param name="value">시간 값</param>
    /// <returns></returns>
    public static System.DateTime GetConvertedDateTimeFromLong(long value)
    {
        System.DateTime dt;


        // Negative inputs are clamped to 0 because the DateTime constructor rejects negative tick
        // counts.
        if (value < 0)
        {
            value = 0;
        }

        // value is read as 100-nanosecond ticks from DateTime's minimum, and the result is then
        // moved forward by 1600 years.
        dt = new System.DateTime(value);
        dt = dt.AddYears(1600);
        return dt;
    }

    public long GetIntPar(string key, Hashtable m_args)
    {
        if (m_args.Contains(key))
        {
            try
            {
                // Only a boxed long or a boxed int unboxes here; any other boxed type, such as
                // short or double, throws InvalidCastException, which is caught, and the method
                // falls through to -1.
                if (m_args[key].GetType() == typeof(long))
                {
                    return (long)m_args[key];
                }
                else
                {
                    int t_int = (int)m_args[key];
                    return t_int;
                }
            }
            catch (Exception ex)
            {
                if (CSUtils.IsDebug() == true)  Debug.Log("CriticalError 정수형으로 변환 실패. " + key + " " + ex.ToString() );
            }
        }

        // Reached both for a missing key and after a failed cast, so a failed cast logs two
        // messages before -1 is returned.
        if (CSUtils.IsDebug() == true) Debug.Log("CriticalError 없는 정수 파라미터 값을 요청 했음. " + key);
        return -1;
    }

    public float GetFloatPar(string key, Hashtable m_args)
    {
        if (m_args.Contains(key))
        {
            try
            {
                // Unboxing needs an exact boxed float, so a stored double or int throws and the
                // method returns -1.
                return (float)m_args[key];
            }
            catch (Exception ex)
            {
                if (CSUtils.IsDebug() == true)  Debug.Log("CriticalError 실수형으로 변환 실패. " + key + " " + ex.ToString());
            }
        }

        if (CSUtils.IsDebug() == true) Debug.Log("CriticalError 없는 실수형 파라미터 값을 요청 했음. " + key );
        return -1;
    }

    public string GetStringPar(string key, Hashtable m_args)
    {
        if (m_args.Contains(key))
        {
            try
            {
                // A stored null passes the cast and comes back as null, the same as a missing key;
                // a non-string value throws and also yields null.
                return (string)m_args[key];
            }
            catch (Exception ex)
            {
                if (CSUtils.IsDebug() == true) Debug.Log("CriticalError 스트링형으로 변환 실패. " + key + " " + ex.ToString());
            }
        }

        if ( CSUtils.IsDebug() == true ) Debug.Log("CriticalError 없는 문자형 파라미터 값을 요청 했음. " + key );
        return null;
    }

    public static bool IsDebug()
    {
        // 에디터에서 실행하면

        if ( GlobalConfig.IsEditor() ) return true;

        // 서버가 개발용이라면
        ServerType eServer = GlobalConfig.Instance.GetServerType();

        // Outside the editor, only these three server types count as debug.
        if (eServer == ServerType.SGH2_REVOLTEST || eServer == ServerType.SGH2_SMART || eServer == ServerType.SGH2_HUNGRYTEST) return true;
        return false;
    }

    public string GetSmartPhoneInfo()
    {
        string re;
        if ( GlobalConfig.IsSmartPhone() )
        {
            re = "Mobile: " + SystemInfo.deviceModel + "   " + SystemInfo.operatingSystem;
        }
        else if ( GlobalConfig.IsWebPlayer() )
        {
            re = "Web: " + SystemInfo.operatingSystem + "   " + SystemInfo.graphicsDeviceName;
        }
        else
        {
            re = "DeskTop: " + SystemInfo.operatingSystem + "   " + SystemInfo.graphicsDeviceName;
        }
        
        
        // Text over 256 characters is cut to 254: a 300-character string ends up 254 long, while
        // 255 or 256 characters pass unchanged.
        if (re.Length > 256 )
        {
            re = re.Substring(0, 254);
        }

        return re;
    }

    /// <summary>
    /// 턴 합동 공격, Fire CMD 들의 구분을 위한 UID 업데이트
    /// </summary>
    /// <param name="a_CMDUID"></param>
    public void SetNewTurn(long a_CMDUID)
    {
        // Stores the UID that later FireSkillCMD calls are checked against; it is per instance, so
        // it is shared only through Instance.
        m_turnCMDUID = a_CMDUID;
    }

    /// <summary>
    /// Fire CMD 의 Turn 체크
    /// </summary>
    public void FireSkillCMD(long a_CMDUID, long a_SkillID, long a_isFirst)
    {
        // A mismatch is only logged, and only in debug; nothing is blocked or returned.
        if (m_turnCMDUID != a_CMDUID)
        {
            if (CSUtils.IsDebug() == true) Debug.LogError("Turn : " + m_turnCMDUID + " Fire: " + a_CMDUID);
        }
    }

    private long m_turnCMDUID;
}
