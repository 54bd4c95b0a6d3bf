/*
 * Spawns a capsule near one of two fixed points once a minute from Start onward, until the
 * component is disabled or destroyed. Each capsule starts at a random spot below the spawn point.
 * It tweens up to the spawn point's height over 10 to 33 seconds, then sinks to y -200 over 28 to
 * 33 seconds and is destroyed on arrival.
 */
using UnityEngine;

public class CSSeaAnimalSpawner : MonoBehaviour 
{
    #region Serializable
    GameObject                  m_SeaAnimal     = null;
    #endregion

    #region Private Variable
    float                       Distance1       = 130;                      // 캐릭터와의 거리 게산을 할 값
    float                       Distance2       = 130;                      // 캐릭터와의 거리 게산을 할 값
    Vector3[]                   spawnPos        = new Vector3[] {new Vector3( 402, -50, 180),
                                                                 new Vector3(-229, -50, 148) };
                                                                                // 생성할 위치

    Vector3                     _spawnCenter    = new Vector3(90, 0, 100);      // 중심점, 생성된 오브젝트의 위치 중심
    float                       _distance       = 580;                          // 중심점으로부터 생성하는 위치에 최대값
    #endregion

    #region Get/Set
    public Vector3 CenterPos
    {
        get { return _spawnCenter; }
        set { _spawnCenter = value; }
    }

    public float Distance
    {
        get { return _distance; }
        set { _distance = value; }
    }
    #endregion

    // Use this for initialization
    public void Start()
    {
        StartSpawnSeaAnimal();
    }

    public void LoadSeaAnimalData() // 개체를 생성할 땅 메쉬
    {
        if (m_SeaAnimal == null)
        {
            m_SeaAnimal = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            if (m_SeaAnimal != null)
            {
                m_SeaAnimal.transform.position = new Vector3(0, 1000, 0);
            }
        }
    }

    public void StartSpawnSeaAnimal()
    {
        // The method is found by its name string, which must match CreateSeaAnimalByTime; the
        // first call happens at once, then every 60 seconds.
        InvokeRepeating("CreateSeaAnimalByTime", 0, 60.0f);	// 지연시간 0으로 invoke
    }

    public void OnDestroy()
    {
        if (IsInvoking("CreateSeaAnimalByTime"))
        {
            CancelInvoke("CreateSeaAnimalByTime");
        }
    }

    /// <summary>
    /// Start runs only once per component, so re-enabling after this does not resume spawning
    /// unless StartSpawnSeaAnimal is called again.
    /// </summary>
    public void OnDisable()
    {
        if (IsInvoking("CreateSeaAnimalByTime"))
        {
            CancelInvoke("CreateSeaAnimalByTime");
        }
    }

    public void CreateSeaAnimalByTime()
    {
        CreateSeaAnimal();
    }

    public void CreateSeaAnimal()
    {
        // The int overload excludes the maximum, so this picks index 0 or 1.
        int randNum = UnityEngine.Random.Range(0, 2);

        Vector2 onUnitCircle1 = UnityEngine.Random.insideUnitCircle * 100;

        // The float overload includes both ends, so with a spawn y of -50 the height falls between
        // -80 and -60; x and z lie within 100 of the spawn point.
        Vector3 InitialPos = new Vector3(spawnPos[randNum].x + onUnitCircle1.x, UnityEngine.Random.Range(-80, spawnPos[randNum].y - 10), spawnPos[randNum].z + onUnitCircle1.y); // 월드 기준의 방향

        Vector2 onUnitCircle2 = UnityEngine.Random.insideUnitCircle * 100;

        Vector3 DestPos = new Vector3(spawnPos[randNum].x + onUnitCircle2.x, -200, spawnPos[randNum].z + onUnitCircle2.y);

        GameObject StartGO = GameObject.CreatePrimitive(PrimitiveType.Capsule);
        StartGO.name = "OKOKOKO";
        StartGO.transform.position = InitialPos;

        float RandomTime = UnityEngine.Random.Range(10.0f, 33.0f);
        // The first stop is at the spawn point's height, offset 0 to 29 units in x and z by the
        // int overload.
        Vector3 temp = new Vector3(spawnPos[randNum].x + UnityEngine.Random.Range(0, 30), spawnPos[randNum].y, spawnPos[randNum].z + UnityEngine.Random.Range(0, 30));

        // The second leg draws a new duration and runs from wherever the first leg ended to
        // DestPos, with LeanTween destroying the capsule when it arrives.
        LeanTween.move(StartGO, temp, RandomTime).setEase(LeanTweenType.linear).setOnComplete(() =>
        {
            RandomTime = UnityEngine.Random.Range(28.0f, 33.0f);
            TargetGOFinal(StartGO, DestPos, RandomTime);

        });
    }

    void TargetGOFinal(GameObject a_GO, Vector3 a_Dest, float a_Time)
    {
        LeanTween.move(a_GO, a_Dest, a_Time).setEase(LeanTweenType.linear).setDestroyOnComplete(true);
    }
}
