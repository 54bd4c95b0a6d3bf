/*
 * Abstract base for battle characters, sprite or 3D, identified by command ID, key name and troop
 * IDs. MoveToTagert stores a target, speed and end animation and starts the StartMove coroutine,
 * which steps toward the target each frame where CSCharacterObjectInfoManager allows, reports each
 * step, and on arrival plays the end animation and clears the movement state. The running
 * coroutine is remembered by name so disabling and re-enabling stops and restarts it. A label and
 * speech bubble follow the object in LateUpdate, and Unity mouse callbacks go to delegates wired
 * to CSCharacterEventResponse.
 */
using System.Collections;
using UnityEngine;

public abstract class CSCharacterObjectInfo : MonoBehaviour
{
    #region 델리게이트
    public delegate void MouseDownDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);
    public delegate void MouseDragDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);
    public delegate void MouseEnterDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);
    public delegate void MouseExitDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);
    public delegate void MouseOverDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);
    public delegate void MouseUpDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);
    #endregion
    public abstract ObjectType GetObjectType();
    public abstract void SetMaterialColor(Color color);
    public enum ObjectType : int
    {
        SPRITE = 1,
        SPRITE_MG = 2, // GoldenTime - ManiaGame 생성 타입
        MODEL3D = 3,
        NONE = 0,
    }

    public long CMD_ID { get; set; }
    public long ChildSoldiers { get; set; }

    public SpriteObjectType SPType { get; set; }
    //각각의 타입별로 인스턴스 ID가 0부터 시작하여 누적되므로 구분필요

    public long Par1_fin_troopobj_id { get; set; }      //동기확보, 이동, 제거시 이동하는 몬스터에 대한 troop id 할당. new sprite는 -1로 할당됨
    public long Par2 { get; set; }                           //몬스터 인스턴스에 대한 id. 한마리씩...

    #region MyRegion

    public string KeyName { get; set; }

    public CSBattleObjectMgr.PositionType MyPositionType { get; set; }

    public SGDirection Direction { get; set; }
    #endregion

    #region Method
    /// <summary>
    /// Sets identity and placement fields only; the transform, animation and event wiring are
    /// untouched.
    /// </summary>
    public void Init(long cmdID, string keyName, CSBattleObjectMgr.PositionType positiontype, SGDirection direction)
    {
        CMD_ID = cmdID;
        KeyName = keyName;
        MyPositionType = positiontype;
        Direction = direction;
    }
    #endregion

    #region Label
 

    private CSG1_15 m_csg1_15;

    private CSG1_36 m_csg1_36;

    /// <summary>
    /// Coroutines resumed with yield return null run before LateUpdate, so the label and bubble
    /// follow the position reached by this frame's movement step.
    /// </summary>
    void LateUpdate()
    {
        if (m_csg1_15 != null)
        {
            m_csg1_15.Update_Position(this.transform.position);
        }

        if (m_csg1_36 != null)
        {
            m_csg1_36.OnUpdatePosition(this.transform.position);
        }
    }

    public void Add_UI_Label(CSG1_15 a_csg1_15)
    {
        this.m_csg1_15 = a_csg1_15;
    }    
   
    /// <summary>
    /// Clones the bubble prefab under the asset manager's second root, names it a_KeyName and opens
    /// it at a_Pos; OnRelease destroys it by that name. If no clone comes back the old reference is
    /// kept, and if the clone lacks CSG1_36 the reference becomes null.
    /// </summary>
    public void OnCreateSpeechBubbleUI(string a_KeyName ,Vector3 a_Pos)
    {
        GameObject obj = TSingleton<CS2DAssetManager>.Instance.OpenClone("g1_36");

        if (obj != null)
        {
            obj.transform.parent = TSingleton<CS2DAssetManager>.Instance.SecondRoot.transform;
            obj.transform.localScale = Vector3.one;

            obj.name = a_KeyName;

            m_csg1_36 = obj.GetComponent<CSG1_36>();            

            if (m_csg1_36 != null)
            {
                m_csg1_36.OnOpenUI(a_Pos);
            }
        }
    }

    public void OnUpdateSpeechBubbleUI(string a_Text, CSEnum.CHAT.OUTPUT_TYPE a_Type)
    {
        // Null or empty text is ignored, so the bubble keeps its last message.
        if (m_csg1_36 != null && string.IsNullOrEmpty(a_Text) == false)
        {
            m_csg1_36.OnUpdateText(a_Text, a_Type);
        }
    }
    #endregion
    #region Coroutine

    /// <summary>
    /// Carries the name and delay into StartPlayAnimDelay, which is started by name with no
    /// argument; a second PlayAnimDelay call overwrites both.
    /// </summary>
    System.Collections.DictionaryEntry _param = new System.Collections.DictionaryEntry();
        
    //this.StartCoroutine(...) 이후 StartCoroutine을 하면 오류발생하므로 문자열 참조로 시작한다.
    string _lastCoroutineName;
    void OnEnable()
    {
        // Unity stops coroutines on deactivation, so the last tracked one is started again here;
        // on the first enable the name is still null and nothing starts.
        if (_lastCoroutineName != null)
        {
            StartCoroutine(_lastCoroutineName);
        }
        // A move that was in progress is resumed too when the tracked coroutine was the delayed
        // animation instead.
        if (_isUpdate && _lastCoroutineName != "StartMove")
        {
            StartCoroutine("StartMove");
        }
    }
    void OnDisable()
    {
        if (_lastCoroutineName != null)
        {
            StopCoroutine(_lastCoroutineName);
        }
    }
    /// <summary>
    /// Example: PlayAnimDelay("Stand_01", 1.5f) cancels any pending delayed play and plays Stand_01
    /// after 1.5 s, unless a move has started by then.
    /// </summary>
    public void PlayAnimDelay(string name, float delay)
    {
        _param.Key = name;
        _param.Value = delay;
        _lastCoroutineName = "StartPlayAnimDelay";

        StopCoroutine("StartPlayAnimDelay");
        StartCoroutine("StartPlayAnimDelay");
    }
    IEnumerator StartPlayAnimDelay()
    {
        string name = (string)_param.Key;
        float delay = (float)_param.Value;

        yield return new WaitForSeconds(delay);

        // A move started during the wait suppresses the delayed animation, so it cannot replace
        // the move's animation.
        if (_isUpdate == false)
        {
            PlayAnim(name);
        }
    }
    #endregion
    #region MonoBehaviour
    #endregion
    #region Method
    public void SetActive(bool flag)
    {
        gameObject.SetActive(flag);
    }

    public void SetPosition(Vector3 vPos)
    {
        transform.position = vPos;
    }

    public void SetRotation(Quaternion rotation)
    {
        transform.rotation = rotation;
    }
    #endregion
    #region IMove
    private Vector3 _vTargetPos { get; set; }

    /// <summary>
    /// 객체의 위치를 Troop동기화를 위해서 Battle Manager에 보고 합니다.
    /// <para>예) Window가 PopOut 하거나 Drag에 의한 객체의 위치변경이 있을때 호출하세요.</para>
    /// </summary>
    public void SynchObjectPositionForCamera()
    {
        // Reports the current position under the troop ID for position changes that do not go
        // through StartMove.
        CSCharacterObjectInfoManager.Instance.OnObejctMoved(transform.position, Par1_fin_troopobj_id);
    }

    /// <summary>
    /// 이동 시작시 animation과 목표위치를 설정합니다.
    /// </summary>
    /// <param name="startAnim"></param>
    /// <param name="aniTime">기본적으로 애니메이션의 시간으로 이동할 시간을 설정하면됩니다. 필요시 되거나 안되면 Inspector 프로퍼티에서 바꿔서 사용하세요</param>
    /// <param name="vTargetPos"></param>
    /// <param name="endAnim"></param>
    /// <param name="duringTime"></param>
    public void MoveToTagert(string startAnim, float aniTime, Vector3 vTargetPos, string endAnim, float duringTime)
    {
        // Inactive objects cannot run coroutines, so the call is dropped and no target is stored.
        if (gameObject.activeInHierarchy == false)
            return;

        if (PlayAnim(startAnim, aniTime))
        {
            RePositionAttachSprite();
        }

        // A target to the right selects LEFT; a target at the same x or to the left selects RIGHT.
        if (transform.position.x < vTargetPos.x)
        {
            SetDirect(SGDirection.LEFT);
        }
        else
        {
            SetDirect(SGDirection.RIGHT);
        }

        _vTargetPos = vTargetPos;
        _palyTime = duringTime;
        _distance = Vector2.Distance(transform.position, vTargetPos);
        // Speed is planar distance over duringTime: 10 units with duringTime 2 gives 5 units per
        // second. A duringTime of 0 makes the first step reach the target.
        _speed = _distance / _palyTime;
        _animName = endAnim;

        // When already moving, only target, speed and end animation change, and the running loop
        // uses them on its next frame.
        if (_isUpdate == false)
        {
            _lastCoroutineName = "StartMove";

            _isUpdate = true;
            StartCoroutine("StartMove");
        }
    }

    /// <summary>
    /// 이동을 멈추고, moveToTarget의 파타미터로 받은 endAnim 애니메이션으로 전환 합니다
    /// </summary>
    public void StopMove()
    {
        // Plays the stored end animation, but unlike arrival it does not call Free, so the target,
        // speed and end animation remain stored.
        StopCoroutine("StartMove");
        _isUpdate = false;

        PlayAnim();
    }

    IEnumerator StartMove()
    {
        while (_isUpdate)
        {
            // Converting to Vector2 drops z, so direction and distances are measured in x and y
            // while the new position keeps the current z.
            Vector2 vDir = _vTargetPos - this.transform.position;

            if (vDir != Vector2.zero)
            {
                vDir.Normalize();

                // The step is capped at the remaining distance so the object cannot overshoot the
                // target.
                float fStep = Mathf.Min(_speed * Time.deltaTime, Vector2.Distance(this.transform.position, _vTargetPos));
                Vector3 vNewPos = this.transform.position + (Vector3)vDir * fStep;

                // The manager may adjust vNewPos or refuse the step; on refusal the object stays
                // put this frame and the loop tries again next frame.
                if (CSCharacterObjectInfoManager.Instance.IsUpdateMove(this.transform.position, ref vNewPos, Par1_fin_troopobj_id))
                {
                    this.transform.position = vNewPos;
                    CSCharacterObjectInfoManager.Instance.OnObejctMoved(this.transform.position, Par1_fin_troopobj_id);
                }
            }

            yield return null;

            // Arrival is declared within 2 units, then the position snaps to the exact target; a
            // speed of 0 also ends the loop after one frame.
            if (_speed == 0 || Vector2.Distance(this.transform.position, _vTargetPos) < 2.0f)
            {
                this.transform.position = _vTargetPos;

                PlayAnim();

                Free();

                break;
            }
        }
    }

    /// <summary>
    /// Resets every movement field and calls the camera manager's SetEffect_InpuCamera with false.
    /// </summary>
    private void Free()
    {
        _isUpdate = false;
        _vTargetPos = Vector2.zero;
        _palyTime = 0;
        _distance = 0;
        _speed = 0;
        _animName = null;

        TSingleton<CSCameraManager>.Instance.SetEffect_InpuCamera(false);
    }

    /// <summary>
    /// Does nothing when no end animation is stored, as after Free has cleared it.
    /// </summary>
    private void PlayAnim()
    {
        if (_animName != null)
            PlayAnim(_animName);
    }

    bool _isUpdate = false;
    string _animName;
    #endregion

    #region Variable
    float _palyTime;
    float _speed;
    float _distance;
    #endregion

    #region SGGAME_NATIONs


    #region SPCharacterObjectInfo
    public abstract bool PlayAnim(string aniName);
    public abstract bool PlayAnim(string aniName, float aniTime);
    public abstract void PlayAnimOnce(string aniName);


    public abstract void SetDirect(SGDirection direct);

    public abstract void FadeIn();
    public abstract void FadeOut();

    public abstract void RePositionAttachSprite();
    #endregion
    protected abstract void Release();
    #region Release



    /// <summary>
    /// Stops movement and destroys the speech bubble clone by its name; subclasses call this from
    /// Release.
    /// </summary>
    protected void OnRelease()
    {

        StopCoroutine("StartMove");
        Free();

        if (m_csg1_36 != null)
        {
            TSingleton<CS2DAssetManager>.Instance.DestroyClone("g1_36", m_csg1_36.name);
        }
    }
    #endregion

    #region Event handlers

    public MouseOverDelegate mouseOverDelegate;
    public MouseEnterDelegate mouseEnterDelegate;
    public MouseDownDelegate mouseDownDelegate;
    public MouseExitDelegate mouseExitDelegate;
    public MouseUpDelegate mouseUpDelegate;
    public MouseDragDelegate mouseDragDelegate;

    /// <summary>
    /// Handlers are added with +=, so calling this twice subscribes each of them twice.
    /// </summary>
    public void Set_CharacterObjectEventHandler()
    {
        mouseDownDelegate += CSCharacterEventResponse.SPMouseDown;
        mouseUpDelegate += CSCharacterEventResponse.SPMouseUp;
        mouseEnterDelegate += CSCharacterEventResponse.SPMouseEnter;
        mouseExitDelegate += CSCharacterEventResponse.SPMouseExit;
        mouseOverDelegate += CSCharacterEventResponse.SPMouseOver;
        mouseDragDelegate += CSCharacterEventResponse.SPMouseDrag;
    }

    protected void OnMouseOver()
    {
        if (mouseOverDelegate != null) 
            mouseOverDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
    }

    protected void OnMouseEnter()
    {
        if (mouseEnterDelegate != null) 
            mouseEnterDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
    }

    void OnMouseDown()
    {
        // Left clicks go to the manager's OnTouched with the GameObject; mouseDownDelegate is
        // raised only from OnRightMouseDown, always with button 1.
        CSCharacterObjectInfoManager.Instance.OnTouched(gameObject);
    }

    public void OnRightMouseDown()
    {
        if (mouseDownDelegate != null)
            mouseDownDelegate(this, new SPClickEventArgs(1));
    }

    protected void OnMouseExit()
    {
        if (mouseExitDelegate != null)
            mouseExitDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
    }

    protected void OnMouseUp()
    {
    }

    /// <summary>
    /// Lets outside code raise the exit delegate, passing the currently held button.
    /// </summary>
    public void CheckOnMouseExit()
    {
        if (mouseExitDelegate != null)
            mouseExitDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
    }

    protected void OnMouseDrag()
    {
        // Drag events are not raised on smartphones.
        if (GlobalConfig.IsSmartPhone())
            return;

        if (mouseDragDelegate != null) 
            mouseDragDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
    }
    #endregion
    #endregion
}
