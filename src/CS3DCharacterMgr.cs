/*
 * Keeps a singleton that lasts across scene loads, with two parts: a table that maps requested
 * animation names to the clip names actually played, and a name-keyed pool of spawned 3D character
 * objects. Load3dCharacter returns the pooled object when the name is already there; otherwise it
 * instantiates through ResourceMgr and renames the result, but does not pool it. Callers register
 * it with Add3dCharacter so that Get3dCharacter, PlayAnimation and Delete3dCharacter can find it.
 * Init runs from Awake and fills the alias table; until then GetExportedAniName only returns its
 * fallback.
 */
using System.Collections.Generic;
using UnityEngine;

public class CS3DCharacterMgr : TSingleton<CS3DCharacterMgr>
{
    Dictionary<string, string> m_AniNameMap = new Dictionary<string, string>();
    Dictionary<string, GameObject> m_CharacterPool = new Dictionary<string, GameObject>();

    #region 규칙, 설명

    /// <summary>
    /// Rebuilds the alias table, whose keys are action names and whose values are the clip names
    /// passed to Animator.Play. Several actions share one clip: every ranged, tactic and splash
    /// attack plays "MeleeAtkInst_01", Guard plays "Stand_01" and Dead plays "Damage_01".
    /// </summary>
    private void Init()
    {
        m_AniNameMap.Clear();

        m_AniNameMap["Stand_01"] = "Stand_01";
        m_AniNameMap["Move_01"] = "Move_01";
        m_AniNameMap["Damage_01"] = "Damage_01";
        m_AniNameMap["Avoid_01"] = "Avoid_01";

        m_AniNameMap["Guard_01"] = "Stand_01";

        m_AniNameMap["MeleeAtkInst_01"] = "MeleeAtkInst_01";
        m_AniNameMap["MeleeAtkCast_01"] = "MeleeAtkInst_01";
        m_AniNameMap["MeleeAtkAct_01"] = "MeleeAtkInst_01";

        m_AniNameMap["RangeAtkInst_01"] = "MeleeAtkInst_01";
        m_AniNameMap["RangeAtkCast_01"] = "MeleeAtkInst_01";
        m_AniNameMap["RangeAtkAct_01"] = "MeleeAtkInst_01";

        m_AniNameMap["TacticAtkInst_01"] = "MeleeAtkInst_01";
        m_AniNameMap["TacticAtkCast_01"] = "MeleeAtkInst_01";
        m_AniNameMap["TacticAtkAct_01"] = "MeleeAtkInst_01";

        m_AniNameMap["SplashAtkInst_01"] = "MeleeAtkInst_01";

        m_AniNameMap["Dead_01"] = "Damage_01";
    }

    /// <summary>
    /// Any name missing from the table falls back to "Stand_01", and the lookup is case-sensitive.
    /// For example, "Jump_01" gives "Stand_01" and "Dead_01" gives "Damage_01".
    /// </summary>
    public string GetExportedAniName(string a_aniName)
    {
        if (m_AniNameMap.ContainsKey(a_aniName))
            return m_AniNameMap[a_aniName];
        else
            return "Stand_01";
    }

  
    #endregion

    protected override void Awake()
    {
        // When another instance of this type already exists, this object destroys itself and skips
        // Init, so the surviving instance keeps its table and pool.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        Init();
        DontDestroyOnLoad(gameObject);
    }

    #region 캐릭터, 이판에서 사용하는 캐릭터를 관리한다
    // a_path ex) "2.Prefabs/Character_Clone/Character_Battle_001"

    // 캐릭터 로드, 다른 Instantiate 하면 안됨
    public GameObject Load3dCharacter(string a_Path, string a_name)
    {
        // A name already in the pool short-circuits the load, so a_Path is ignored and no second
        // copy is made.
        GameObject go = Get3dCharacter(a_name);
        if (go != null)
            return go;

        go = TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(a_Path);
        if (go != null)
        {
            // The object takes a_name so that it matches its pool key, but it is not added to the
            // pool here.
            go.name = a_name;
        }
        else
        {
            Debug.LogError("Load3dCharacter Error path: " + a_Path + " name: " + a_name);            
        }

        return go;
    }

    // 캐릭터 풀에 넣어두기
    public void Add3dCharacter(string a_name, GameObject a_Character)
    {
        if (m_CharacterPool != null)
        {
            // A duplicate name is rejected with an error and the first object is kept; the new
            // object is neither stored nor destroyed.
            if (m_CharacterPool.ContainsKey(a_name) == true)
            {
                Debug.LogError("Already have 3dCharacter " + a_name);
                return;
            }

            m_CharacterPool[a_name] = a_Character;
        }
    }

    //겜 전체 종료시 한번에 삭제
    public void ClearAll3dCharacter()
    {
        // Entries whose object was already destroyed elsewhere compare equal to null under Unity
        // and are skipped; the pool is emptied afterwards in every case.
        Dictionary<string, GameObject>.Enumerator itr = m_CharacterPool.GetEnumerator();
        while (itr.MoveNext())
        {
            GameObject go = itr.Current.Value;
            if (go != null)
            {
                Destroy(go);
                continue;
            }
        }

        m_CharacterPool.Clear();
    }

    // a_name 의 char 만 불리도록
    // 만약 char 이 없다면 null return
    public GameObject Get3dCharacter(string a_name)
    {
        if (m_CharacterPool.ContainsKey(a_name) == true)
        {
            return m_CharacterPool[a_name];
        }
        return null;
    }

    // char 제거
    public void Delete3dCharacter(string a_name)
    {
        // A name that is not in the pool does nothing.
        if (m_CharacterPool.ContainsKey(a_name) == true)
        {
            GameObject go = m_CharacterPool[a_name];
            Destroy(go);
            m_CharacterPool.Remove(a_name);
        }
    }


    /// <summary>
    /// Plays the aliased clip at a_Speed on the root's Animator, then on the Animator of each
    /// direct child; grandchildren are not visited. The children are reached only when the root
    /// itself has an Animator.
    /// </summary>
    public bool PlayAnimation(string a_name, string a_aniname, float a_delay, float a_playtime, float a_Speed = 1.0f)
    {
        string realAniName = GetExportedAniName(a_aniname);

        GameObject a_char = Get3dCharacter(a_name);

        if (a_char != null)
        {
            Animator anim = null;

            anim = a_char.GetComponent<Animator>();
            if (anim != null)
            {
                anim.speed = a_Speed;
                anim.Play(realAniName);

                int count = a_char.transform.childCount;
                for (int i = 0; i < count; ++i)
                {
                    Transform childTransform = a_char.transform.GetChild(i);
                    if (childTransform != null)
                    {
                        anim = childTransform.gameObject.GetComponent<Animator>();
                        if (anim != null)
                        {
                            anim.speed = a_Speed;
                            anim.Play(realAniName);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        return false;
    }

    #endregion
}
