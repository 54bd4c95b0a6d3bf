/*
 * Keeps a registry of battle and dungeon scene objects keyed by string, and builds, selects,
 * decorates and destroys them. Make_CharacterObject turns a troop record into a sprite, animated
 * sprite or 3D model, picks its path and scale by dungeon and object type, and writes the key into
 * the record's SpriteKeyName so later lookups find it. Touch and selection calls store the current
 * target in SelectObectID or SelectBuildObj. AttackTroopsObject and RequestTouchBuildObject then
 * act on that target, or request a move when it is out of range. Deletes remove an object, its
 * registered children and its name label by the same key.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using LanvoTra;

/// <summary>
/// 전투에서 객체들의 정보들을 관리하는 클래스
/// </summary>
public class CSCharacterObjectInfoManager
{
    #region private
    /// <summary>
    /// Parent of every object passed to AddSpriteHashTable. It is created on the first registration
    /// and kept afterwards: DeleteAllSpriteObject empties the dictionary but does not destroy this
    /// root.
    /// </summary>
    private GameObject _characterObjectInfoRoot = null;
    private GameObject _joysticRoot = null;

    /// <summary>
    /// Backing field for Instance. It is created on first access and never cleared in this class.
    /// </summary>
    private static CSCharacterObjectInfoManager instance = null;

    /// <summary>
    /// Maps a key string to the object registered under it. Keys take several forms: path plus "_"
    /// plus troop ID, path plus troop ID with no separator in MakePlayerObjectInDungeon, and
    /// "RaidBoss" plus ID. A player's account ID as a decimal string gives player objects a second
    /// entry that points at the same object.
    /// </summary>
    private Dictionary<string, CSCharacterObjectInfo> _characterObjectInfoDic 
        = new Dictionary<string, CSCharacterObjectInfo>();
    /// <summary>
    /// Keys of sprites registered through AddBattleCmdSprite. ClearBattleCmdSprites deletes each
    /// one through DeleteSpriteObject and then empties the list, and DeleteAllSpriteObject runs
    /// that step first.
    /// </summary>
    private List<string> _battleCmdSprites = new List<string>();

    /// <summary>
    /// Troop object ID of the current selection, where 0 means nothing is selected.
    /// DeSelectCurObject and AttackTroopsObject act only when it is above 0.
    /// </summary>
    long _SelectObectID = 0L; //select aid

    /// <summary>
    /// Building object picked by touch in a jewel dungeon. Together with _IsTouchBuildObject it
    /// records a pending touch that waits for the player to come within range.
    /// </summary>
    GameObject _SelectBuildObj = null;
    bool _IsTouchBuildObject = false;
    #endregion

    #region event
    private bool _isEventHandlerEnable = true;
    public bool IsEventHandlerEnable
    {
        get
        {
            return _isEventHandlerEnable;
        }
        set
        {
            _isEventHandlerEnable = value;
        }
    }
    #endregion

    /// <summary>
    /// Reset puts this back to (0, 0, 100). Nothing else in this class reads or writes it.
    /// </summary>
    public Vector3 TargetPos = new Vector3(0, 0, 100);

    /// <summary>
    /// Creates the manager lazily on first access. Many methods call Instance instead of this; both
    /// reach the same object once it exists.
    /// </summary>
    public static CSCharacterObjectInfoManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSCharacterObjectInfoManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Clears the target position and any pending building touch. The selection, the registry and
    /// the command-sprite list are left as they are; DeSelectCurObject and DeleteAllSpriteObject
    /// handle those.
    /// </summary>
    public void Reset()
    {
        TargetPos = new Vector3(0, 0, 100);
        IsTouchBuildObject = false;
        _SelectBuildObj = null;
    }

    /// <summary>
    /// Plays aniName on the object registered under keyName and on each active
    /// CSCharacterObjectInfo below it. Nothing happens if the key is unknown or the object is
    /// inactive. Unity's GetComponentsInChildren also returns the component on the object itself,
    /// so the loop reaches the root again. It also skips inactive descendants by default.
    /// </summary>
    public void PlayAnimation(string keyName, string aniName)
    {
        CSCharacterObjectInfo info = FindObjectInfo(keyName);
        if (info != null)
        {
            if (info.gameObject.activeSelf)
            {
                info.PlayAnim(aniName);

                CSCharacterObjectInfo[] objectInfo = info.transform.GetComponentsInChildren<CSCharacterObjectInfo>();
                foreach (CSCharacterObjectInfo childObjectInfo in objectInfo)
                {
                    if (childObjectInfo.gameObject.activeSelf)
                    {
                        childObjectInfo.PlayAnim(aniName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Freezes every registered object and every nested object by setting managed and enabled to
    /// false on the PackedSprite of each CSObjectSprite found. OnResumeAnimation sets both back to
    /// true over whatever is registered at that time, so the two work as a pair.
    /// </summary>
    public void OnPauseAnimation()
    {
        if (_characterObjectInfoDic != null)
        {
            Dictionary<string, CSCharacterObjectInfo>.Enumerator enumerator = _characterObjectInfoDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                CSCharacterObjectInfo info = enumerator.Current.Value;
                if (info != null)
                {
                    // Includes the registered object itself, since GetComponentsInChildren also
                    // returns components on the root. Only objects that carry a CSObjectSprite
                    // with a PackedSprite are changed.
                    CSCharacterObjectInfo[] objectInfo = info.transform.GetComponentsInChildren<CSCharacterObjectInfo>();
                    if (objectInfo != null)
                    {
                        for (int i = 0; i < objectInfo.Length; i++)
                        {
                            if (objectInfo[i] != null)
                            {
                                CSObjectSprite objectSprite = (CSObjectSprite)objectInfo[i].gameObject.GetComponent(typeof(CSObjectSprite));
                                if (objectSprite != null)
                                {
                                    PackedSprite sprite = objectSprite.Sprite;

                                    if (sprite != null)
                                    {
                                        sprite.managed = false;
                                        sprite.enabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reverses OnPauseAnimation for every object registered now, including objects added after the
    /// pause. It walks the same root-plus-descendants set and sets managed and enabled back to
    /// true.
    /// </summary>
    public void OnResumeAnimation()
    {
        Dictionary<string, CSCharacterObjectInfo>.Enumerator enumerator = _characterObjectInfoDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            CSCharacterObjectInfo info = enumerator.Current.Value;
            if (info != null)
            {
                CSCharacterObjectInfo[] objectInfo = info.transform.GetComponentsInChildren<CSCharacterObjectInfo>();

                for (int i = 0; i < objectInfo.Length; i++)
                {
                    CSObjectSprite objectSprite = (CSObjectSprite)objectInfo[i].gameObject.GetComponent(typeof(CSObjectSprite));
                    if (objectSprite != null)
                    {
                        PackedSprite sprite = objectSprite.Sprite;

                        if (sprite != null)
                        {
                            sprite.managed = true;
                            sprite.enabled = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles a touch on a map object. A touched object with a CSCharacterObjectInfo becomes the
    /// selection through SetSelectInfo. Otherwise the object's name decides. In a guild agit the
    /// shrine opens the raid rank list. In a jewel dungeon the two portals go through
    /// RequestTouchBuildObject, which checks range first, while the altar calls OnTouchBuild at
    /// once with no distance check. Names are matched with Contains, so any name holding the text
    /// matches.
    /// </summary>
    public void OnTouched(GameObject a_go)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Map Object Touched");
        }

        CSCharacterObjectInfo objectInfo = (CSCharacterObjectInfo)a_go.GetComponent(typeof(CSCharacterObjectInfo));
        if (objectInfo != null)
        {
            CSCharacterObjectInfoManager.Instance.SetSelectInfo(objectInfo);
        }
        else
        {
            if (DungeonManager.Instance.GetCurDungeonType() == DUNGEON_TYPE.GUILD_AGIT)
            {
                // Only members of the guild that owns the current agit may use its buildings;
                // anyone else returns here with no effect.
                long guildID = CSPlayer.Instance.Get_GuildID_Me();
                long curretAgitID = GuildManager.Instance.CurAgitID;
                if (guildID != curretAgitID)
                {
                    return;
                }

                if (a_go.name.Contains("GAgitBld_Shrine_01"))
                {
                    CSRaidInfo.Instance.IsOpenRaidUI = true;
                    CSRaidInfo.Instance.RequestRankList();
                }
            }
            else if (DungeonManager.Instance.GetCurDungeonType() == DUNGEON_TYPE.JEWEL_DUNGEON)
            {
                if (a_go.name.Contains("Portal1_box")) //connect to dungeon 
                {
                    // Both portals store the touched object before calling
                    // RequestTouchBuildObject. That method reads _SelectBuildObj and clears it
                    // only when the touch is carried out.
                    _SelectBuildObj = a_go;
                    RequestTouchBuildObject();
                }
                else if (a_go.name.Contains("Portal2_box"))
                {
                    _SelectBuildObj = a_go;
                    RequestTouchBuildObject();
                }
                else if (a_go.name.Contains("Dungeon_Altar"))
                {
                    _SelectBuildObj = a_go;
                    OnTouchBuild(_SelectBuildObj);
                }
            }
        }
    }

    /// <summary>
    /// Carries out a building touch in a jewel dungeon, keyed by object name. Portal1 looks up
    /// NAT_PORTAL_BACK for the current nation and enters it with 1 as the second argument. Portal2
    /// looks up NAT_PORTAL_NEXT and enters with 0 only when CSUtilManager reports that nation as
    /// openable; otherwise a failure message is shown. The altar shows a message if a raid is
    /// already summoned, and otherwise clears and requests raid info. Outside jewel dungeons
    /// nothing happens.
    /// </summary>
    public void OnTouchBuild(GameObject a_GO)
    {
        if (DungeonManager.Instance.GetCurDungeonType() == DUNGEON_TYPE.JEWEL_DUNGEON)
        {
            if (a_GO.name.Contains("Portal1_box")) //connect to dungeon 
            {
                long curNationTID = DungeonManager.Instance.JewelNationTID;
                long connectNatTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_PORTAL_BACK", curNationTID);
                TSingleton<CSGamePacket>.Instance.RequestEnterJewelDungeon(connectNatTID, 1);
            }
            else if (a_GO.name.Contains("Portal2_box"))
            {
                long curNationTID = DungeonManager.Instance.JewelNationTID;
                long connectNatTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_PORTAL_NEXT", curNationTID);
                bool isOpenNation = TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(connectNatTID);
                if (isOpenNation)
                {
                    TSingleton<CSGamePacket>.Instance.RequestEnterJewelDungeon(connectNatTID, 0);
                }
                else
                {
                    // The failure message takes its numeric arguments from this list. Here it
                    // holds one entry: the NAT_REQ_SPAWN_TROOP_1 value of the nation that can't be
                    // opened yet.
                    long nationTroopTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_REQ_SPAWN_TROOP_1", connectNatTID);
                    List<long> args = new List<long>();
                    args.Add(nationTroopTID);
                    MsgSystem2.Instance.OnMessage("TEXTBOX_DUNGEON_NEXTPORTAL_FAIL", 0, 0, null, args, null);
                }
            }
            else if (a_GO.name.Contains("Dungeon_Altar"))
            {
                // This flag is set whether or not the raid is already summoned. SetSelectInfo sets
                // it the same way for jewel-dungeon portals.
                CSRaidInfo.Instance.IsOpenJewelRaidUI = true;
                long natGID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", DungeonManager.Instance.JewelNationTID);
                bool isSummoned = DungeonManager.Instance.IsSummonRaidByNationGID(natGID);
                if (isSummoned)
                {
                    MsgSystem2.Instance.OnMessage("TEXTBOX_DUNGEON_ALREADY_SUMMONED", 0, 0, null, null, null);
                }
                else
                {
                    CSRaidInfo.Instance.ClearRaidInfo();
                    TSingleton<CSGamePacket>.Instance.RequestRaidInfo(natGID);
                }
            }
        }
    }

    /// <summary>
    /// Deletes the registry entry named spriteKeyName when parentGo has a direct child of that
    /// name. The delete goes by key, so it removes whatever object is registered under that key,
    /// together with its registered children and its label. Only direct children are checked.
    /// </summary>
    public void DetatchChildSprite(GameObject parentGo, string spriteKeyName)
    {
        if (parentGo != null)
        {
            foreach (Transform childTrans in parentGo.transform)
            {
                if (childTrans.gameObject.name == spriteKeyName)
                {
                    CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(spriteKeyName, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Deletes every direct child that carries a CSCharacterObjectInfo, using the child's object
    /// name as the key. This relies on child names matching registry keys, which holds for objects
    /// named by AddSpriteObject, AddSpriteObject2, MakePrefabObjectChild and MakeAnimatedSprite.
    /// DeleteSpriteObject calls this on the object it deletes, so deletion reaches nested
    /// registered objects level by level. A child whose name isn't a key makes DeleteSpriteObject
    /// return false and is not handled here.
    /// </summary>
    public void DetatchAllChildSprite(GameObject parentGo)
    {
        if (parentGo != null)
        {
            foreach (Transform childTrans in parentGo.transform)
            {
                CSCharacterObjectInfo childInfo = (CSCharacterObjectInfo)childTrans.gameObject.GetComponent(typeof(CSCharacterObjectInfo));
                if (childInfo != null)
                {
                    CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(childTrans.gameObject.name, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Returns the object already registered under keyName, if any. Otherwise it instantiates the
    /// prefab at spritePath, makes sure it has a CSObjectSprite, names it keyName, registers it,
    /// and sets its default scale on both axes to the current resolution ratio. An existing entry
    /// must be a CSObjectSprite, because the direct cast throws for any other type. Returns null
    /// when the prefab can't be instantiated.
    /// </summary>
    public CSObjectSprite AddSpriteObject(string spritePath, string keyName, float initScale)
    {
        CSObjectSprite retObject = (CSObjectSprite)FindObjectInfo(keyName);
        if (retObject != null)
        {
            return retObject;
        }

        GameObject spriteObject = (GameObject)TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(spritePath);

        if (spriteObject != null)
        {
            CSObjectSprite objectSprite = (CSObjectSprite)spriteObject.GetComponent(typeof(CSObjectSprite));
            if (objectSprite == null)
            {
                objectSprite = spriteObject.AddComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            }

            // Naming the object after its key lets DetatchChildSprite and DetatchAllChildSprite,
            // which go by object names, find its registry entry.
            spriteObject.name = keyName;

            AddSpriteHashTable(keyName, objectSprite);
            objectSprite.Set_CharacterObjectEventHandler();

            objectSprite.Sprite.DefaultScaleX = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
            objectSprite.Sprite.DefaultScaleY = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();

            return objectSprite;
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("GUIPrefab cannot find. Name : " + spritePath);
            }
        }
        return null;
    }

    /// <summary>
    /// Places go at the resolution-adjusted screen position of PositionInfo.MosPos. A null go is
    /// ignored.
    /// </summary>
    public void UpdateInBattleCmdPosition(GameObject go, SpritePositionInfoMgr.SpritePositionInfo PositionInfo)
    {
        if (go == null)
        {
            return;
        }

        go.transform.position = MainScreenController.Instance.ResoultionPos(PositionInfo.MosPos);
    }

    /// <summary>
    /// Registers an object that already exists under keyName. It adds a CSObjectSprite if missing,
    /// names the object after the key, adds it to the registry and hooks its event handler. Unlike
    /// AddSpriteObject it does no lookup first, so keyName must not be registered yet:
    /// Dictionary.Add throws on a duplicate key.
    /// </summary>
    public CSObjectSprite AddSpriteObject2(GameObject spriteObject, string spriteName, string keyName, CSManagedSpriteMgr.SpriteMGType Type)
    {

        CSObjectSprite objectSprite = (CSObjectSprite)spriteObject.GetComponent(typeof(CSObjectSprite));
        if (objectSprite == null)
        {
            objectSprite = spriteObject.AddComponent(typeof(CSObjectSprite)) as CSObjectSprite;
        }

        spriteObject.name = keyName;

        AddSpriteHashTable(keyName, objectSprite);
        objectSprite.Set_CharacterObjectEventHandler();

        return objectSprite;
    }

    /// <summary>
    /// Prepares the object the same way as AddSpriteObject2 but does not register it.
    /// FindObjectInfo, the delete calls and the pause calls therefore never see it.
    /// </summary>
    public CSObjectSprite AddSpriteBattleMosObject(GameObject spriteObject, string keyName)
    {
        CSObjectSprite objectSprite = (CSObjectSprite)spriteObject.GetComponent(typeof(CSObjectSprite));
        if (objectSprite == null)
        {
            objectSprite = spriteObject.AddComponent(typeof(CSObjectSprite)) as CSObjectSprite;
        }

        spriteObject.name = keyName;

        return objectSprite;
    }

    /// <summary>
    /// Registers info under keyName and moves it under the shared root on layer 10. A null info is
    /// ignored. Dictionary.Add throws if the key is already present, so AddSpriteObject,
    /// MakePrefabObjectChild and MakeAnimatedSprite look up the key first. Assigning
    /// transform.parent keeps the object's world position, rotation and scale, so registration does
    /// not move it on screen.
    /// </summary>
    public void AddSpriteHashTable(string keyName, CSCharacterObjectInfo info)
    {
        if (info == null)
        {
            return;
        }

        if (_characterObjectInfoRoot == null)
        {
            _characterObjectInfoRoot = new GameObject();
            _characterObjectInfoRoot.name = "SGCharacterRoot";
            _characterObjectInfoRoot.layer = LayerMask.NameToLayer("Character");
            // The root and every registered object end up on layer 10.
            _characterObjectInfoRoot.layer = 10;

            //2개의 모션 시스템을 테스트중
            if (GlobalVar.BattleCharacterOption == 1 && TSingleton<CSSceneManager>.Instance.eCurrentScene != eGameScene.LOBBY)
            {
                // In the first motion option, outside the lobby, the root is scaled by the
                // resolution ratio in x and y with z kept at 1; a ratio of 1.5 gives (1.5, 1.5,
                // 1). This happens only when the root is created, so later scene or option changes
                // do not rescale it.
                float worldToScreenRatio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();

                _characterObjectInfoRoot.transform.localScale = new Vector3(worldToScreenRatio, worldToScreenRatio, 1.0f);
            }
        }

        info.gameObject.transform.parent = _characterObjectInfoRoot.transform;
        info.gameObject.layer = 10;

        _characterObjectInfoDic.Add(keyName, info);
    }

    /// <summary>
    /// Returns the entry for keyName, or null for a null key, the key "0" or a missing key. Unlike
    /// FindSpriteObject it does not prune entries whose object was destroyed. Such an entry is
    /// returned as is and compares equal to null under Unity's rules.
    /// </summary>
    public CSCharacterObjectInfo FindObjectInfo(string keyName)
    {
        //요정 박스같은 것은 skynode id로 붙이기 때문에 0 이 올수있다.
        if (keyName != null && keyName != "0")
        {
            if (_characterObjectInfoDic.ContainsKey(keyName))
            {
                return _characterObjectInfoDic[keyName];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the GameObject registered under keyName, using the same null and "0" rules as
    /// FindObjectInfo. An entry that compares equal to null, which is how Unity reports a destroyed
    /// component, is removed from the registry and null is returned. DeleteSpriteObject then
    /// returns false for that key.
    /// </summary>
    public GameObject FindSpriteObject(string keyName)
    {
        //요정 박스같은 것은 skynode id로 붙이기 때문에 0 이 올수있다.
        if (keyName != null && keyName != "0")
        {
            if (_characterObjectInfoDic.ContainsKey(keyName))
            {
                CSCharacterObjectInfo objectInfo = _characterObjectInfoDic[keyName];

                if (objectInfo != null)
                {
                    return objectInfo.gameObject;
                }
                else
                {
                    _characterObjectInfoDic.Remove(keyName);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Deletes the command sprites first, then destroys every remaining registered object and
    /// empties the registry. A player registered under both its sprite key and its account ID is
    /// reached twice in the loop. Name labels from the g1_15 clone pool are not closed here, unlike
    /// in DeleteSpriteObject.
    /// </summary>
    public void DeleteAllSpriteObject()
    {
        // This runs before the loop because each DeleteSpriteObject call removes keys, and the
        // dictionary must not change while the foreach below walks its values.
        ClearBattleCmdSprites();

        foreach (CSCharacterObjectInfo info in _characterObjectInfoDic.Values)
        {
            if (info != null)
            {
                Object.Destroy(info.gameObject);
            }

            if (CSUtils.IsDebug())
            {
                Debug.Log("DeleteAllSpriteObject And Delete " + _characterObjectInfoDic.Keys);
            }
        }
        _characterObjectInfoDic.Clear();
    }

    /// <summary>
    /// Shows or hides every registered object through its own SetActive.
    /// </summary>
    public void ActiveAllSpriteObject(bool isActive)
    {
        foreach (CSCharacterObjectInfo info in _characterObjectInfoDic.Values)
        {
            if (info != null)
            {
                info.SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// Same as ActiveAllSpriteObject, but only for entries whose GetObjectType equals type; all
    /// others keep their state.
    /// </summary>
    public void ActiveAllSpriteMGObject(bool isActive, CSCharacterObjectInfo.ObjectType type)
    {
        foreach (CSCharacterObjectInfo info in _characterObjectInfoDic.Values)
        {
            if (info != null)
            {
                if (info.GetObjectType() == type)
                info.SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// Removes the object under keyName and returns true. Returns false when the key is unknown,
    /// "0", null, or points at a destroyed object. The label from the g1_15 pool is destroyed by
    /// the same key, because the make methods name each label after its sprite's key.
    /// </summary>
    public bool DeleteSpriteObject(string keyName, float delay)
    {
        GameObject gameObject = CSCharacterObjectInfoManager.Instance.FindSpriteObject(keyName);
        
        if (gameObject != null)
        {
            // Children go first, so their keys leave the registry before the parent, and the
            // children with it, are destroyed.
            CSCharacterObjectInfoManager.Instance.DetatchAllChildSprite(gameObject);
                
            _characterObjectInfoDic.Remove(keyName);
            
            // A delay above 0 asks Unity to destroy the object after that many seconds. A delay of
            // 0 or less destroys it at the end of the current frame.
            if (delay > 0)
            {
                Object.Destroy(gameObject, delay);
            }
            else
            {
                Object.Destroy(gameObject);
            }
            gameObject = null;
                
            if (TSingleton<CS2DAssetManager>.Instance.IsClones("g1_15"))
            {
                TSingleton<CS2DAssetManager>.Instance.DestroyClone("g1_15", keyName);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// DeleteSpriteObject never touches _battleCmdSprites, so walking the list while deleting is
    /// allowed. The list is cleared only after every key has been tried, including keys that are
    /// already gone.
    /// </summary>
    public void ClearBattleCmdSprites()
    {
        foreach (string keyName in _battleCmdSprites)
        {
            this.DeleteSpriteObject(keyName, 0);
        }

        _battleCmdSprites.Clear();
    }

    /// <summary>
    /// Adds keyName only once; repeated calls with the same key keep a single entry.
    /// </summary>
    public void AddBattleCmdSprite(string keyName)
    {
        if (_battleCmdSprites.Contains(keyName) == false)
        {
            _battleCmdSprites.Add(keyName);
        }
    }

    /// <summary>
    /// Returns the PackedSprite on go itself, not on its children. Returns null when go is null or
    /// has no PackedSprite.
    /// </summary>
    public PackedSprite GetPackedSprite(GameObject go)
    {
        if (go != null)
        {
            PackedSprite sprite = (PackedSprite)go.GetComponent(typeof(PackedSprite));

            return sprite;
        }

        return null;
    }

    /// <summary>
    /// Instantiates the effect prefab at EffectPath, applies the current sound volume, names it
    /// after its path, places it by pixel coordinates through the camera manager, and hands it to
    /// BattleViewForDesign. The effect is not added to the registry, so the delete and pause calls
    /// here don't reach it. Returns null, with a debug log, when the prefab can't be instantiated.
    /// </summary>
    public GameObject ShowEffect(string EffectPath, int xPos, int yPos, int zPos)
    {
        GameObject effectObject = (GameObject)TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(EffectPath);

        if (effectObject != null)
        {
            CSSoundController.Instance.UpdateSoundVolume(effectObject);

            effectObject.name = EffectPath;

            TSingleton<CSCameraManager>.Instance.SetGOPixelToWorldPos(effectObject, xPos, yPos, zPos);
            
            BattleViewForDesign.Instance.AddEffect(EffectPath, effectObject);

            return effectObject;
        }

        if (CSUtils.IsDebug())
        {
            Debug.Log(EffectPath + " 이펙트 못찾음 ");
        }
        return null;
    }


    /// <summary>
    /// Destroys each direct child of every registered object whose name contains spriteName. The
    /// match is by substring, so "Effect_Select" would remove both selection marks. Deeper
    /// descendants are not searched, and the registry is not updated for any child destroyed here.
    /// </summary>
    public void DetachedAllSprite(string spriteName)
    {
        foreach (CSCharacterObjectInfo info in _characterObjectInfoDic.Values)
        {
            foreach (Transform child in info.transform)
            {
                if (child.name.Contains(spriteName))
                {
                    GameObject.Destroy(child.transform.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Resizes every registered SPRITE object to the current screen scale factors. Each axis is
    /// capped at 1: a factor above 1 gives 1.0 / 1.0 = 1, and a factor at or below 1 is used as it
    /// is. The result is then multiplied by cameraRatio. For example, factors 1.25 and 0.75 with
    /// cameraRatio 0.8 give 1 × 0.8 = 0.8 in x and 0.75 × 0.8 = 0.6 in y.
    /// </summary>
    public void OnResizeAllSprite(float cameraRatio)
    {
        float basicScaleX = 1.0f;
        float basicScaleY = 1.0f;

        float scaleX = MainScreenController.CurScaleFactorX;
        float scaleY = MainScreenController.CurScaleFactorY;

        foreach (CSCharacterObjectInfo info in _characterObjectInfoDic.Values)
        {
            if (info.GetObjectType() == CSCharacterObjectInfo.ObjectType.SPRITE)
            {
                CSObjectSprite objectSprite = info as CSObjectSprite;

                if (objectSprite.Sprite != null)
                {
                    float sx = 1.0f;
                    float sy = 1.0f;

                    if (scaleX > basicScaleX)
                    {
                        sx = 1.0f / basicScaleX;
                    }
                    else
                    {
                        sx = scaleX;
                    }

                    if (scaleY > basicScaleY)
                    {
                        sy = 1.0f / basicScaleY;
                    }
                    else
                    {
                        sy = scaleY;
                    }

                    sx *= cameraRatio;
                    sy *= cameraRatio;

                    objectSprite.Sprite.ReSizeForResolution(sx, sy, false);
                }
            }
        }
    }

    public void Set_JoysticSprite(bool isActive)
    {
    }

    /// <summary>
    /// Attaches selection marks chosen by select type. HIMSELF gets only the green ring; MYTEAM
    /// gets a blue ring and a marker; ANOTHER gets a red ring and a marker. For an NPC-type troop
    /// the red ring is the mob variant, and no marker is added because the second step requires
    /// bGuildMining to be false. 3D objects get nothing. The marks are named Effect_Select_01 and
    /// Effect_Select_02; transform.Find uses these names to prevent duplicates, and
    /// TurnOffSelectEffect uses them to remove the marks.
    /// </summary>
    private void AddEffect_Select(CSCharacterObjectInfo spInfo, SelectType type)
    {
        if (spInfo.GetType() == typeof(CSObject3D))
            return;

        if (spInfo != null)
        {
            bool bGuildMining = false;
            // Looks the troop up by the ID stored on the sprite. A troop whose object type is NPC
            // switches ANOTHER to the mob prefabs below.
            DunTroopsObject DunTroopObj = DungeonManager.Instance.GetDunTroopsObject(spInfo.Par1_fin_troopobj_id);

            if (DunTroopObj != null)
            {
                long troopType = DunTroopObj.GetVarValue((long)NrTSGTroopsData.TSG_Tag.OBJECT_TYPE);
                if(troopType == (long)DungeonMOSType.NPC)
                {
                    bGuildMining = true;
                }
            }
            
            string selectSprite = null; 
            string selectSprite2 = null;

            switch (type)
            {
                case SelectType.HIMSELF:
                    selectSprite = "External/Effect/Battle_EFF/Basic/ch_select_green";
                    break;

                case SelectType.MYTEAM:
                    selectSprite = "External/Effect/Battle_EFF/Basic/ch_select_blue";
                    selectSprite2 = "External/Effect/Battle_EFF/Basic/battle_ui_004";
                    break;

                case SelectType.ANOTHER:
                    if (bGuildMining)
                    {
                        selectSprite = "External/Effect/Battle_EFF/Basic/mob_select_red";
                        selectSprite2 = "External/Effect/Battle_EFF/Basic/battle_ui_005";
                    }
                    else
                    {
                        selectSprite = "External/Effect/Battle_EFF/Basic/ch_select_red";
                        selectSprite2 = "External/Effect/Battle_EFF/Basic/battle_ui_003";
                    }
                    break;
                default:
                    break;
            }

            // In the first motion option the ring sits at local y = 2.8 divided by the resolution
            // ratio, so a ratio of 1.4 gives a height of 2. Otherwise it sits at the origin. In
            // both cases it is turned 90 degrees about x.
            if (selectSprite != null && spInfo.transform.Find("Effect_Select_01") == null)
            {
                GameObject selectSpriteObj = (GameObject)TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(selectSprite);
                selectSpriteObj.name = "Effect_Select_01";
                selectSpriteObj.transform.parent = spInfo.transform;
                if (GlobalVar.BattleCharacterOption == 1)
                {
                    selectSpriteObj.transform.localScale = new Vector3(selectSpriteObj.transform.localScale.x, selectSpriteObj.transform.localScale.y,
                        selectSpriteObj.transform.localScale.y);
                    selectSpriteObj.transform.localPosition = new Vector3(0, 2.8f / TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent(), 0);
                    selectSpriteObj.transform.eulerAngles = new Vector3(90f, 0, 0);
                }
                else
                {
                    selectSpriteObj.transform.localScale = new Vector3(selectSpriteObj.transform.localScale.x, selectSpriteObj.transform.localScale.y,
                        selectSpriteObj.transform.localScale.y);
                    selectSpriteObj.transform.localPosition = Vector3.zero;
                    selectSpriteObj.transform.eulerAngles = new Vector3(90f, 0, 0);
                }
            }

            // The marker's local scale of 5 is set before parenting. Assigning transform.parent
            // keeps world scale, so the marker ends near 5 in world units whatever the parent's
            // scale. It is then raised to local y 5 in the first motion option and to 2 otherwise.
            if (selectSprite2 != null && spInfo.transform.Find("Effect_Select_02") == null && !bGuildMining)
            {
                GameObject greenPickSpriteObj = (GameObject)TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(selectSprite2);
                greenPickSpriteObj.name = "Effect_Select_02";

                if (GlobalVar.BattleCharacterOption == 1)
                {
                    greenPickSpriteObj.transform.localScale = new Vector3(5.0f, 5.0f, 5.0f);
                    greenPickSpriteObj.transform.parent = spInfo.transform;
                    greenPickSpriteObj.transform.localPosition = new Vector3(0, 5.0f, 0);
                }
                else
                {
                    greenPickSpriteObj.transform.localScale = new Vector3(5.0f, 5.0f, 5.0f);
                    greenPickSpriteObj.transform.parent = spInfo.transform;
                    greenPickSpriteObj.transform.localPosition = new Vector3(0, 2.0f, 0);
                }

            }

        }
    }

    /// <summary>
    /// Destroys the two selection marks added by AddEffect_Select if they exist. A null info or
    /// missing marks do nothing.
    /// </summary>
    public void TurnOffSelectEffect(CSCharacterObjectInfo info)
    {
        if (info == null)
        {
            return;
        }

        Transform selectEffect1 = info.transform.Find("Effect_Select_01");
        if (selectEffect1 != null)
        {
            GameObject.Destroy(selectEffect1.gameObject);
        }

        Transform selectEffect2 = info.transform.Find("Effect_Select_02");
        if (selectEffect2 != null)
        {
            GameObject.Destroy(selectEffect2.gameObject);
        }
    }


    /*
     *--------------------------------------------------------
     * 길드전 부장, 길드장,
     *--------------------------------------------------------
     *  
     **/
    #region GUILD WAR ATTACH SPRITE

    private bool CheckAttachSprite(PackedSprite parentSprite, string strTarget)
    {
        // Reports whether parentSprite's object or any active descendant has a PackedSprite whose
        // GameObject is named strTarget. AttachGWarRoleSprite uses this to decide which role flag
        // to remove or add. IsAttachObject does the same search starting from a GameObject.
        if (parentSprite != null)
        {
            Component[] comps = parentSprite.GetComponentsInChildren(typeof(PackedSprite));
            foreach (Component comp in comps)
            {
                PackedSprite sprite = (PackedSprite)comp.GetComponent(typeof(PackedSprite));
                if (sprite.name == strTarget)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Keeps at most one guild-war role flag on a player's sprite, matching the owner's guild role.
    /// No role removes both flags. MASTER removes RoleVice and adds RoleGeneral if missing.
    /// SUBMASTER removes RoleGeneral and adds RoleVice if missing. The role comes from the guild
    /// member record of the troop's owner, and an owner not found there counts as having no role.
    /// Both the parent object and its PackedSprite must exist.
    /// </summary>
    private void AttachGWarRoleSprite(GameObject parentObj, DunTroopsObject dunToopsObj)
    {
        if (parentObj == null)
        {
            return;
        }

        PackedSprite parentSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(parentObj);
        if (parentSprite == null)
        {
            return;
        }

        string spriteName = "RoleGeneral";
        GameObject spriteObject = null;

        long aid = dunToopsObj.GetAID();
        long guildId = CSPlayer.Instance.Get_GuildID(aid);
        GuildMember guildMember = GuildManager.Instance.Find_GuildMember(guildId, aid);

        GWAR_ROLE guildRole = GWAR_ROLE.NONE;
        if (guildMember != null)
        {
            guildRole = guildMember.GetGuildMemberRole();
        }

        if (guildRole == GWAR_ROLE.NONE)
        {
            if (CheckAttachSprite(parentSprite, "RoleGeneral"))
            {
                DeleteAttachSprite(parentObj, "RoleGeneral");
            }

            if (CheckAttachSprite(parentSprite, "RoleVice"))
            {
                DeleteAttachSprite(parentObj, "RoleVice");
            }
        }
        else if(guildRole == GWAR_ROLE.MASTER)
        {
            if (CheckAttachSprite(parentSprite, "RoleVice"))
            {
                DeleteAttachSprite(parentObj, "RoleVice");
            }

            if (CheckAttachSprite(parentSprite, "RoleGeneral") == false)
            {
                spriteObject = (GameObject)TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3dMap_ForScenes/GuildWar/GWarObj/Flag_Role_01");
                spriteName = "RoleGeneral";
            }
        }
        else if (guildRole == GWAR_ROLE.SUBMASTER)
        {
            if (CheckAttachSprite(parentSprite, "RoleGeneral"))
            {
                DeleteAttachSprite(parentObj, "RoleGeneral");
            }

            if (CheckAttachSprite(parentSprite, "RoleVice") == false)
            {
                spriteObject = (GameObject)TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/3dMap_ForScenes/GuildWar/GWarObj/Flag_Role_02");
                spriteName = "RoleVice";
            }
        }
        
        if (spriteObject != null)
        {
            PackedSprite sprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(spriteObject);

            if (sprite != null)
            {
                sprite.PlayAnim("Stand_01");

                // The flag is moved left by half of both widths and up by the difference of the
                // half heights. For a parent 100 wide and 120 high and a flag 20 wide and 40 high,
                // x = -(50 + 10) = -60 and y = 60 - 20 = 40, with z -2.
                float offsetX = -(parentSprite.width / 2.0f + sprite.width / 2.0f);
                float offsetY = parentSprite.height / 2.0f - sprite.height / 2.0f;

                sprite.name = spriteName;
                sprite.transform.parent = parentObj.transform;
                sprite.transform.localPosition = new Vector3(offsetX, offsetY, - 2.0f);
                sprite.StopAnim();

                // The clip depends on the team: Stand_01 for UserA, Stand_02 for every other team.
                if (dunToopsObj.GetMyTeamType() == DungeonTeamType.UserA)
                {
                    sprite.PlayAnim("Stand_01");
                }
                else
                {
                    sprite.PlayAnim("Stand_02");
                }
                    
                // This scale of 1.5 is set after the flag became a child, so it is relative to the
                // parent's scale.
                spriteObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
        }
    }

    /// <summary>
    /// Attaches or removes the aurora on a player troop's sprite in a guild battle. Only troops
    /// whose owner AID is above 0 are handled. An M_INKOWN_FORCE_POINT at or above
    /// DEF_GUILDBATTLE_AURORA_FORCE attaches the aurora; anything lower removes it. The sprite is
    /// found by the troop's SpriteKeyName, and a missing sprite makes both calls do nothing. If the
    /// owner's player info is missing, the aurora is left as it is.
    /// </summary>
    public void OnUpdateGuildBattleAurora(DunTroopsObject a_DunObject)
    {
        long ownerID = 0;
        if (a_DunObject != null)
        {
            if (a_DunObject.GetData((long)NrTSGTroopsData.TSG_Tag.OWNER_AID, out ownerID) == true)
            {
                if (ownerID > 0) //user
                {
                    PlayerInfoManager ownerInfo = CSPlayer.Instance.GetPlayerInfo(ownerID);
                    if (ownerInfo == null)
                    {
                        return;
                    }
                    long ForecePoint = ownerInfo.GetPlayerData(0, (long)Protocol.TAG.M_INKOWN_FORCE_POINT);
                    if (ForecePoint >= CSReadOnly.DEF_GUILDBATTLE_AURORA_FORCE)
                    {
                        AttachAurora(CSCharacterObjectInfoManager.Instance.FindSpriteObject(a_DunObject.SpriteKeyName), a_DunObject);
                    }
                    else
                    {
                        DetachAurora(CSCharacterObjectInfoManager.Instance.FindSpriteObject(a_DunObject.SpriteKeyName), "Aurora");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the guild-battle symbol on a player troop while its GUILD_MONOPOLY_POINT is above 0,
    /// and removes it at 0 or below. Troops without an owner above 0, or without that data, are
    /// left unchanged.
    /// </summary>
    public void OnUpdateGuildBattleSymbol(DunTroopsObject a_DunObject) 
    {
        long ownerID = 0;
        long symbol = 0;
        if (a_DunObject != null)
        {
            if (a_DunObject.GetData((long)NrTSGTroopsData.TSG_Tag.OWNER_AID, out ownerID) == true)
            {
                if (ownerID > 0 && a_DunObject.GetData((long)NrTSGTroopsData.TSG_Tag.GUILD_MONOPOLY_POINT, out symbol) == true) //user
                {
                    if (symbol > 0)
                    {
                        AttachGuildBattleSymbol(CSCharacterObjectInfoManager.Instance.FindSpriteObject(a_DunObject.SpriteKeyName), a_DunObject);
                    }
                    else
                    {
                        DetachGuildBattleSymbol(CSCharacterObjectInfoManager.Instance.FindSpriteObject(a_DunObject.SpriteKeyName), "Symbol");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the aurora on a player troop when the owner's nation has at least one player buff of
    /// type OCCUPY, and removes it otherwise. It is also removed when the owner's player info or
    /// nation is missing. The player builders call this right after setting SpriteKeyName, because
    /// the sprite is found through that key.
    /// </summary>
    public void OnUpdateGuildWarAurora(DunTroopsObject a_DunObject)
    {
        long ownerID = 0;
        if (a_DunObject != null)
        {
            if (a_DunObject.GetData((long)NrTSGTroopsData.TSG_Tag.OWNER_AID, out ownerID) == true) 
            {
                if (ownerID > 0) //user
                {
                    bool auroraEffect = false;
                    PlayerInfoManager player = CSPlayer.Instance.GetPlayerInfo(ownerID);
                    if (player != null)
                    {
                        Nation nation = player.GetMyNation();
                        if (nation != null)
                        {
                            List<long> buffList = nation.GetPlayerBufList();
                            for (int i = 0; i < buffList.Count; i++)
                            {
                                // Each buff's PBUFF_TYPE is read from the PBuff table, and the
                                // loop stops at the first OCCUPY buff.
                                long buffType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", buffList[i]);
                                if (buffType == (long)NATION_PLAYER_BUFF.OCCUPY) //Type 
                                {
                                    auroraEffect = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (auroraEffect)
                    {
                        AttachAurora(CSCharacterObjectInfoManager.Instance.FindSpriteObject(a_DunObject.SpriteKeyName), a_DunObject);
                    }
                    else
                    {
                        DetachAurora(CSCharacterObjectInfoManager.Instance.FindSpriteObject(a_DunObject.SpriteKeyName), "Aurora");
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Adds one "Battle" sign to a parent object, skipping it when an active PackedSprite named
    /// Battle already exists below the parent. The sign goes left by its own width and up by the
    /// parent's height plus its own; a sign 30 wide and 20 high on a parent 80 high goes to (-30,
    /// 100, -3). Without a parent PackedSprite the fixed offset (1.2, 2.5) is used. Its scale of 1
    /// is set before parenting, so it keeps a world scale of 1.
    /// </summary>
    public void AttachBattleSprite(GameObject a_ParentObj, DunTroopsObject a_DunToopsObj)
    {
        if (a_ParentObj != null)
        {
            if (IsAttachObject(a_ParentObj, "Battle"))
            {
                return;
            }

            GameObject go = (GameObject)TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/Object/Etc/World_MAttackable_Sign");

            if (go != null)
            {
                PackedSprite sprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(go);

                if (sprite != null)
                {
                    sprite.PlayAnim("Stand");

                    float posX = 0.0f;
                    float posY = 0.0f;

                    PackedSprite parent = CSCharacterObjectInfoManager.Instance.GetPackedSprite(a_ParentObj);
                    if (parent != null)
                    {
                        posX = ((float)(-sprite.width));
                        posY = ((float)(parent.height + sprite.height));
                    }
                    else
                    {
                        posX = 1.2f;
                        posY = 2.5f;
                    }

                    sprite.name = "Battle";

                    sprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    sprite.transform.parent = a_ParentObj.transform;
                    sprite.transform.localPosition = new Vector3(posX, posY, -3f);
                    sprite.StopAnim();

                    sprite.PlayAnim("Stand");

                    // Troops on the left half of the screen get counter-clockwise winding, the
                    // rest clockwise. On a screen 1280 wide, x 600 gives CCW and x 640 gives CW.
                    // AttachAurora uses the same test.
                    if (a_DunToopsObj != null)
                    {
                        if (a_DunToopsObj.GetCurPos().x < MainScreenController.CurScreen_Width / 2)
                        {
                            sprite.winding = SpriteRoot.WINDING_ORDER.CCW;
                        }
                        else
                        {
                            sprite.winding = SpriteRoot.WINDING_ORDER.CW;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Destroys the first active PackedSprite object named a_SpriteName at or under a_ParentObj and
    /// returns true. Returns false when there is no match. Only one match is removed per call.
    /// </summary>
    public bool DeleteAttachSprite(GameObject a_ParentObj, string a_SpriteName)
    {
        if (a_ParentObj != null)
        {
            Component[] comps = a_ParentObj.GetComponentsInChildren(typeof(PackedSprite));
            foreach (Component comp in comps)
            {
                PackedSprite sprite = (PackedSprite)comp.GetComponent(typeof(PackedSprite));
                if (sprite.name == a_SpriteName)
                {
                    GameObject.Destroy(sprite.gameObject);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Adds one sprite named Aurora at the parent's origin with z -2, unless an active one already
    /// exists. The local scale it has after parenting is multiplied by the resolution ratio, and z
    /// is set to the ratio. A local scale of (2, 2, 1) at ratio 1.5 becomes (3, 3, 1.5). Winding
    /// follows the troop's half of the screen, as in AttachBattleSprite.
    /// </summary>
    private void AttachAurora(GameObject a_ParentObj, DunTroopsObject a_DunToopsObj)
    {
        if (a_ParentObj != null)
        {
            if (IsAttachObject(a_ParentObj, "Aurora"))
            {
                return;
            }

            GameObject go = (GameObject)TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/Object/Etc/Attach_Aurora_01");

            if (go != null)
            {
                PackedSprite sprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(go);

                if (sprite != null)
                {
                    sprite.PlayAnim("Stand");

                    float posX = 0.0f;
                    float posY = 0.0f;

                    float ratio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                    sprite.name = "Aurora";
                    sprite.transform.parent = a_ParentObj.transform;
                    sprite.transform.localPosition = new Vector3(posX, posY , -2.0f);
                    sprite.transform.localScale = new Vector3(sprite.transform.localScale.x * ratio, sprite.transform.localScale.y*ratio, ratio);
                    

                    sprite.StopAnim();

                    sprite.PlayAnim("Stand");

                    if (a_DunToopsObj != null)
                    {
                        if (a_DunToopsObj.GetCurPos().x < MainScreenController.CurScreen_Width / 2)
                        {
                            sprite.winding = SpriteRoot.WINDING_ORDER.CCW;
                        }
                        else
                        {
                            sprite.winding = SpriteRoot.WINDING_ORDER.CW;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same search and single delete as DeleteAttachSprite; the aurora updates call it with the
    /// name Aurora.
    /// </summary>
    private bool DetachAurora(GameObject a_ParentObj, string a_SpriteName)
    {
        if (a_ParentObj != null)
        {
            Component[] comps = a_ParentObj.GetComponentsInChildren(typeof(PackedSprite));
            foreach (Component comp in comps)
            {
                PackedSprite sprite = (PackedSprite)comp.GetComponent(typeof(PackedSprite));
                if (sprite.name == a_SpriteName)
                {
                    GameObject.Destroy(sprite.gameObject);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Adds the object named Symbol under a parent that has a PackedSprite, unless an active
    /// transform with that name already exists below it. Offset and size shrink as the resolution
    /// ratio grows: at ratio 2 the symbol goes to (8, 16, -4) with scale (40, 40, 0).
    /// </summary>
    private void AttachGuildBattleSymbol(GameObject a_ParentObj, DunTroopsObject a_DunToopsObj)
    {
        if (a_ParentObj != null)
        {
            PackedSprite parentSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(a_ParentObj);
            if (parentSprite != null)
            {
                // 3D모델인 경우, 코드 검색을 활용
                Transform[] objTrans = parentSprite.GetComponentsInChildren<Transform>();
                for (int i = 0; i < objTrans.Length; ++i)
                {
                    if (objTrans[i].name.Equals("Symbol"))
                    {
                        return;
                    }
                }

                GameObject go = (GameObject)TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>("External/Object/Etc/Attach_Symbol_02");

                if (go != null)
                {
                    float ratio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                    go.name = "Symbol";
                    go.transform.parent = a_ParentObj.transform;
                    go.transform.localPosition = new Vector3(16 / ratio, 32 / ratio, -4f);
                    go.transform.localScale = new Vector3(80 / ratio, 80 / ratio, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Destroys the first active transform named a_SpriteName under the parent and returns true.
    /// Returns false when the parent, its PackedSprite or a match is missing.
    /// </summary>
    private bool DetachGuildBattleSymbol(GameObject a_ParentObj, string a_SpriteName)
    {
        if (a_ParentObj != null)
        {
            PackedSprite parentSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(a_ParentObj);
            if (parentSprite != null)
            {
                // 3D모델인 경우, 코드 검색을 활용
                Transform[] objTrans = parentSprite.GetComponentsInChildren<Transform>();
                for (int i = 0; i < objTrans.Length; ++i)
                {
                    if (a_SpriteName.Equals(objTrans[i].name))
                    {
                        GameObject.Destroy(objTrans[i].gameObject);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same check as CheckAttachSprite, but starting from a GameObject. parentObj must not be null;
    /// AttachBattleSprite and AttachAurora check it before calling.
    /// </summary>
    private bool IsAttachObject(GameObject parentObj, string strTarget)
    {
        Component[] comps = parentObj.GetComponentsInChildren(typeof(PackedSprite));
        foreach (Component comp in comps)
        {
            PackedSprite sprite = (PackedSprite)comp.GetComponent(typeof(PackedSprite));
            if (sprite.name == strTarget)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region Dunjeon New Define Code

    /// <summary>
    /// Chooses the builder for one troop record. A PORTAL whose FIN_TROOPOBJ_NID equals TYPE_RAID
    /// becomes the 3D raid boss. Other portals, and troops with no owner AID above 0, become troop
    /// sprites; owned troops become player objects. GlobalVar.BattleCharacterOption 1 picks the
    /// managed-sprite builders and any other value picks the SHime builders. The SHime troop
    /// builder hands paths outside its folder back to the managed-sprite builder.
    /// </summary>
    public void Make_CharacterObject(DunTroopsObject dunTroopsObject, DUNGEON_TYPE dunType)
    {
        long dunObjType;
        dunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.OBJECT_TYPE, out dunObjType);

        if ((int)dunObjType == (int)DungeonMOSType.PORTAL)
        {
            // For portals FIN_TROOPOBJ_NID holds a selection type, and only TYPE_RAID leads to the
            // raid boss.
            long raidVarVal = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_NID);
            if (raidVarVal == (long)EN_SELECT_TYPE.TYPE_RAID)
            {
                MakeRaidBoss(dunTroopsObject);

                if (CSUtils.IsDebug())
                {
                    Debug.Log("RaidBoss Called ");
                }
            }
            else
            {
                if (GlobalVar.BattleCharacterOption == 1)
                {
                    MakeDunTroopSpriteObject(dunTroopsObject, dunType);
                }
                else
                {
                    MakeDunTroopHimeSpriteObject(dunTroopsObject, dunType);
                }
            }
        }
        else
        {
            long ownerAid = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.OWNER_AID);

            if (ownerAid > 0)
            {
                if (GlobalVar.BattleCharacterOption == 1)
                {
                    MakePlayerObjectInDungeon(dunTroopsObject, dunType);
                }
                else
                {
                    MakePlayerHimeObjectInDungeon(dunTroopsObject, dunType);
                }
            }
            else
            {
                if (GlobalVar.BattleCharacterOption == 1)
                {
                    MakeDunTroopSpriteObject(dunTroopsObject, dunType);
                }
                else
                {
                    MakeDunTroopHimeSpriteObject(dunTroopsObject, dunType);
                }
            }
        }
    }

    /// <summary>
    /// Builds or reuses the 3D raid boss for a troop with a positive FIN_TROOPOBJ_ID, keyed
    /// "RaidBoss" plus that ID, and returns its GameObject. Returns null when the ID is 0 or less
    /// or the model can't be made. It stores the key in SpriteKeyName and the FIN_TROOPOBJ_NID
    /// status in Par2, and sizes the model by the VAR_TAG_3 level. A trigger BoxCollider is added
    /// only when the prefab has none.
    /// </summary>
    public GameObject MakeRaidBoss(DunTroopsObject dunTroopsObject)
    {
        long finTroopObjID = 0;
        dunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_ID, out finTroopObjID);

        if (finTroopObjID > 0)
        {
            string baseSpritePath = "External/Object/3DModel/Raid_01";
            string strKey = "RaidBoss" + finTroopObjID.ToString();

            // If the key is already registered with an entry that isn't a CSObject3D, the as-cast
            // gives null and the method returns null.
            CSObject3D raidBossObj = MakePrefabObjectChild(baseSpritePath, strKey) as CSObject3D;

            if (raidBossObj == null)
            {
                return null;
            }

            dunTroopsObject.SpriteKeyName = strKey;

            long raidStatus;
            dunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_NID, out raidStatus);

            long raidLevel;
            dunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.VAR_TAG_3, out raidLevel);

            Vector3 spContainerPos = dunTroopsObject.GetCurPos();

            GameObject raidBossObject = raidBossObj.gameObject;

            raidBossObj.SPType = SpriteObjectType.SPOT_DungeonTObj;
            raidBossObj.Par1_fin_troopobj_id = finTroopObjID;
            raidBossObj.Par2 = raidStatus;

            raidBossObject.transform.localScale = GetRaidBossScale(raidLevel);
            raidBossObject.transform.localRotation = new Quaternion(0, -180, 0, 0);

            BoxCollider collider = (BoxCollider)raidBossObject.GetComponent(typeof(BoxCollider));

            if (collider == null)
            {
                collider = (BoxCollider)raidBossObject.AddComponent(typeof(BoxCollider));
                collider.isTrigger = true;
            }

            long isObjectDeleted;
            dunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.DIE, out isObjectDeleted);

            // A DIE value of 1 places the boss at z 0, fades it out, plays Dead_01 and a sound.
            // Any other value places it at z -3 and fades it in.
            if (isObjectDeleted == 1)
            {
                raidBossObject.transform.position = new Vector3(spContainerPos.x, spContainerPos.y, 0f);
                raidBossObj.FadeOut();
                raidBossObj.PlayAnim("Dead_01");

                TSingleton<CSSoundManager>.Instance.OnPlaySoundUIDirection("External/Sound/UI2/g_combine_success", false);
            }
            else
            {
                raidBossObject.transform.position = new Vector3(spContainerPos.x, spContainerPos.y, -3f);
                raidBossObj.FadeIn();
            }

            return raidBossObject;
        }
        return null;
    }

    /// <summary>
    /// Returns the entry already registered under strKey. Otherwise it instantiates the prefab at
    /// path, names it strKey, adds a CSObject3D, hooks its events and registers it. Returns null
    /// when the prefab can't be instantiated. Looking up first keeps AddSpriteHashTable from
    /// receiving a duplicate key.
    /// </summary>
    public CSCharacterObjectInfo MakePrefabObjectChild(string path, string strKey)
    {
        CSCharacterObjectInfo info = CSCharacterObjectInfoManager.Instance.FindObjectInfo(strKey);
        if (info == null)
        {
            GameObject MManager = (GameObject)TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(path);

            if (MManager != null)
            {
                MManager.name = strKey;

                info = (CSObject3D)MManager.AddComponent(typeof(CSObject3D));
                info.Set_CharacterObjectEventHandler();

                CSCharacterObjectInfoManager.Instance.AddSpriteHashTable(strKey, info);
            }
        }

        return info;
    }

    private Vector3 GetRaidBossScale(long level)
    {
        // scale = min(20 / ratio + (level - 1), 70 / ratio). At ratio 2 and level 5 this is min(10 +
        // 4, 35) = 14. At ratio 1 the cap of 70 is reached at level 51. Z stays 1.5 at every
        // level.
        float scale = System.Math.Min((20.0f / (float)(TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent())) + (level - 1), (70f / (float)(TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent())));
        return new Vector3(scale, scale, 1.5f);
    }

    /// <summary>
    /// Builds the managed sprite for a non-player troop and returns its GameObject. Returns null
    /// when FIN_TROOPOBJ_ID is 0 or less or the sprite manager returns nothing. The key is the
    /// sprite path plus "_" plus the troop ID, stored in SpriteKeyName before creation. After
    /// scaling by dungeon and object type, the sprite is moved to the troop's position, tagged with
    /// its troop IDs, marked when it is the player's own troop, and given a name label.
    /// </summary>
    public GameObject MakeDunTroopSpriteObject(DunTroopsObject dunTroopsObject, DUNGEON_TYPE dunType)
    {
        long finTroopObjID = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_ID);
        long ownerAid = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.OWNER_AID);
        long finTroopObjNID = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_NID);
        long tposTID = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.TPOS_TID);
        long finTroopObjType = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.OBJECT_TYPE);

        if (finTroopObjID <= 0)
        {
            return null;
        }

        string baseSpritePath = GetDunTroopsPath(dunTroopsObject);

        dunTroopsObject.SpriteKeyName = GetSpriteKeyName(baseSpritePath, finTroopObjID);

        // ITEM troops are only logged here; their scale is set below according to the dungeon
        // type.
        if (finTroopObjType == (long)DungeonMOSType.ITEM)
        {
            Debug.Log("Dun_ObjectType: " + finTroopObjType);
        }

        Vector3 spContainerPos = dunTroopsObject.GetCurPos();

        CSObjectSprite objectSprite = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(
            baseSpritePath,
            CSManagedSpriteMgr.SpriteMGType.SpriteMG_Dun,
            dunTroopsObject.SpriteKeyName
            );

        if (objectSprite == null)
        {
            return null;
        }

        //던전 타입에 따라, 기본 스케일을 처리..
        if (dunType == DUNGEON_TYPE.GUILD_BATTLE)
        {
            // In a guild battle a SYMBOL gets the ratio scale and is then quartered, and an ITEM
            // gets the ratio scale. An NPC is anchored by texture offset and ends at local scale
            // 0.5, as does any other type. Assigning localScale after SetScale fixes the
            // transform's final scale.
            if (finTroopObjType == (long)DungeonMOSType.SYMBOL)
            {
                float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                objectSprite.SetScale(objectScale);
                objectSprite.gameObject.transform.localScale /= 4;
            }
            else if (finTroopObjType == (long)DungeonMOSType.ITEM)
            {
                float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                objectSprite.SetScale(objectScale);
            }
            else if (finTroopObjType == (long)DungeonMOSType.NPC)
            {
                objectSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET);
                {
                    float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                    Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                    objectSprite.SetScale(objectScale);
                    objectSprite.gameObject.transform.localScale = Vector3.one * 0.5f;
                }
            }
            else
            {
                objectSprite.gameObject.transform.localScale = Vector3.one * 0.5f;
            }
        }
        else if (dunType == DUNGEON_TYPE.JEWEL_DUNGEON)
        {
            // In a jewel dungeon an NPC ends at 0.8 and a PORTAL keeps the ratio scale. Other
            // types get no anchor or scale change here.
            if (finTroopObjType == (long)DungeonMOSType.NPC)
            {
                objectSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET);
                {
                    float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                    Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                    objectSprite.SetScale(objectScale);
                    objectSprite.gameObject.transform.localScale = Vector3.one * 0.8f;
                }
            }
            else if (finTroopObjType == (long)DungeonMOSType.PORTAL)
            {
                objectSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET);
                {
                    float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                    Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                    objectSprite.SetScale(objectScale);
                }
            }
        }
        else if (dunType == DUNGEON_TYPE.GUILD_WAR)
        {
            if (finTroopObjType == (long)DungeonMOSType.ITEM)
            {
                objectSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
                {
                    float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                    Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                    objectSprite.SetScale(objectScale);
                }
            }
            else if (finTroopObjType == (long)DungeonMOSType.NPC)
            {
                objectSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
                {
                    float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                    Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                    objectSprite.SetScale(objectScale);

                    // A guild-war NPC's size depends on its TPOS_TID. Attackers that
                    // CheckTypeOfGWarTroopsAttacker accepts are multiplied by 0.9, other attackers
                    // by 0.8, supply troops by 0.57 and all others by 0.6. The factor applies to
                    // whatever local scale SetScale left, so a scale of 1 becomes 0.57 for a
                    // supply troop.
                    if (dunTroopsObject.CheckGWarTroopsAttacker(tposTID))
                    {
                        if (dunTroopsObject.CheckTypeOfGWarTroopsAttacker(tposTID))
                        {
                            objectSprite.gameObject.transform.localScale *= 0.9f;
                        }
                        else
                        {
                            objectSprite.gameObject.transform.localScale *= 0.8f;
                        }
                    }
                    else if (dunTroopsObject.CheckGWarTroopsSupply(tposTID))
                    {
                        objectSprite.gameObject.transform.localScale *= 0.57f;
                    }
                    else
                    {
                        objectSprite.gameObject.transform.localScale *= 0.6f;
                    }
                }
            }
            else
            {
                objectSprite.gameObject.transform.localScale = Vector3.one * 0.5f;
            }
        }
        else
        {
            // Any other dungeon type anchors at bottom center and ends at 0.7.
            objectSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
            {
                float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                objectSprite.SetScale(objectScale);

                objectSprite.gameObject.transform.localScale = Vector3.one * 0.7f;
            }
        }

        // The position is set after scaling, in world space, from the troop's current position.
        objectSprite.gameObject.transform.position = spContainerPos;

        objectSprite.SPType = SpriteObjectType.SPOT_DungeonTObj;
        objectSprite.Par1_fin_troopobj_id = finTroopObjID;
        objectSprite.Par2 = finTroopObjNID;

        // Only the player's own troop gets a selection mark at creation; other troops get one
        // later through SetSelectInfo.
        SelectType selectType = SelectType.DEFAULT;

        if (DungeonManager.Instance.PlayerTOID == finTroopObjID)
        {
            selectType = SelectType.HIMSELF;
        }
        else
        {
            selectType = SelectType.ANOTHER;
        }

        if (selectType == SelectType.HIMSELF)
        {
            AddEffect_Select(objectSprite, selectType);
        }

        if (dunType == DUNGEON_TYPE.MONSTER_LEVEL)
        {
            if (objectSprite.gameObject.transform.position.x > 0) //left0 right1
            {
                objectSprite.gameObject.transform.localRotation = new Quaternion(0, 180, 0, 0);
            }
        }

        // Marks the troop record as built. This is reached only after the sprite exists; the early
        // returns above leave it unset.
        dunTroopsObject.IsCreateObject = true;

        long raidStatus;
        dunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.VAR_TAG_2, out raidStatus);
        // A VAR_TAG_2 value of 3 marks a dead troop, which is shown with Dead_01 right away.
        if (raidStatus == 3) //DIE
        {
            objectSprite.PlayAnim("Dead_01");
        }

        // Symbols, items and portals get no name label. In a guild war the label shows "N_" plus
        // the caller's player name and is skipped when the caller AID is 0 or less. Elsewhere it
        // shows the TPOS_STRING name of the position. An empty name also skips the label.
        if (finTroopObjType != (long)DungeonMOSType.SYMBOL &&
            finTroopObjType != (long)DungeonMOSType.ITEM &&
            finTroopObjType != (long)DungeonMOSType.PORTAL)
        {
            string troopName = string.Empty;

            if (dunType != DUNGEON_TYPE.GUILD_WAR)
            {
                troopName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", tposTID);
            }
            else
            {
                long callerAid;

                dunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_CALLER_AID, out callerAid);

                if (callerAid > 0)
                {
                    UnityEngine.Debug.Log("_FIN_TROOPOBJ_CALLER_AID: " + callerAid);
                    troopName = "N_" + CSUsersInfo.Instance.GetPlayerName(callerAid);
                }
            }

            if (string.IsNullOrEmpty(troopName) == false)
            {
                // The label comes from the g1_15 clone pool, is parented to the second UI root,
                // and is named after SpriteKeyName. DeleteSpriteObject destroys it by that name.
                GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone("g1_15");

                if (go != null)
                {
                    go.transform.parent = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
                    go.transform.localScale = Vector3.one;
                    go.name = dunTroopsObject.SpriteKeyName;

                    CSG1_15 nameLabel = go.GetComponent<CSG1_15>();
                    nameLabel.SetDunTroopsObj(dunTroopsObject);
                    nameLabel.Set_Name(selectType, objectSprite.transform.position, troopName);
                    objectSprite.Add_UI_Label(nameLabel);
                }
            }
        }

        return objectSprite.gameObject;
    }

    /// <summary>
    /// SHime version of MakeDunTroopSpriteObject. Paths without "SHime_2DCharacter" are passed to
    /// MakeDunTroopSpriteObject, which resolves the path again. NPCs and portals become
    /// CSAnimatedSprite objects with a base scale of 15 and type factors. Other types use the
    /// managed sprite and nearly the same scale table, except that guild-war items get no anchor
    /// change.
    /// </summary>
    public GameObject MakeDunTroopHimeSpriteObject(DunTroopsObject dunTroopsObject, DUNGEON_TYPE dunType)
    {
        long finTroopObjID = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_ID);
        long ownerAid = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.OWNER_AID);
        long finTroopObjNID = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_NID);
        long tposTID = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.TPOS_TID);
        long finTroopObjType = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.OBJECT_TYPE);

        if (finTroopObjID <= 0)
        {
            return null;
        }

        string baseSpritePath = GetDunTroopsPath(dunTroopsObject);

        // A troop without a sprite path is not built.
        if (baseSpritePath == null)
        {
            return null;
        }

        if (baseSpritePath.Contains("SHime_2DCharacter") == false)
        {
            return this.MakeDunTroopSpriteObject(dunTroopsObject, dunType);
        }

        dunTroopsObject.SpriteKeyName = GetSpriteKeyName(baseSpritePath, finTroopObjID);

        Vector3 spContainerPos = dunTroopsObject.GetCurPos();

        CSCharacterObjectInfo spriteInfo = null;

        if (finTroopObjType == (long)DungeonMOSType.NPC || finTroopObjType == (long)DungeonMOSType.PORTAL)
        {
            // If an entry of another type is already registered under this key, the as-cast gives
            // null and the method returns null.
            spriteInfo = MakeAnimatedSprite(baseSpritePath, dunTroopsObject.SpriteKeyName) as CSAnimatedSprite;
            if (spriteInfo == null)
            {
                return null;
            }

            // Base scale 15, then 0.5 in a guild battle, 0.8 in a jewel dungeon or the guild-war
            // factors, and a portal doubles the result. A jewel-dungeon portal ends at 15 × 0.8 ×
            // 2 = 24, and a guild-war supply NPC at 15 × 0.57 = 8.55.
            Transform parentTransform = spriteInfo.transform;
            parentTransform.localScale = new Vector3(15, 15, 15);

            if (dunType == DUNGEON_TYPE.GUILD_BATTLE)
            {
                parentTransform.localScale = parentTransform.localScale * 0.5f;
            }
            else if (dunType == DUNGEON_TYPE.JEWEL_DUNGEON)
            {
                parentTransform.localScale = parentTransform.localScale * 0.8f;
            }
            else if (dunType == DUNGEON_TYPE.GUILD_WAR)
            {
                long gwarTposTID;
                dunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.TPOS_TID, out gwarTposTID);
                if (dunTroopsObject.CheckGWarTroopsAttacker(gwarTposTID))
                {
                    if (dunTroopsObject.CheckTypeOfGWarTroopsAttacker(gwarTposTID))
                    {
                        parentTransform.localScale *= 0.9f;
                    }
                    else
                    {
                        parentTransform.localScale *= 0.8f;
                    }
                }
                else if (dunTroopsObject.CheckGWarTroopsSupply(gwarTposTID))
                {
                    parentTransform.localScale *= 0.57f;
                }
                else
                {
                    parentTransform.localScale *= 0.6f;
                }
            }

            if (finTroopObjType == (long)DungeonMOSType.PORTAL)
            {
                parentTransform.localScale = parentTransform.localScale * 2;
            }
        }
        else
        {
            spriteInfo = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(
                baseSpritePath,
                CSManagedSpriteMgr.SpriteMGType.SpriteMG_Dun,
                dunTroopsObject.SpriteKeyName
                );

            if (spriteInfo == null)
            {
                return null;
            }
            CSObjectSprite objectSprite = spriteInfo as CSObjectSprite;

            if (dunType == DUNGEON_TYPE.GUILD_BATTLE)
            {
                if (finTroopObjType == (long)DungeonMOSType.SYMBOL)
                {
                    float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                    Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                    objectSprite.SetScale(objectScale);
                    objectSprite.gameObject.transform.localScale /= 4;
                }
                else if (finTroopObjType == (long)DungeonMOSType.ITEM)
                {
                    float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                    Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                    objectSprite.SetScale(objectScale);
                }
                else
                {
                    objectSprite.gameObject.transform.localScale = Vector3.one * 0.5f;
                }
            }
            else if (dunType == DUNGEON_TYPE.JEWEL_DUNGEON)
            {
                if (finTroopObjType == (long)DungeonMOSType.NPC)
                {
                    objectSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET);
                    {
                        float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                        Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                        objectSprite.SetScale(objectScale);
                        objectSprite.gameObject.transform.localScale = Vector3.one * 0.8f;
                    }
                }
                else if (finTroopObjType == (long)DungeonMOSType.PORTAL)
                {
                    objectSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET);
                    {
                        float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                        Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                        objectSprite.SetScale(objectScale);
                    }
                }
            }
            else if (dunType == DUNGEON_TYPE.GUILD_WAR)
            {
                if (finTroopObjType == (long)DungeonMOSType.ITEM)
                {
                    {
                        float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                        Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                        objectSprite.SetScale(objectScale);
                    }
                }
                else
                {
                    objectSprite.gameObject.transform.localScale = Vector3.one * 0.5f;
                }
            }
            else
            {
                objectSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
                {
                    float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                    Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                    objectSprite.SetScale(objectScale);

                    objectSprite.gameObject.transform.localScale = Vector3.one * 0.7f;
                }
            }
        }

        spriteInfo.gameObject.transform.position = spContainerPos;

        spriteInfo.SPType = SpriteObjectType.SPOT_DungeonTObj;
        spriteInfo.Par1_fin_troopobj_id = finTroopObjID;
        spriteInfo.Par2 = finTroopObjNID;

        SelectType selectType = SelectType.DEFAULT;
        if (DungeonManager.Instance.PlayerTOID == finTroopObjID)
        {
            selectType = SelectType.HIMSELF;
        }
        else
        {
            selectType = SelectType.ANOTHER;
        }

        if (selectType == SelectType.HIMSELF)
        {
            AddEffect_Select(spriteInfo, selectType);
        }

        if (dunType == DUNGEON_TYPE.MONSTER_LEVEL)
        {
            if (spriteInfo.gameObject.transform.position.x > 0) //left0 right1
            {
                spriteInfo.gameObject.transform.localRotation = new Quaternion(0, 180, 0, 0);
            }
        }

        dunTroopsObject.IsCreateObject = true;

        long raidStatus;
        dunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.VAR_TAG_2, out raidStatus);
        if (raidStatus == 3) //DIE
        {
            spriteInfo.PlayAnim("Dead_01");
        }

        // Unlike the managed-sprite builder, this one makes no label at all in a guild war.
        // Elsewhere the label shows the TPOS_STRING name with no check for an empty name.
        if (dunType != DUNGEON_TYPE.GUILD_WAR &&
            finTroopObjType != (long)DungeonMOSType.SYMBOL &&
            finTroopObjType != (long)DungeonMOSType.ITEM &&
            finTroopObjType != (long)DungeonMOSType.PORTAL)
        {
            GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone("g1_15");

            if (go != null)
            {
                go.transform.parent = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
                go.transform.localScale = Vector3.one;
                go.name = dunTroopsObject.SpriteKeyName;

                CSG1_15 nameLabel = go.GetComponent<CSG1_15>();
                nameLabel.SetDunTroopsObj(dunTroopsObject);
                nameLabel.Set_Name(selectType, spriteInfo.transform.position, CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", tposTID));
                spriteInfo.Add_UI_Label(nameLabel);
            }
        }

        return spriteInfo.gameObject;
    }

    /// <summary>
    /// Builds the registry key as path, underscore and ID. For example,
    /// "External/Object/Etc/GuildBattle_Object" with ID 42 gives
    /// "External/Object/Etc/GuildBattle_Object_42".
    /// </summary>
    public string GetSpriteKeyName(string spritePath, long keyID)
    {
        return spritePath + "_" + keyID.ToString();
    }

    /// <summary>
    /// Picks the path rule from the current dungeon type, not from a parameter. Guild wars use
    /// GetGwarTroopsPath; every other type, NORMAL included, uses GetNormalDunTroopsPath.
    /// </summary>
    public string GetDunTroopsPath(DunTroopsObject dunTObject)
    {
        DUNGEON_TYPE currentDunType = DungeonManager.Instance.GetCurDungeonType();

        if (currentDunType == DUNGEON_TYPE.NORMAL)
        {
            return GetNormalDunTroopsPath(dunTObject);
        }
        else if (currentDunType == DUNGEON_TYPE.GUILD_WAR)
        {
            return GetGwarTroopsPath(dunTObject);
        }
        else
        {
            return GetNormalDunTroopsPath(dunTObject);
        }
    }

    /// <summary>
    /// Resolves a troop's resource path outside guild wars. An unowned troop with a negative
    /// FIN_TROOPOBJ_NID is a shield whose path comes from the dungeon's DG_SHIELD_SP_PATH; UserB
    /// adds "_R" and other teams get null, which the SHime builder treats as nothing to build. A
    /// SYMBOL with TPOS_TID 10 and an ITEM with TPOS_TID 11 have fixed objects. NPCs and portals
    /// use TPOS_SPR under the SHime folder. Everything else, other symbols and items included, gets
    /// MOS_2001.
    /// </summary>
    private string GetNormalDunTroopsPath(DunTroopsObject dunTObject)
    {
        long owerAid = 0;
        dunTObject.GetData((long)NrTSGTroopsData.TSG_Tag.OWNER_AID, out owerAid);
        if (owerAid <= 0)
        {
            DungeonTeamType myTeamType = dunTObject.GetMyTeamType();
            long FIN_TROOPOBJ_NID = 0;
            dunTObject.GetData((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_NID, out FIN_TROOPOBJ_NID);
            if (FIN_TROOPOBJ_NID < 0)
            {
                long dunOID = dunTObject.OwnerDunTeam.OwnerDungeon.GetDunOID();
                string shiledPath = "External/SpriteCharacter/2DCharacter/" + CSVDataParser.Instance.GetCSVData("Dungeon", "DG_SHIELD_SP_PATH", dunOID);
                if (myTeamType == DungeonTeamType.UserA)
                    return shiledPath;
                else if (myTeamType == DungeonTeamType.UserB)
                    return shiledPath + "_R";
                else if (myTeamType == DungeonTeamType.NPC1)
                    return null;
                else
                    return null;
            }
        }

        long tposTID = 0;
        dunTObject.GetData((long)NrTSGTroopsData.TSG_Tag.TPOS_TID, out tposTID);

        long objType = dunTObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.OBJECT_TYPE);

        if (objType == (long)DungeonMOSType.SYMBOL)
        {
            if (tposTID == 10)
            {
                return "External/Object/Etc/GuildBattle_Object";
            }
        }
        else if (objType == (long)DungeonMOSType.ITEM)
        {
            if (tposTID == 11)
            {
                return "External/Object/Etc/GuildBattle_Object_2";
            }
        }
        else if (objType == (long)DungeonMOSType.NPC)
        {
            string spritePath = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", tposTID);
            return "External/SpriteCharacter/SHime_2DCharacter/" + spritePath;
        }
        else if (objType == (long)DungeonMOSType.PORTAL)
        {
            string spritePath = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", tposTID);
            return "External/SpriteCharacter/SHime_2DCharacter/" + spritePath;
        }
        
        long Mos_Type = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", tposTID);
        if (Mos_Type > (long)dunMosType.DUNG_MOS_TYPE_NORMAL)
        {
            return "External/SpriteCharacter/2DCharacter/MOS_2001";
        }

        return "External/SpriteCharacter/2DCharacter/MOS_2001";    
    }

    /// <summary>
    /// Resolves paths in a guild war. For team UserA, an NPC with a positive FIN_TROOPOBJ_NID uses
    /// its TPOS_SPR name. For other teams MOS_446 maps to MOS_447, MOS_448 to MOS_449, and any
    /// other name to MOS_451. An NPC with an NID of 0 or less is a shield, handled as in
    /// GetNormalDunTroopsPath. ITEMs use GWAR_OBJ_SPIPATH_I under the guild-war map folder. Any
    /// other type returns the bare 2DCharacter folder, since spritePath stays empty.
    /// </summary>
    private string GetGwarTroopsPath(DunTroopsObject dunTObject)
    {
        string spritePath = string.Empty;
        string baseSpritePath = "External/SpriteCharacter/2DCharacter/";
        
        long objType;
        dunTObject.GetData((long)NrTSGTroopsData.TSG_Tag.OBJECT_TYPE, out objType);

        long tposTID;
        dunTObject.GetData((long)NrTSGTroopsData.TSG_Tag.TPOS_TID, out tposTID);

        if (objType == (long)DungeonMOSType.NPC)
        {
            long finTroopObjNID = 0;
            dunTObject.GetData((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_NID, out finTroopObjNID);

            DungeonTeamType myTeamType = dunTObject.GetMyTeamType();
            if (finTroopObjNID > 0)
            {
                if (myTeamType == DungeonTeamType.UserA)
                {
                    spritePath = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", tposTID);
                }
                else
                {
                    string tempPath = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", tposTID);
                    if (tempPath == "MOS_446")
                    {
                        spritePath = "MOS_447";
                    }
                    else if (tempPath == "MOS_448")
                    {
                        spritePath = "MOS_449";
                    }
                    else
                    {
                        spritePath = "MOS_451";
                    }
                }
                
                return baseSpritePath + spritePath;
            }
            else
            {
                long dunOID = dunTObject.OwnerDunTeam.OwnerDungeon.GetDunOID();

                string shiledPath = CSVDataParser.Instance.GetCSVData("Dungeon", "DG_SHIELD_SP_PATH", dunOID);

                if (myTeamType == DungeonTeamType.UserA)
                    spritePath = shiledPath;
                else if (myTeamType == DungeonTeamType.UserB)
                    spritePath = shiledPath + "_R";
                else if (myTeamType == DungeonTeamType.NPC1)
                    return null;
                else
                    return null;
            }
        }
        else if (objType == (long)DungeonMOSType.ITEM)
        {
            baseSpritePath = "External/3DMap_ForScenes/GuildWar/";
            spritePath = CSVDataParser.Instance.GetCSVData("GWar", "GWAR_OBJ_SPIPATH_I", tposTID);
        }

        return baseSpritePath + spritePath;
    }

    //DUNGEON_TYPE.MONSTER_LEVEL
    private void MakeInitNormalDunTroopSpriteObject(DunTroopsObject DunTroopsObject, long FIN_TROOPOBJ_NID, GameObject go, out string TroopsName)
    {
        // For an owned troop, TroopsName becomes the owner's player name. For an unowned troop
        // with FIN_TROOPOBJ_NID above 0 whose TPOS_TYPE is above the normal type, it becomes the
        // position's name and go grows by 1.3 in x and y only, so (0.7, 0.7, 0.7) becomes (0.91,
        // 0.91, 0.7). Every other case leaves TroopsName empty.
        long FIN_TROOPOBJ_AID;
        DunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.OWNER_AID, out FIN_TROOPOBJ_AID);

        long TPOS_TID;
        DunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.TPOS_TID, out TPOS_TID);

        long FIN_TROOPOBJ_TYPE;
        DunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_TYPE, out FIN_TROOPOBJ_TYPE);
        
        TroopsName = string.Empty;

        if (FIN_TROOPOBJ_AID > 0)
        {
            TroopsName = CSUsersInfo.Instance.GetPlayerName(FIN_TROOPOBJ_AID);

            if (CSUtils.IsDebug())
            {
                Debug.Log("TroopsName " + TroopsName + " FIN_TROOPOBJ_AID " + FIN_TROOPOBJ_AID);
            }
        }
        else
        {
            if (FIN_TROOPOBJ_NID >= 0)
            {
                if (FIN_TROOPOBJ_NID > 0)
                {
                    long Mos_Type = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", TPOS_TID);
                    if (Mos_Type > (long)dunMosType.DUNG_MOS_TYPE_NORMAL)
                    {
                        TroopsName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", TPOS_TID);

                        float val = 1.3f;

                        go.transform.localScale = new Vector3(go.transform.localScale.x * val, go.transform.localScale.y * val, go.transform.localScale.z);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the managed sprite of a player-owned troop and requires the owner's player info.
    /// Strength from GetLastMaxPower picks the look: above 200000 the 3_FIELD model, above 150000
    /// the 2_FIELD model, otherwise a troop sprite taken from the player's data. The key is the
    /// path with the troop ID appended directly, with no underscore. After placing and scaling, the
    /// sprite gets its selection, label and speech bubble, and is registered a second time under
    /// the owner's AID.
    /// </summary>
    private void MakePlayerObjectInDungeon(DunTroopsObject dunTroopsObject, DUNGEON_TYPE dunType)
    {
        long finTroopObjID = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_ID);
        long ownerAid = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.OWNER_AID);
        long finTroopObjNID = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_NID);

        PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(ownerAid);
        if (playerInfo == null)
        {
            return;
        }

        string spritePath = string.Empty;

        long heroNameTID = 0;
        playerInfo.GetPlayerNormalData((long)Protocol.TAG.M_INKOWN_NAME_TID_NS, out heroNameTID);

        long heroCommanderTID = playerInfo.GetPlayerData(ownerAid, (long)Protocol.TAG.M_INKOWN_LEADER_COMMANDER_TID);
        // 유저 힘 
        long ForcePoint = CSPlayer.Instance.GetLastMaxPower(ownerAid);



        // The thresholds are strict. Exactly 200000 gives 2_FIELD, and exactly 150000 falls
        // through to the troop sprite.
        bool is3DModel = false;
        if (ForcePoint > 200000)
        {
            spritePath = "3_FIELD";
            is3DModel = true;
        }
        else if (ForcePoint > 150000)
        {
            spritePath = "2_FIELD";
            is3DModel = true;
        }
        else
        {
            //여기에서 유저의 캐릭터를 선택하는 것임
            long onlyTroopTID = playerInfo.GetPlayerData(heroNameTID, (long)NrTSGTroopsData.TSG_Tag.TG_3D_TPOS_TID);
            // Without a TG_3D_TPOS_TID the troop comes from the leader commander's CMD_CUR_TMOS,
            // and without that from troop 10. Its MOS_SPR name is appended to the 2DCharacter
            // folder.
            if (onlyTroopTID <= 0)
            {
                heroCommanderTID = playerInfo.GetPlayerData(ownerAid, (long)Protocol.TAG.M_INKOWN_LEADER_COMMANDER_TID);
                onlyTroopTID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", heroCommanderTID);
            }

            if (onlyTroopTID <= 0)
            {
                onlyTroopTID = 10; //Soldier
            }

            spritePath = "External/SpriteCharacter/2DCharacter/" + CSVDataParser.Instance.GetCSVData("Mos", "MOS_SPR", onlyTroopTID);
        }

        // The 3D look adds a gender prefix from the leader commander: CMD_M_ for male, CMD_F_ for
        // female. With no leader commander the female prefix is used. A commander of neither
        // gender keeps the bare name, such as "3_FIELD". For example, strength 180000 and a male
        // leader give "External/SpriteCharacter/2DCharacter/CMD_M_2_FIELD".
        if (is3DModel)
        {
            long leaderCommandId = playerInfo.GetPlayerData(0, (long)Protocol.TAG.M_INKOWN_LEADER_COMMANDER_TID);
            if (leaderCommandId > 0)
            {
                long genderCategoryTID = CSCMDBasicInfo.Instance.GetCMD_Gender_TID(leaderCommandId);
                if (genderCategoryTID == (int)CSEnum.GENDER.GENDER_MALE)
                {
                    spritePath = "External/SpriteCharacter/2DCharacter/CMD_M_" + spritePath;
                }
                else if (genderCategoryTID == (int)CSEnum.GENDER.GENDER_FEMALE)
                {
                    spritePath = "External/SpriteCharacter/2DCharacter/CMD_F_" + spritePath;
                }
            }
            else
            {
                spritePath = "External/SpriteCharacter/2DCharacter/CMD_F_" + spritePath;
            }
        }

        if (spritePath == null)
        {
            return;
        }

        dunTroopsObject.SpriteKeyName = spritePath + finTroopObjID;

        Vector3 spContainerPos = dunTroopsObject.GetCurPos();

        CSObjectSprite objectSprite = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(
            spritePath,
            CSManagedSpriteMgr.SpriteMGType.SpriteMG_Dun,
            dunTroopsObject.SpriteKeyName
            );

        if (objectSprite == null)
        {
            return;
        }
        // 3D looks anchor by texture offset and get the ratio scale; troop sprites anchor at
        // bottom center. localScale is then reset to 1 and changed only by the dungeon factors
        // below: 0.5 in guild battles and guild wars, 0.8 in jewel dungeons.
        if (is3DModel)
        {
            objectSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET);
            {
                float basicScale = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                Vector3 objectScale = new Vector3(basicScale, basicScale, basicScale);
                objectSprite.SetScale(objectScale);
            }
        }
        else
        {
            objectSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
        }
        objectSprite.gameObject.transform.localScale = Vector3.one;

        objectSprite.gameObject.transform.position = spContainerPos;

        objectSprite.SPType = SpriteObjectType.SPOT_DungeonTObj;
        objectSprite.Par1_fin_troopobj_id = finTroopObjID;
        objectSprite.Par2 = finTroopObjNID;

        if (dunType == DUNGEON_TYPE.GUILD_BATTLE)
        {
            objectSprite.gameObject.transform.localScale = Vector3.one * 0.5f;
        }
        else if (dunType == DUNGEON_TYPE.JEWEL_DUNGEON)
        {
            objectSprite.gameObject.transform.localScale = Vector3.one * 0.8f;
        }
        else if (dunType == DUNGEON_TYPE.GUILD_WAR)
        {
            // Guild-war role flags and the aurora are attached after scaling. The aurora update
            // finds the sprite through the SpriteKeyName set above.
            objectSprite.gameObject.transform.localScale = Vector3.one * 0.5f;

            AttachGWarRoleSprite(objectSprite.gameObject, dunTroopsObject);
            OnUpdateGuildWarAurora(dunTroopsObject);
        }

        SelectType selectType = SelectType.DEFAULT;

        // The player's own troop syncs the camera and gets the green mark. Other players count as
        // MYTEAM when their guild ID equals the player's and as ANOTHER otherwise. Only HIMSELF
        // gets a mark here.
        if (DungeonManager.Instance.PlayerTOID == finTroopObjID)
        {
            objectSprite.SynchObjectPositionForCamera();
            selectType = SelectType.HIMSELF;
        }
        else
        {
            long otherGuildID = CSPlayer.Instance.Get_GuildID(ownerAid);
            long myGuildID = CSPlayer.Instance.Get_GuildID_Me();

            if (otherGuildID == myGuildID)
            {
                selectType = SelectType.MYTEAM;
            }
            else
            {
                selectType = SelectType.ANOTHER;
            }
        }

        if (selectType == SelectType.HIMSELF)
        {
            AddEffect_Select(objectSprite, selectType);
        }

        dunTroopsObject.IsCreateObject = true;

        long raidStatus;
        dunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.VAR_TAG_2, out raidStatus);
        if (raidStatus == 3) //DIE
        {
            objectSprite.PlayAnim("Dead_01");
        }

        // In monster-level dungeons the player object is hidden and gets no label, bubble or AID
        // entry.
        if (dunType == DUNGEON_TYPE.MONSTER_LEVEL)
        {
            //A-Team only useing people...
            objectSprite.gameObject.SetActive(false);
        }
        else
        {
            GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone("g1_15");

            if (go != null)
            {
                go.transform.parent = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
                go.transform.localScale = Vector3.one;
                go.name = dunTroopsObject.SpriteKeyName;

                CSG1_15 uILabel = go.GetComponent<CSG1_15>();
                uILabel.SetDunTroopsObj(dunTroopsObject);
                uILabel.Set_Name(selectType, objectSprite.transform.position, CSUsersInfo.Instance.GetPlayerName(ownerAid));
                objectSprite.Add_UI_Label(uILabel);
            }

            // The speech bubble is keyed by the owner's AID string, and the sprite is added under
            // that same key so OnUpdateSpeechBubbleUI can find it by AID. The ContainsKey check
            // keeps a second troop of the same owner from making Dictionary.Add throw; the first
            // troop registered keeps the key.
            objectSprite.OnCreateSpeechBubbleUI(ownerAid.ToString(), objectSprite.transform.position);

            if (_characterObjectInfoDic.ContainsKey(ownerAid.ToString()) == false)
            {
                _characterObjectInfoDic.Add(ownerAid.ToString(), objectSprite);
            }
        }
    }

    /// <summary>
    /// SHime version of MakePlayerObjectInDungeon. The path comes from the leader commander's
    /// CMD_3DSPR, and the key is path, "_" and troop ID. If that prefab can't be made, T_10001 is
    /// tried under the same key before giving up. The animated sprite starts at scale 15, then
    /// becomes 7.5 in guild battles and guild wars and 12 in jewel dungeons. Selection, label,
    /// bubble and AID registration follow the sprite version.
    /// </summary>
    private void MakePlayerHimeObjectInDungeon(DunTroopsObject dunTroopsObject, DUNGEON_TYPE dunType)
    {
        long finTroopObjID = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_ID);
        long ownerAid = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.OWNER_AID);
        long finTroopObjNID = dunTroopsObject.GetVarValue((long)NrTSGTroopsData.TSG_Tag.FIN_TROOPOBJ_NID);

        PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(ownerAid);
        if(playerInfo == null)
        {
            return;
        }
                
        string spritePath = string.Empty;
        long commanderTID = 0;
        playerInfo.GetPlayerNormalData((long)Protocol.TAG.M_INKOWN_LEADER_COMMANDER_TID, out commanderTID);
        spritePath = "External/SpriteCharacter/SHime_2DCharacter/" + CSVDataParser.Instance.GetCSVData("CommanderTID", "CMD_3DSPR", commanderTID);

        dunTroopsObject.SpriteKeyName = spritePath + "_" + finTroopObjID;

        Vector3 spContainerPos = dunTroopsObject.GetCurPos();

        CSAnimatedSprite spriteInfo = MakeAnimatedSprite(spritePath, dunTroopsObject.SpriteKeyName) as CSAnimatedSprite;

        if (spriteInfo == null)
        {
            spritePath = "External/SpriteCharacter/SHime_2DCharacter/T_10001";
            spriteInfo = MakeAnimatedSprite(spritePath, dunTroopsObject.SpriteKeyName) as CSAnimatedSprite;
            if (spriteInfo == null)
            {
                return;
            }
        }
        spriteInfo.gameObject.transform.localScale = Vector3.one;

        spriteInfo.gameObject.transform.position = spContainerPos;

        spriteInfo.SPType = SpriteObjectType.SPOT_DungeonTObj;
        spriteInfo.Par1_fin_troopobj_id = finTroopObjID;
        spriteInfo.Par2 = finTroopObjNID;

        Transform parentTransform = spriteInfo.transform;
        parentTransform.localScale = new Vector3(15, 15, 15);

        if (dunType == DUNGEON_TYPE.GUILD_BATTLE)
        {
            parentTransform.localScale = parentTransform.localScale * 0.5f;
        }
        else if (dunType == DUNGEON_TYPE.JEWEL_DUNGEON)
        {
            parentTransform.localScale = parentTransform.localScale * 0.8f;
        }
        else if (dunType == DUNGEON_TYPE.GUILD_WAR)
        {
            parentTransform.localScale = parentTransform.localScale * 0.5f;
            AttachGWarRoleSprite(spriteInfo.gameObject, dunTroopsObject);
            OnUpdateGuildWarAurora(dunTroopsObject);
        }

        SelectType selectType = SelectType.DEFAULT;

        if (DungeonManager.Instance.PlayerTOID == finTroopObjID)
        {
            spriteInfo.SynchObjectPositionForCamera();
            selectType = SelectType.HIMSELF;
        }
        else
        {
            long otherGuildID = CSPlayer.Instance.Get_GuildID(ownerAid);
            long myGuildID = CSPlayer.Instance.Get_GuildID_Me();

            if (otherGuildID == myGuildID)
            {
                selectType = SelectType.MYTEAM;
            }
            else
            {
                selectType = SelectType.ANOTHER;
            }
        }

        if (selectType == SelectType.HIMSELF)
        {
            AddEffect_Select(spriteInfo, selectType);
        }

        dunTroopsObject.IsCreateObject = true;

        long raidStatus;
        dunTroopsObject.GetData((long)NrTSGTroopsData.TSG_Tag.VAR_TAG_2, out raidStatus);
        if (raidStatus == 3) //DIE
        {
            spriteInfo.PlayAnim("Dead_01");
        }

        if (dunType == DUNGEON_TYPE.MONSTER_LEVEL)
        {
            //A-Team only useing people...
            spriteInfo.gameObject.SetActive(false);
        }
        else
        {
            GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone("g1_15");

            if (go != null)
            {
                go.transform.parent = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
                go.transform.localScale = Vector3.one;
                go.name = dunTroopsObject.SpriteKeyName;

                CSG1_15 uILabel = go.GetComponent<CSG1_15>();
                uILabel.SetDunTroopsObj(dunTroopsObject);
                uILabel.Set_Name(selectType, spriteInfo.transform.position, CSUsersInfo.Instance.GetPlayerName(ownerAid));
                spriteInfo.Add_UI_Label(uILabel);
            }

            spriteInfo.OnCreateSpeechBubbleUI(ownerAid.ToString(), spriteInfo.transform.position);

            if (_characterObjectInfoDic.ContainsKey(ownerAid.ToString()) == false)
            {
                _characterObjectInfoDic.Add(ownerAid.ToString(), spriteInfo);
            }
        }
    }

    /// <summary>
    /// Same as MakePrefabObjectChild, but adds a CSAnimatedSprite. An existing entry under strKey
    /// is returned whatever its type, so callers that cast with as get null when the type differs.
    /// </summary>
    public CSCharacterObjectInfo MakeAnimatedSprite(string path, string strKey)
    {
        CSCharacterObjectInfo info = CSCharacterObjectInfoManager.Instance.FindObjectInfo(strKey);
        if (info == null)
        {
            GameObject spriteObject = (GameObject)TSingleton<ResourceMgr>.Instance.OnInstantiate<GameObject>(path);
            if (spriteObject != null)
            {
                spriteObject.name = strKey;

                info = (CSAnimatedSprite)spriteObject.AddComponent(typeof(CSAnimatedSprite));
                info.Set_CharacterObjectEventHandler();

                AddSpriteHashTable(strKey, info);
            }
        }

        return info;
    }

    /// <summary>
    /// Forwards a chat line to the speech bubble of the player with account ID a_AID. It acts only
    /// when that player has a troop in team UserA or UserB of the current dungeon; the object is
    /// then found under the AID string that the player builders register. It stops at the first
    /// match that has a registered object. Troop keys of 0 or less are skipped.
    /// </summary>
    public void OnUpdateSpeechBubbleUI(long a_AID, string a_Text, CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        Dungeon dungeon = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);

        if (dungeon != null)
        {
            // Only the two user teams are searched; NPC teams are not.
            DunTeam[] DunTeamList = new DunTeam[2] {dungeon.GetDunTeam(DungeonTeamType.UserA),
                                                    dungeon.GetDunTeam(DungeonTeamType.UserB)};

            if (DunTeamList != null)
            {
                for (int i = 0; i < DunTeamList.Length; ++i)
                {
                    Dictionary<long, DunTroopsObject>.Enumerator enumerator = DunTeamList[i].M_troopObjectH.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        long key = enumerator.Current.Key;
                        if (key > 0)
                        {
                            DunTroopsObject troopsObj = DunTeamList[i].GetDunTroopObject(key);
                            if (troopsObj != null)
                            {
                                if (a_AID == troopsObj.GetAID())
                                {
                                    CSCharacterObjectInfo info = FindObjectInfo(a_AID.ToString());
                                    if (info != null)
                                    {
                                        info.OnUpdateSpeechBubbleUI(a_Text, a_Type);

                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// In a guild battle, lets the main camera's CSInputCamera veto or adjust a move of the
    /// player's own troop; it may change a_EndedPos through ref. Every other troop and dungeon type
    /// gets true with the end point unchanged. If the camera has no CSInputCamera, the move is
    /// allowed.
    /// </summary>
    public bool IsUpdateMove(Vector3 a_StartPos, ref Vector3 a_EndedPos, long a_ObjID)
    {
        bool updateMove = true;

        if (DungeonManager.Instance.PlayerTOID == a_ObjID)
        {
            DUNGEON_TYPE dunType = LanvoTra.PlayerData.DungeonManager.Instance.GetCurDungeonType();
            if (dunType == DUNGEON_TYPE.GUILD_BATTLE)
            {
                CSInputCamera camera = TSingleton<CSCameraManager>.Instance._MainCamera.GetComponent<CSInputCamera>();
                if (camera != null)
                {
                    updateMove = camera.IsUpdateMove(a_StartPos, ref a_EndedPos);
                }
            }
        }

        return updateMove;
    }

    //Only Owner Position Updated
    public void OnObejctMoved(Vector3 pos, long a_fin_troopobj_id)
    {
        // The camera follows the player's own troop only in guild agits and jewel dungeons; other
        // troops and dungeon types don't move it.
        if (DungeonManager.Instance.PlayerTOID == a_fin_troopobj_id)
        {
            DUNGEON_TYPE dunType = LanvoTra.PlayerData.DungeonManager.Instance.GetCurDungeonType();
            if (dunType == DUNGEON_TYPE.GUILD_AGIT || dunType == DUNGEON_TYPE.JEWEL_DUNGEON)
            {
                if (TSingleton<CSCameraManager>.Instance._MainCamera != null)
                {
                    CSInputCamera inputComponent = TSingleton<CSCameraManager>.Instance._MainCamera.GetComponent<CSInputCamera>();
                    if (inputComponent != null)
                    {
                        inputComponent.UpdateMainCamearaPosition(pos);
                    }
                }
            }
        }
    }

    #endregion

    #region 길드전::공격 대상자 선택

    /// <summary>
    /// Asks DungeonManager for the nearest enemy, given the current selection ID. If the result
    /// differs from the current selection, it is selected through SetSelectInfo, which drops the
    /// old selection itself. If the enemy has no registered object, the lookup gives null and
    /// nothing changes.
    /// </summary>
    public void SelectNearestObject()
    {
        DunTroopsObject newSelObject = DungeonManager.Instance.Find_NearestEnemy(this.SelectObectID);
        if (newSelObject != null)
        {
            long objectID = newSelObject.GetID();
            if (objectID != SelectObectID)
            {
                CSCharacterObjectInfo spObjectInfo = CSCharacterObjectInfoManager.Instance.FindObjectInfo(newSelObject.SpriteKeyName);
                this.SetSelectInfo(spObjectInfo);
            }
        }
    }

    /// <summary>
    /// Drops the current troop selection: clears the troop's pending attack flag, removes its
    /// selection marks and sets SelectObectID to 0. If the troop record is gone, only the ID is
    /// reset. Any pending building touch is cancelled as well.
    /// </summary>
    public void DeSelectCurObject()
    {
        if (SelectObectID > 0)
        {
            DunTroopsObject Old_selUnit = DungeonManager.Instance.GetDunTroopsObject(SelectObectID);
            if (Old_selUnit != null)
            {
                CSCharacterObjectInfo spObjectInfo = CSCharacterObjectInfoManager.Instance.FindObjectInfo(Old_selUnit.SpriteKeyName);

                Old_selUnit.P_IsAttackRequesting = false;

                TurnOffSelectEffect(spObjectInfo);
            }

            this.SelectObectID = 0;
        }
        if(_SelectBuildObj != null)
        {
            _SelectBuildObj = null;
            _IsTouchBuildObject = false;
        }
    }

    /// <summary>
    /// Selects a dungeon troop object and opens the matching UI. Only SPOT_DungeonTObj objects are
    /// accepted; the player's own troop and the troop already selected are ignored. The old
    /// selection is cleared, a blue or red mark is added depending on team, and the ID is stored.
    /// The UI dispatch that follows goes by the troop's object type and the dungeon type.
    /// </summary>
    public void SetSelectInfo(CSCharacterObjectInfo info)
    {
        if (info != null && info.SPType == SpriteObjectType.SPOT_DungeonTObj)
        {
            if (DungeonManager.Instance.PlayerTOID != info.Par1_fin_troopobj_id)
            {
                if (SelectObectID != info.Par1_fin_troopobj_id)
                {
                    //SelectObject Clear
                    if (SelectObectID > 0)
                    {
                        DeSelectCurObject();
                    }

                    if (DungeonManager.Instance.IsSameTeamObject(info.Par1_fin_troopobj_id))
                    {
                        AddEffect_Select(info, SelectType.MYTEAM);
                    }
                    else
                    {
                        AddEffect_Select(info, SelectType.ANOTHER);
                    }
                    SelectObectID = info.Par1_fin_troopobj_id;

                    long tposTID = 0;
                    DunTroopsObject NowObjData = DungeonManager.Instance.GetDunTroopsObject(SelectObectID);
                    if (NowObjData != null)
                    {

                        DUNGEON_TYPE dunType = DungeonManager.Instance.GetCurDungeonType();

                        NowObjData.GetData((long)NrTSGTroopsData.TSG_Tag.TPOS_TID, out tposTID);
                        if(CSUtils.IsDebug())
                            UnityEngine.Debug.Log(tposTID);

                        long objType = NowObjData.GetVarValue((long)NrTSGTroopsData.TSG_Tag.OBJECT_TYPE);
                        // Portals open the g31_2 panel in a guild agit, and request raid info for
                        // the current nation in a jewel dungeon.
                        if (objType == (long)DungeonMOSType.PORTAL)
                        {
                            if (dunType == DUNGEON_TYPE.GUILD_AGIT)
                            {
                                CSG31_2 ui = (CSG31_2)TSingleton<UIPrefabManager>.Instance.UIOpen("g31_2", true, false);
                                if (ui != null)
                                {
                                    ui.InitUI(SelectObectID);
                                }
                            }
                            else if (dunType == DUNGEON_TYPE.JEWEL_DUNGEON)
                            {
                                CSRaidInfo.Instance.IsOpenJewelRaidUI = true;
                                long targetNatGID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", DungeonManager.Instance.JewelNationTID);

                                CSRaidInfo.Instance.ClearRaidInfo();
                                TSingleton<CSGamePacket>.Instance.RequestRaidInfo(targetNatGID);
                            }
                        }
                        else if (objType == (long)DungeonMOSType.NPC)
                        {
                            // NPCs update the panel already open for the dungeon type, or open
                            // g46_5 in a jewel dungeon. Other dungeon types do nothing.
                            if (dunType == DUNGEON_TYPE.MONSTER_LEVEL)
                            {
                                CSG22_3 inteuractUI = (CSG22_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g22_3");
                                if (inteuractUI != null)
                                {
                                    inteuractUI.UpdateInfoUI(SelectObectID);
                                }
                            }
                            else if (dunType == DUNGEON_TYPE.GUILD_BATTLE)
                            {
                                UIManager2 inteuractUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g38_3");
                                if (inteuractUI != null)
                                {
                                    ((CSG38_3)inteuractUI).OnUpdateTargetUI(CSEnum.GUILD_BATTLE.SELECT_TYPE.NPC, 0, SelectObectID);
                                }
                            }
                            else if (dunType == DUNGEON_TYPE.JEWEL_DUNGEON)
                            {
                                TSingleton<UIPrefabManager>.Instance.UIValOpen("g46_5", 0, SelectObectID, false);
                            }
                            else if (dunType == DUNGEON_TYPE.GUILD_WAR)
                            {
                                CSG48_2 ui = (CSG48_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g48_2");
                                if (ui != null)
                                {
                                    ui.OpenSelectInfo(SelectObectID);
                                }
                            }
                        }
                        else if (objType == (long)DungeonMOSType.ITEM && dunType == DUNGEON_TYPE.GUILD_WAR)
                        {
                            // This guild-war ITEM test comes before the SYMBOL/ITEM branch, so
                            // that branch handles items only in other dungeon types.
                            CSG48_2 ui = (CSG48_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g48_2");
                            if (ui != null)
                            {
                                ui.OpenSelectInfo(SelectObectID);
                            }
                        }
                        else if (objType == (long)DungeonMOSType.PLAYER)
                        {
                            // A player troop opens a panel depending on the dungeon type. In a
                            // guild battle it opens the target panel, as MEMBER when the player is
                            // in your guild and as TARGET otherwise. It opens g46_5 in a jewel
                            // dungeon, the guild-war panel in a guild war, and g1_35 with the
                            // player's AID anywhere else. An AID of 0 or less opens nothing.
                            long playerAID = DungeonManager.Instance.GetUserAIDByDunTroopsObject(SelectObectID);
                            if (playerAID > 0)
                            {
                                if (dunType == DUNGEON_TYPE.GUILD_BATTLE)
                                {
                                    CSEnum.GUILD_BATTLE.SELECT_TYPE selectType = CSEnum.GUILD_BATTLE.SELECT_TYPE.TARGET;

                                    long myGuildId = CSPlayer.Instance.Get_GuildID_Me();
                                    long otherGuildId = CSPlayer.Instance.Get_GuildID(playerAID);
                                    if (myGuildId == otherGuildId)
                                    {
                                        selectType = CSEnum.GUILD_BATTLE.SELECT_TYPE.MEMBER;
                                    }

                                    UIManager2 inteuractUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g38_3");
                                    if (inteuractUI != null)
                                    {
                                        ((CSG38_3)inteuractUI).OnUpdateTargetUI(selectType, playerAID, SelectObectID);
                                    }
                                }
                                else if (dunType == DUNGEON_TYPE.JEWEL_DUNGEON)
                                {
                                    TSingleton<UIPrefabManager>.Instance.UIValOpen("g46_5", 0, SelectObectID, false);
                                }
                                else if (dunType == DUNGEON_TYPE.GUILD_WAR)
                                {
                                    CSG48_2 ui = (CSG48_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g48_2");
                                    if (ui != null)
                                    {
                                        ui.OpenSelectInfo(SelectObectID);
                                    }
                                }
                                else
                                {
                                    TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_35", 0, playerAID, false);
                                }
                            }
                        }
                        else if(objType == (long)DungeonMOSType.SYMBOL || objType == (long)DungeonMOSType.ITEM)
                        {
                            // Symbols and items only update the guild-battle panel, with 0 for
                            // both IDs.
                            if (dunType == DUNGEON_TYPE.GUILD_BATTLE)
                            {
                                UIManager2 inteuractUI = TSingleton<UIPrefabManager>.Instance.GetUIManager("g38_3");
                                if (inteuractUI != null)
                                {
                                    if (objType == (long)DungeonMOSType.SYMBOL)
                                    {
                                        ((CSG38_3)inteuractUI).OnUpdateTargetUI(CSEnum.GUILD_BATTLE.SELECT_TYPE.SYMBOL, 0, 0);
                                    }
                                    else if (objType == (long)DungeonMOSType.ITEM)
                                    {
                                        ((CSG38_3)inteuractUI).OnUpdateTargetUI(CSEnum.GUILD_BATTLE.SELECT_TYPE.DROPITEM, 0, 0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Attacks the selected troop or walks toward it. Both the player's troop and the target need
    /// registered objects. A portal is attacked at once, with no range check. For other targets, a
    /// line from the player that hits something requests a move only when a collision point was
    /// found, and the method stops. Otherwise a target closer than ConstAttackRange in x and y is
    /// attacked; a farther one is marked P_IsAttackRequesting and approached with a move request.
    /// </summary>
    public void AttackTroopsObject()
    {
        if (SelectObectID > 0)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("Attack " + SelectObectID);
            }

            DunTroopsObject playerTroops = DungeonManager.Instance.GetDunTroopsObject(DungeonManager.Instance.PlayerTOID);
            if (playerTroops == null)
            {
                return;
            }

            DunTroopsObject NowObjData = DungeonManager.Instance.GetDunTroopsObject(SelectObectID);

            if (NowObjData != null)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("troopsObject " + SelectObectID);
                }

                CSCharacterObjectInfo playerObjectInfo = CSCharacterObjectInfoManager.Instance.FindObjectInfo(playerTroops.SpriteKeyName);

                CSCharacterObjectInfo nowObjectInfo = CSCharacterObjectInfoManager.Instance.FindObjectInfo(NowObjData.SpriteKeyName);
                if (nowObjectInfo == null)
                {
                    return;
                }
                Vector3 endPos = nowObjectInfo.transform.position;

                if (playerObjectInfo != null)
                {
                    long objType = NowObjData.GetVarValue((long)NrTSGTroopsData.TSG_Tag.OBJECT_TYPE);
                    if (objType == ((int)DungeonMOSType.PORTAL))
                    {
                        NowObjData.P_IsAttackRequesting = false;

                        CSGameConnector.Instance.Request_Attack(SelectObectID, playerObjectInfo.transform.position, endPos);
                    }
                    else
                    {
                        bool isCollistionFind = false;
                        if (CSInputCamera.IsLineCollistionDetection(playerObjectInfo.transform.position, ref endPos, out isCollistionFind))
                        {
                            if (isCollistionFind)
                            {
                                CSGameConnector.Instance.RequestMove(endPos);
                            }

                            Debug.LogError("AttackTroopsObject request Move");

                            return;
                        }

                        endPos.z = playerObjectInfo.transform.position.z;
                        float fRange = DunTroopsObject.ConstAttackRange;
                        DUNGEON_TYPE currentDunType = DungeonManager.Instance.GetCurDungeonType();
                        // Vector2.Distance drops z, so setting endPos.z above changes only the end
                        // point passed to Request_Attack. With a range of 5, a target 3 units away
                        // is attacked and one 7 units away is walked to.
                        if (Vector2.Distance(playerObjectInfo.transform.position, endPos) < fRange)
                        {
                            if (CSUtils.IsDebug())
                            {
                                Debug.Log("Request_Attack " + SelectObectID);
                            }

                            NowObjData.P_IsAttackRequesting = false;

                            CSGameConnector.Instance.Request_Attack(SelectObectID, playerObjectInfo.transform.position, endPos);
                        }
                        else
                        {
                            NowObjData.P_IsAttackRequesting = true;

                            CSGameConnector.Instance.RequestMove(endPos);
                        }
                    }
                }
                else
                {
                    NowObjData.P_IsAttackRequesting = false;
                }
            }
        }
    }

    #endregion

    #region Jewel Dungeon

    /// <summary>
    /// long 객체ID 담기
    /// </summary>
    public long SelectObectID
    {
        // Stores the selected troop's ID with no side effects. To change the selection together
        // with its marks, use SetSelectInfo or DeSelectCurObject.
        get { return _SelectObectID; }
        set { _SelectObectID = value; }
    }

    public GameObject SelectBuildObj
    {
        // Plain access to the pending building. Setting it does not start a touch;
        // RequestTouchBuildObject does.
        get { return _SelectBuildObj; }
        set { _SelectBuildObj = value; }
    }

    public bool IsTouchBuildObject
    {
        get { return _IsTouchBuildObject; }
        set { _IsTouchBuildObject = value; }
    }

    /// <summary>
    /// Carries out or schedules a touch on _SelectBuildObj and requires the player's troop record.
    /// Without the troop's registered object, the pending flag is cleared. A blocked line requests
    /// a move only when a collision point was found, then returns with the state unchanged. Within
    /// ConstAttackRange in x and y, OnTouchBuild runs and the pending touch is cleared. Farther
    /// away, IsTouchBuildObject is set and a move toward the building is requested, leaving
    /// _SelectBuildObj in place.
    /// </summary>
    public void RequestTouchBuildObject()
    {
        if (_SelectBuildObj != null)
        {
            DunTroopsObject playerTroops = DungeonManager.Instance.GetDunTroopsObject(DungeonManager.Instance.PlayerTOID);
            if (playerTroops == null)
            {
                return;
            }

            CSCharacterObjectInfo playerObjectInfo = CSCharacterObjectInfoManager.Instance.FindObjectInfo(playerTroops.SpriteKeyName);

            Vector3 endPos = _SelectBuildObj.transform.position;

            if (playerObjectInfo != null)
            {
                bool isCollistionFind = false;
                if (CSInputCamera.IsLineCollistionDetection(playerObjectInfo.transform.position, ref endPos, out isCollistionFind))
                {
                    if (isCollistionFind)
                    {
                        CSGameConnector.Instance.RequestMove(endPos);
                    }
                    UnityEngine.Debug.LogError("TouchBuildObject request Move");
                    return;
                }

                float fRange = DunTroopsObject.ConstAttackRange;
                DUNGEON_TYPE currentDunType = DungeonManager.Instance.GetCurDungeonType();

                if (Vector2.Distance(playerObjectInfo.transform.position, endPos) < fRange)
                {
                    if (CSUtils.IsDebug())
                    {
                        UnityEngine.Debug.Log("Request_Touch " + _SelectBuildObj.name);
                    }

                    OnTouchBuild(_SelectBuildObj);

                    IsTouchBuildObject = false;
                    _SelectBuildObj = null;
                }
                else
                {
                    IsTouchBuildObject = true;
                    CSGameConnector.Instance.RequestMove(endPos);
                }
            }
            else
            {
                IsTouchBuildObject = false;
                return;
            }
        }
    }

    #endregion
}
