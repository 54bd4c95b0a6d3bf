/*
 * Serves as the base for UI panels, driving NGUI controls through a map from GameObject name to
 * Transform. AddUIGameObject fills the map, and both the lookup helpers and the event adders read
 * it. The event adders bind EventDelegates by method name to buttons, toggles and popup lists, and
 * most of them also attach UI sounds. Content updates walk child transforms and call UpdateControl
 * on each one. Names registered in SpecialControlHandler get their text from that handler, and all
 * other names get it from the StringManager UI table; the result goes to an NGUIUpdator. Each
 * control's UIContents stores its keys and params so RefreshControl can replay them later, and
 * OnMsg2 routes UIMessage values to these walks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract partial class UIManager2 : MonoBehaviour
{
    /// <summary>
    /// The handler returns the text to show and sets resultType, which UpdateNGUIControl then uses
    /// to decide how the control applies that text.
    /// </summary>
    protected delegate string ProcessSpecialControlFn(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<long> xxxPar);

	protected abstract void OnDestroy();
	protected string _TitleStr = string.Empty;
	/// <summary>
	/// Keyed by GameObject name. A name present here makes UpdateControl, RefreshControl and
	/// ResetControl call the handler instead of reading the string table.
	/// </summary>
	protected Dictionary<string, ProcessSpecialControlFn> SpecialControlHandler = new Dictionary<string, ProcessSpecialControlFn>();
	/// <summary>
	/// Keyed by GameObject name. AddUIGameObject keeps the first Transform it finds for each name,
	/// so later objects with a duplicate name never enter the map.
	/// </summary>
	protected Dictionary<string, Transform> _UIGameObjectMap = new Dictionary<string, Transform>();

    protected void Release()
    {
    }

	void Awake()
	{
	}

	protected virtual void InitUIManager()
	{

	}

    public void OnLoaded()
    {
        // Derived setup runs before the tooltip and sound hookups that are keyed by this panel's
        // name.
        InitUIManager();
        // The method names passed here match OnPressUI and OnReleaseUI below.
        CSTooltipManager.Instance.OnAddEventAuto(this.gameObject.name, "OnPressUI", "OnReleaseUI");
        CSSoundManager.Instance.OnPlaySoundUI(this.gameObject.name);

        // Without the includeInactive flag, cameras on inactive children are skipped.
        Camera[] cams = this.gameObject.GetComponentsInChildren<Camera>();

        foreach (Camera cam in cams)
        {
            CSCameraManager.Instance.SetResolutionCamera(cam);
        }
    }

	public void CallToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{
		// Public entry point that lets other objects reach the protected virtual handler that
		// derived panels override.
		this.ToggleEventHandlerOnlyGrid(a_Param, a_GO);
	}

	protected virtual void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
	{

	}

    public virtual void InitParameter(DialogBasicInfo a_dialongBasicInfo)
	{
	}

	private NGUIUpdator GetMyNGUIUpdator(GameObject a_go)
	{
		// Adds the updator on first use, so every control passed to UpdateNGUIControl ends up
		// carrying one.
		NGUIUpdator _updator = a_go.GetComponent<NGUIUpdator>();
		if (_updator == null)
		{
			_updator = a_go.AddComponent<NGUIUpdator>();
		}
		return _updator;
	}	

	public void AutoRegisterToggleOnGridTxt(string a_uiObjectName, int a_Param, GameObject a_GO)
	{
		// The toggle's onChange calls ToggleEventHandlerOnlyGrid(a_Param, a_GO). A null a_GO makes
		// the toggle's own GameObject the argument.
		EventToggleAdder(a_uiObjectName, "ToggleEventHandlerOnlyGrid", a_Param, a_GO);
	}

	
	/// <summary>
	/// 그리드 컨트롤러의 토글버튼에 게임오브젝트의 '자신' 과 함께 ID를 넘겨 호출하는 이벤트를 제거 한다.
	/// </summary>
	public void DeleteRegisterToggleOnGridTxt(string a_uiObjectName, GameObject a_GO)
	{
        // Clears every onChange delegate on a_GO's toggle, including the sound callback added by
        // EventToggleAdder. The name argument is not consulted.
        a_GO.GetComponent<UIToggle>().onChange.Clear();
	}

	public bool GetUIGameObject(string a_key, out Transform a_Transform)
	{
		// Returns false for an unregistered name and logs nothing, unlike the overload below.
		return _UIGameObjectMap.TryGetValue(a_key, out a_Transform);
	}

	protected Transform GetUIGameObject(string a_key)
	{
		// The missing-key log only appears in debug builds, so callers must handle a null result
		// themselves.
		if (_UIGameObjectMap.ContainsKey(a_key))
		{
			return _UIGameObjectMap[a_key];
		}
		else
		{
			if (CSUtils.IsDebug())
				Debug.LogError("Exception Error : Can Not Found Key : [ " + a_key + " ]");
			return null;
		}
	}

	protected GameObject GetGameObject(string a_Key)
	{
		Transform curTransform = GetUIGameObject(a_Key);

		if (curTransform == null)
		{
			if (CSUtils.IsDebug())
				Debug.LogError("Exception Error : Can Not Found Key : [ " + a_Key + " ]");
			return null;
		}

		return curTransform.gameObject;
	}

	protected UIContents GetUIContents(string a_key)
	{
		// Returns null when the name is not mapped or when the object carries no UIContents
		// component.
		Transform t = GetUIGameObject(a_key);
		if (t != null)
		{
			return t.gameObject.GetComponent<UIContents>();
		}
		
		if(CSUtils.IsDebug())
			Debug.Log("1 GetUIContents fail" + a_key);
		return null;
	}

	protected void EventToggleAdder(string a_uiObjectName, string a_FunName, int a_Parint, GameObject a_Go)
	{
		Transform thisTF;
		if (GetUIGameObject(a_uiObjectName, out thisTF))
		{
			// A mapped Transform whose object was destroyed compares equal to null under Unity's
			// overloaded equality, so this check catches it.
			if (thisTF == null)
			{
				Debug.LogError("EventToggleAdder tran is null " + a_uiObjectName);
				return;
			}

			if (a_Go == null)
				a_Go = thisTF.gameObject;

			// Parameters are filled by index, so the method named by a_FunName must take an int
			// followed by a GameObject.
			var ed = new EventDelegate(this, a_FunName);
			ed.parameters[0] = new EventDelegate.Parameter();
			ed.parameters[0].value = a_Parint;
			ed.parameters[1] = MakeParameter(a_Go, typeof(GameObject));
			EventDelegate.Add(thisTF.GetComponent<UIToggle>().onChange, ed);

            // The sound callback is appended after the handler and is keyed by the control's name.
            EventSoundCallBack(thisTF.GetComponent<UIToggle>().onChange, a_uiObjectName);
		}
		else
		{
			// Reached when the name is absent from the map, in which case nothing is bound.
			if (CSUtils.IsDebug())
				Debug.Log("The same key already exists : [ " + a_uiObjectName + " ]");
		}
	}

	protected void EventToggleAdder(string a_uiObjectName, string a_FunName, int a_intPar = 0)
	{
		EventToggleAdder(a_uiObjectName, a_FunName, a_intPar, null);
	}

	protected void EventButtonAdder(string a_uiObjectName, string a_FunName, long a_Param)
	{
        Transform tempT;
		if (GetUIGameObject(a_uiObjectName, out tempT))
		{
			// The long is boxed into the first parameter, so the named method needs exactly one
			// parameter that can take it.
			EventDelegate ed = new EventDelegate(this, a_FunName);
			ed.parameters[0] = new EventDelegate.Parameter();
			ed.parameters[0].value = a_Param;
			// Assumes the mapped object carries a UIButton.
			EventDelegate.Add(tempT.GetComponent<UIButton>().onClick, ed);
            EventSoundCallBack(tempT.GetComponent<UIButton>().onClick, a_uiObjectName);
		}
		else
		{
			if (CSUtils.IsDebug())
				Debug.Log("error GetUIGameObject have no : [ " + a_uiObjectName + " ]");
		}
	}

	protected void EventButtonAdder(string a_uiObjectName, string a_FunName)
	{
        Transform tempT;
		if (GetUIGameObject(a_uiObjectName, out tempT))
		{
			EventDelegate ed = new EventDelegate(this, a_FunName);
			EventDelegate.Add(tempT.GetComponent<UIButton>().onClick, ed);
            EventSoundCallBack(tempT.GetComponent<UIButton>().onClick, a_uiObjectName);
		}
		else
		{
			if (CSUtils.IsDebug())
				Debug.Log("error GetUIGameObject have no : [ " + a_uiObjectName + " ]");
		}
	}

	protected void EventPopupListAdder(string a_uiObjectName, string a_FunName)
	{
        Transform tempT;
		if (GetUIGameObject(a_uiObjectName, out tempT))
		{
			EventDelegate ed = new EventDelegate(this, a_FunName);
			// The handler receives the popup list's own GameObject. No sound callback is attached
			// here.
			ed.parameters[0] = MakeParameter(tempT.gameObject, typeof(GameObject));
			EventDelegate.Add(tempT.GetComponent<UIPopupList>().onChange, ed);
		}
		else
		{
			if (CSUtils.IsDebug())
				Debug.Log("error GetUIGameObject have no : [ " + a_uiObjectName + " ]");
		}
	}

	protected void EventButtonAdder_ParamGameObject(string a_uiObjectName, string a_FunName)
	{
        Transform tempT;
		if (GetUIGameObject(a_uiObjectName, out tempT))
		{
			EventDelegate ed = new EventDelegate(this, a_FunName);
			EventDelegate.Parameter par = new EventDelegate.Parameter();
			par.obj = tempT.gameObject;
			par.expectedType = typeof(GameObject);
			ed.parameters[0] = par;
			EventDelegate.Add(tempT.GetComponent<UIButton>().onClick, ed);
            EventSoundCallBack(tempT.GetComponent<UIButton>().onClick, a_uiObjectName);
		}
		else
		{
			if (CSUtils.IsDebug())
				Debug.Log("error GetUIGameObject have no : [ " + a_uiObjectName + " ]");
		}
	}

    void EventSoundCallBack(List<EventDelegate> a_List, string a_Name)
    {
        CSSoundManager.Instance.EventCallSoundUI(a_List, a_Name);
    }


    /// <summary>
    /// Attaches sound callbacks to every button and toggle under a_GO, including inactive ones.
    /// Button names are used as they are, while toggle names containing "_ixxxi_" are first passed
    /// through CSUtilManager.FirstPrevSTR.
    /// </summary>
    void EventSoundCallBackGrid(GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIButton[] buttons = a_GO.GetComponentsInChildren<UIButton>(true);
            for (int i = 0; i < buttons.Length; i++)
            {
                EventSoundCallBack(buttons[i].onClick, buttons[i].name);
            }

            UIToggle[] toggles = a_GO.GetComponentsInChildren<UIToggle>(true);

            for (int i = 0; i < toggles.Length; i++)
            {
                string toggleName = toggles[i].name;

                if (toggles[i].name.Contains("_ixxxi_"))
                {
                    toggleName = CSUtilManager.FirstPrevSTR(toggleName, "_ixxxi_");
                }

                EventSoundCallBack(toggles[i].onChange, toggleName);
            }
        }
    }

    EventDelegate.Parameter MakeParameter(UnityEngine.Object _value, Type _type)
	{
		// A GameObject argument selects this overload over the object overload further down,
		// because UnityEngine.Object is the more specific parameter type.
		return new EventDelegate.Parameter() { obj = _value, expectedType = _type };
	}

	public void UpdateProgressBar(string a_uiObjectName, float startValue, float endedValue, float anitime, float delay)
	{
		// FindGameObject tries the map first, then the active children. An unknown name does
		// nothing.
		GameObject go = FindGameObject(a_uiObjectName);

		if (go != null)
		{
			UpdateProgressBar(go, startValue, endedValue, anitime, delay);
		}
	}

	public void UpdateProgressBar(GameObject a_GO, float startValue, float endedValue, float anitime, float delay = 0)
	{
		GameObject go = a_GO;
		if (go != null)
		{
			UIProgressBar progressBar = go.GetComponent<UIProgressBar>();
			if (progressBar != null)
			{
				if (LeanTween.isTweening(go))
				{
					// LeanTween.cancel(go) stops every tween on the object, so a new call replaces
					// any bar animation that is still running.
					LeanTween.cancel(go);
				}

				// Tweens from startValue to endedValue over anitime seconds after the delay. For
				// example, 0.2 to 0.8 over 1 s passes through about 0.5 at half time. The
				// completion callback then writes the exact end value.
				LeanTween.value(go, startValue, endedValue, anitime)
					.setDelay(delay)
					.setOnUpdate((Action<float>)((float a_Value) =>
					{
						progressBar.value = a_Value;
					}))
					.setOnComplete((Action)(() =>
					{
						progressBar.value = endedValue;
					}));
			}
		}
	}

	public void UpdateProgressNumberLabel(string a_uiObjectName, float startValue, float endValue, float anitime, float delay)
	{
		GameObject go = FindGameObject(a_uiObjectName);
		if (go != null)
		{
			UpdateProgressNumberLabel(go, startValue, endValue, anitime, delay);
		}
	}

	public void UpdateProgressNumberLabel(GameObject go, float startValue, float endValue, float anitime, float delay = 0)
	{
		// go must not be null. A GameObject without a UILabel is left unchanged.
		UILabel uiLabel = go.GetComponent<UILabel>();
		if (uiLabel != null)
		{
            CSActionManager.Instance.OnUpdateLabelValue(uiLabel, startValue, endValue, anitime, delay);
		}
	}

    // 선택한 스킬이미지의 레벨 애니메이션
    public void UpdateSkillValueLabel(GameObject go, Int64 startValue, Int64 endValue, float anitime, float delay)
    {
        // Stops any earlier move so the float restarts from the origin. A cancelled tween does not
        // run its completion callback.
        LeanTween.cancel(go);
        go.SetActive(true);

        // The sign of startValue minus endValue picks the label. With start 5 and end 3, the value
        // is 2 and the first label shows "2". With start 3 and end 5, the value is -2, gets
        // negated, and the second label shows "2".
        Int64 value = startValue - endValue;

        bool isPlus = false;

        if (value > 0)
        {
            isPlus = true;
        }
        else
        {
            value = value * (-1);
        }

        // No change hides the object right away.
        if (value == 0)
        {
            go.SetActive(false);
            return;
        }

        UILabel[] labels = go.GetComponentsInChildren<UILabel>();

        // Labels come in hierarchy order. With any count other than two, the object stays active
        // and shows nothing new.
        if (labels.Length == 2)
        {
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].text = string.Empty;
            }

            UILabel uiLabel = null;

            if (isPlus)
            {
                uiLabel = labels[0];
            }
            else
            {
                uiLabel = labels[1];
            }

            uiLabel.text = value.ToString();

            go.transform.localPosition = Vector3.zero;
            // Rises to local y 30 over 1.3 times anitime, then snaps back to the origin and hides.
            LTDescr action =
                LeanTween.moveLocalY(go, 30f, anitime * 1.3f)
                .setDelay(delay);

            action.setOnComplete(
                () =>
                {
                    go.transform.localPosition = Vector3.zero;
                    go.SetActive(false);
                }
                );
        }
    }

	public void UpdateGridByKeyValue(string a_uiObjectName, Int64 keyValue)
	{
		GameObject uiGO = FindGameObject(a_uiObjectName);
		if (uiGO != null)
		{
			// The object is activated even when it carries no NGUIGridBuilder.
			uiGO.SetActive(true);
			NGUIGridBuilder gridBuilder = uiGO.GetComponent<NGUIGridBuilder>();
			if (gridBuilder != null)
			{
				UpdateGridControls(uiGO, gridBuilder, keyValue);
			}
		}
	}

	public NGUIGridBuilder GetNGUIGridbuilder(string a_uiparentObjectName)
	{
		NGUIGridBuilder tempScript = null;

		GameObject uiGO = FindGameObject(a_uiparentObjectName);
		if (uiGO != null)
		{
			tempScript = uiGO.GetComponent<NGUIGridBuilder>();
		}

		return tempScript;
	}

	public void UpdateGridByIndex(string a_uiObjectName, Int64 a_index)
	{
		GameObject uiGO = FindGameObject(a_uiObjectName);
		if (uiGO != null)
		{
			uiGO.SetActive(true);
			NGUIGridBuilder gridBuilder = uiGO.GetComponent<NGUIGridBuilder>();
			if (gridBuilder != null)
			{
				// The index is cast to Int32 before the lookup, and only the KeyValue of the sort
				// entry at that index reaches UpdateGridControls.
				LanvoTra.SortingData2 tempData = new LanvoTra.SortingData2();
				gridBuilder.GetSortData((Int32)a_index, out tempData);
				UpdateGridControls(uiGO, gridBuilder, tempData.KeyValue);
			}
		}
	}

    /// <summary>
    /// Hook for derived panels. The base version does nothing.
    /// </summary>
    public virtual void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, Int64 a_KeyValue)
    {

    }

	public void UpdateContents(GameObject uigo, Int64 KeyVarName, Int64 KeyValue, List<Int64> xxxPar = null, Boolean isDisableUIUpdate = false)
	{
		if (uigo == null)
		{
			return;
		}
		Transform[] transforms;
		// The returned array includes uigo itself. Passing true for isDisableUIUpdate adds
		// inactive children, while the default false visits only active ones.
		transforms = uigo.transform.GetComponentsInChildren<Transform>(isDisableUIUpdate);

		for (Int32 i = 0; i < transforms.Length; i++)
		{
			UpdateControl(transforms[i].gameObject, KeyVarName, KeyValue, xxxPar);
		}
	}

	public void UpdateContentsOnOneObject(GameObject uigo, Int64 KeyVarName, Int64 KeyValue, List<Int64> xxxPar)
	{
		// Does nothing for an object that is not active by itself.
		if (uigo == null || uigo.activeSelf != true)
		{
			return;
		}

        EventSoundCallBackGrid(uigo);

		Transform[] transforms;
		transforms = uigo.transform.GetComponentsInChildren<Transform>(false);

		for (Int32 i = 0; i < transforms.Length; i++)
		{
			if (transforms[i] != null)
			{
				UpdateControl(transforms[i].gameObject, KeyVarName, KeyValue, xxxPar);
			}
		}

		// The array above already held uigo, so this call updates it a second time, after its
		// children.
		UpdateControl(uigo, KeyVarName, KeyValue, xxxPar);
	}

	void SetUIContents(GameObject uigo, Int64 KeyVarName, Int64 KeyValue, List<Int64> xxxPar = null)
	{
		// Adds the component lazily. A null xxxPar keeps any previously stored params, while the
		// key name and key value are always overwritten.
		UIContents tempScript = uigo.GetComponent<UIContents>();
		if (tempScript == null)
		{
			tempScript = uigo.AddComponent<UIContents>();
		}

		if (xxxPar != null)
		{
			tempScript.SetParams(xxxPar);
		}
		tempScript.SetKeyName(KeyVarName);
		tempScript.SetKeyValue(KeyValue);
	}

	public void ResetContents()
	{
		Transform[] transforms;
		// Visits every child, inactive ones included, but ResetControl only acts on names
		// registered in SpecialControlHandler.
		transforms = base.transform.GetComponentsInChildren<Transform>(true);

		for (Int32 i = 0; i < transforms.Length; i++)
		{
			ResetControl(transforms[i].gameObject);
		}
	}

	protected void ResetControl(GameObject uigo)
	{
		if (uigo == null)
		{
			return;
		}

		ScriptNameType contentsNameType = ScriptNameType.None;
		string ResultString = string.Empty;

		if (SpecialControlHandler.ContainsKey(uigo.name))
		{
			// Stores zero keys, calls the handler with zeros, and pushes an empty string with the
			// type the handler set. The handler's returned text is discarded.
			SetUIContents(uigo, 0L, 0L, null);
			SpecialControlHandler[uigo.name](uigo, 0L, 0L, out contentsNameType, null);
			GetMyNGUIUpdator(uigo).UpdateNGUIControl(uigo, contentsNameType, ResultString);
		}
	}

	public void RefreshContents()
	{
		// Replays every special control under this panel from its stored keys, then runs the
		// RefreshUI hook.
		Transform[] transforms = base.transform.GetComponentsInChildren<Transform>(true);
		for (Int32 i = 0; i < transforms.Length; i++)
		{
			RefreshControl(transforms[i].gameObject);
		}
		RefreshUI();
	}

	public void RefreshChildren(GameObject uigo)
	{
		if (uigo == null)
		{
			return;
		}
		Transform[] transforms = uigo.transform.GetComponentsInChildren<Transform>(true);

		for (Int32 i = 0; i < transforms.Length; i++)
		{
            RefreshControl(transforms[i].gameObject);
		}
	}

	protected void RefreshControl(GameObject uigo)
	{
		if (uigo == null)
		{
			return;
		}

		ScriptNameType contentsNameType = ScriptNameType.None;
		string ResultString = string.Empty;

		if (SpecialControlHandler.ContainsKey(uigo.name))
		{
			// Relies on a UIContents already being present. SetUIContents adds one during
			// UpdateControl or ResetControl.
			UIContents tempScript = uigo.GetComponent<UIContents>();
			Int64 largeIntKeyValue = tempScript.GetKeyValue();
			Int64 largeIntKeyName = tempScript.GetKeyname();

			List<Int64> xxxPar = tempScript.GetParams();
			ProcessSpecialControlFn chkType2;
			chkType2 = SpecialControlHandler[uigo.name];
			ResultString = chkType2(uigo, largeIntKeyName, largeIntKeyValue, out contentsNameType, xxxPar);
			GetMyNGUIUpdator(uigo).UpdateNGUIControl(uigo, contentsNameType, ResultString);

            UILabel uiLabel = uigo.GetComponent<UILabel>();
            if (uiLabel)
            {
                // Runs after the updator has written the text, so the label's font is refreshed
                // for the new content.
                uiLabel.RefreshFont();
            }
		}
	}

	protected void UpdateControl(GameObject uigo, Int64 KeyVarName, Int64 KeyValue, List<Int64> xxxPar)
	{
		if (uigo == null)
		{
			return;
		}

		// StringName is the type used when nothing overrides it. Special handlers and the string
		// table both set it through the out parameter.
		ScriptNameType contentsNameType = ScriptNameType.StringName;
		string ResultString = string.Empty;

		if (SpecialControlHandler.ContainsKey(uigo.name))
		{
			SetUIContents(uigo, KeyVarName, KeyValue, xxxPar);
			ProcessSpecialControlFn chkType2;
			chkType2 = SpecialControlHandler[uigo.name];
			ResultString = chkType2(uigo, KeyVarName, KeyValue, out contentsNameType, xxxPar);
		}
		else
		{
			// Non-special controls look up their text by object name, params and keys. The keys
			// are stored in both branches below, so RefreshControl sees them either way.
			ResultString = LanvoTra.StringManager.Instance.GetStringFromUITable2(uigo.name, xxxPar, KeyVarName, KeyValue, out contentsNameType);

			if (string.IsNullOrEmpty(ResultString))
			{
				SetUIContents(uigo, KeyVarName, KeyValue, xxxPar);
			}
			else
			{
				SetUIContents(uigo, KeyVarName, KeyValue, xxxPar);
			}
		}

		// The result is pushed even when it is empty.
		GetMyNGUIUpdator(uigo).UpdateNGUIControl(uigo, contentsNameType, ResultString);
	}

	protected GameObject FindGameObject(string a_uiObjectName)
	{
		Transform tempT;
		if (GetUIGameObject(a_uiObjectName, out tempT))
		{
			return tempT.gameObject;
		}

		// The fallback search skips inactive children and returns the first exact name match,
		// which may be the root itself.
		Transform[] childList = gameObject.GetComponentsInChildren<Transform>();

		for (int i = 0; i < childList.Length; ++i)
		{
			if (childList[i].gameObject.name.Equals(a_uiObjectName))
			{
				return childList[i].gameObject;
			}
		}
		return null;
	}

	public void DeleteUIGameObject(Transform t)
	{
		// Removes the map entry for that name even when it points to a different object that
		// shares the name.
		if (_UIGameObjectMap.ContainsKey(t.gameObject.name))
		{
			_UIGameObjectMap.Remove(t.gameObject.name);
		}
	}

	public void AddUIGameObject(Transform a_Parents)
	{
		// Includes a_Parents itself and its inactive children. Names already in the map keep their
		// first Transform.
		Transform[] child = a_Parents.GetComponentsInChildren<Transform>(true);

		for (Int32 i = 0; i < child.Length; i++)
		{
			if (_UIGameObjectMap.ContainsKey(child[i].gameObject.name) == false)
			{
				_UIGameObjectMap.Add(child[i].gameObject.name, child[i]);
			}
		}
	}

	/// <summary>
	/// UI 제어등의 실행명령 수행시, Message UI_UPADATE를 사용이 용이함
	/// </summary>
	public void Refresh()
	{
		if (base.gameObject != null)
		{
            // Keys default to 0 when this object has no UIContents.
            UIContents uiContents = base.gameObject.GetComponent<UIContents>();

            Int64 keyName = 0;
            Int64 keyValue = 0;

            if (uiContents != null)
            {
                keyName = uiContents.GetKeyname();
                keyValue = uiContents.GetKeyValue();
            }

			// The message targets this object's own name, which OnMsg2 resolves through the map or
			// the child search.
			OnMsg2(base.gameObject.name, UIMessage.UI_UPDATE, keyName, keyValue, string.Empty);
		}
	}

    /// <summary>
    /// 객체명을 대상으로 효율적으로 제어하고자 할 때 사용
    /// </summary>
    public virtual void OnMsg2(string a_Name, UIMessage a_MessageID, Int64 a_KeyName, Int64 a_KeyValue, string a_Par)
	{
		// UI_UPDATE resolves its target from a_Name, while every other case uses a_Par. Every case
		// passes null params, so the params stored in UIContents are kept.
		switch (a_MessageID)
		{
			// 특정 메시지 처리 필요한 부분은 파생 클래스에서 OverRide함
			case UIMessage.UI_UPDATE:
				{
					GameObject uigo;
					Transform t;
					if (GetUIGameObject(a_Name, out t))
					{
						uigo = t.gameObject;
					}
					else
					{
						uigo = FindGameObject(a_Name);
					}

					if (uigo != null)
					{
						// true makes the walk include inactive children.
						Boolean isDisable = true;
						UpdateOpenListUI(uigo, a_KeyName, a_KeyValue, null, isDisable);
					}
				}
				break;
			case UIMessage.UI_UPDATE_PAR_GAMEOBJECT:
				{
					GameObject uigo;
					Transform t;
					if (GetUIGameObject(a_Par, out t))
					{
						uigo = t.gameObject;
					}
					else
					{
						uigo = FindGameObject(a_Par);
					}

					if (uigo != null)
					{
						// The target and all of its children are activated first, so the walk
						// below reaches every control.
						uigo.SetActive(true);
                        UtilHelper.SetActiveGameOjbectWithAllChilds(uigo, true);
                        Boolean isDisable = true;
						UpdateOpenListUI(uigo, a_KeyName, a_KeyValue, null, isDisable);
					}
				}
				break;
			case UIMessage.UI_DISABLEACTIVE_GAMEOBJECT:
				{
					GameObject uigo;
					Transform t;
					if (GetUIGameObject(a_Par, out t))
					{
						uigo = t.gameObject;
					}
					else
					{
						uigo = FindGameObject(a_Par);
					}

					if (uigo != null)
					{
						uigo.SetActive(false);
					}
				}
				break;
			case UIMessage.UI_UPDATE_IN_CHILDRENS:
				{
					GameObject uigo;
					Transform t;
					if (GetUIGameObject(a_Par, out t))
					{
						uigo = t.gameObject;
					}
					else
					{
						uigo = FindGameObject(a_Par);
					}

					if (uigo != null)
					{
						// Only children that are currently active are updated.
						Boolean isDisable = false;
						UpdateOpenListUI(uigo, a_KeyName, a_KeyValue, null, isDisable);
					}
				}
				break;
			case UIMessage.UI_UPDATE_DE_CHILDRENS:
				{
					GameObject uigo;
					Transform t;
					if (GetUIGameObject(a_Par, out t))
					{
						uigo = t.gameObject;
					}
					else
					{
						uigo = FindGameObject(a_Par);
					}

					if (uigo != null)
					{
						Boolean isDisable = true;
						UpdateOpenListUI(uigo, a_KeyName, a_KeyValue, null, isDisable);
					}
				}
				break;
			default:
				break;
		}
	}

	EventDelegate.Parameter MakeParameter(object obj, Type type)
	{
		// Chosen only for arguments that are not UnityEngine.Object. The cast throws
		// InvalidCastException for anything other than a GameObject.
		return new EventDelegate.Parameter() { obj = (GameObject)obj, expectedType = type };
	}

	void UpdateOpenListUI(GameObject a_UIGO, Int64 a_KeyVarName, Int64 a_KeyValue, List<Int64> a_OnxxxPar, Boolean a_IsDisableControlUpdate)
	{
		if (a_UIGO == null)
		{
			return;
		}
		Transform[] transformArr;
		// Includes a_UIGO itself. The flag decides whether inactive children are visited.
		transformArr = a_UIGO.transform.GetComponentsInChildren<Transform>(a_IsDisableControlUpdate);

		for (int i = 0; i < transformArr.Length; i++)
		{
			UpdateControl(transformArr[i].gameObject, a_KeyVarName, a_KeyValue, a_OnxxxPar);
		}
	}

	/// <summary>
	/// UI_info 전송형 업데이트 관리 함수
	/// </summary>
    public virtual void Update_UI(Int64 keyValue, Int64 keyName = 0, UITab tab = UITab.DEFAULT)
	{

	}

    public virtual void SetToggle(UITab tab, Int64 keyValue = 0, Int64 keyName = 0)
    {

    }

    public virtual void OnBackButton()
    {
        // Acts only when UIPrefabManager recognises this panel's name. It then deletes the panel
        // and resets the notice data.
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(this.name))
        {
            TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
            TSingleton<CSNoticeWrapper>.Instance.ResetData();
        }
    }

	public virtual void RefreshUI()
	{

	}

    public void AddOnPressEvent(string controlName, string Pressfunc, string Releasefunc, Int64 par1, Int64 isLongPress = 1)
    {
        // Registers under this panel's name and the control name, with par1 passed through to the
        // tooltip manager.
        TSingleton<CSTooltipManager>.Instance.OnAddEventUI(par1, this.gameObject.name, controlName, Pressfunc, Releasefunc);
    }    

    protected virtual void OnPressUI(GameObject a_GO, Int64 a_KEY)
    {
        // The tooltip text key is read from the "Tooltip" table by a_KEY. The "s4_1" panel is then
        // opened and cast to CSS4_1.
        string tempMessageKey = CSVDataParser.Instance.GetKoreanName("Tooltip", "TTIP_MESSAGE", a_KEY);
        CSS4_1 temp4_1 = (CSS4_1)TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0L, 0L, false);

        if (temp4_1 != null)
        {
            ScriptNameType keyType;

            UIContents tempUIContents = a_GO.GetComponent<UIContents>();
            // Without a UIContents on the pressed object, the panel opens but its text is never
            // set.
            if (tempUIContents != null)
            {
                temp4_1.SetText(LanvoTra.StringManager.Instance.MakeString(tempMessageKey, tempUIContents.GetParams(), 0, tempUIContents.GetKeyValue(), out keyType));
                temp4_1.SetLimit(0);
            }
        }
    }

    protected virtual void OnReleaseUI(GameObject a_GO, Int64 a_KEY)
    {
        // Closes the panel that OnPressUI opened.
        TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
    }

	public virtual void OnOpenAct()
	{

	}

	public virtual void OnCloseAct()
	{

	}

	public virtual void Reset()
	{

	}

	public void SetTitle(string title)
	{
		// GetTitle returns an empty string until this is called.
		_TitleStr = title;
	}

	public string GetTitle()
	{
		return _TitleStr;
	}
}
