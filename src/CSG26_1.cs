/*
 * Drives a three-tab settings screen (config, account, info) on top of UIManager2. InitUIManager
 * registers per-control callbacks that supply label text, image names or current values, wires
 * buttons, toggles, sliders and the language dropdown to handlers, caches the three tab roots and
 * opens tab 1. Handlers write user changes into CSSoundManager, PlayerPrefsInfo and GlobalConfig,
 * then send UIPrefabManager messages naming the control or tab root that should be redrawn. Sound
 * changes apply live, and OnBackButton passes them to OnUpdateSave. mCurrTab remembers the
 * selected tab so the public ChangeTab() can show it again.
 */
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;
public class CSG26_1 : UIManager2
{
	/// <summary>
	/// Root objects of the three tabs, cached in InitUIManager; ChangeTab dereferences them, so
	/// they must be set before any tab change.
	/// </summary>
	private GameObject mConfigTab;
	private GameObject mAccountTab;
	private GameObject mInfoTab;

	/// <summary>
	/// Selected tab number, 1 to 3. It starts at 1 to match the ChangeTab(1) call at init and is
	/// updated only by OnChangeTab.
	/// </summary>
	private long mCurrTab = 1;

	protected override void OnDestroy()
	{
		Release();
	}

	/// <summary>
	/// Sliders and mute toggles change CSSoundManager immediately, so this is where the accumulated
	/// sound changes go to OnUpdateSave, before the base back handling runs.
	/// </summary>
	public override void OnBackButton()
	{
		// 사운드 세팅값을 서버 전송.
		TSingleton<CSSoundManager>.Instance.OnUpdateSave();

		base.OnBackButton();
	}

	protected override void InitUIManager()
	{
		// Each entry maps a control name to a callback whose returned string is read according to
		// the resultType it sets: text for StringName, an image name for ImageName, nothing for
		// None.
		SpecialControlHandler.Add("g26_1_0_2_Label", Onxxx_g26_1_0_2_Label);
		SpecialControlHandler.Add("g26_1_1_0_0_0_Label", Onxxx_g26_1_1_0_0_0_Label);
		SpecialControlHandler.Add("g26_1_1_0_1_0_Label", Onxxx_g26_1_1_0_1_0_Label);
		SpecialControlHandler.Add("g26_1_1_0_2_0_Label", Onxxx_g26_1_1_0_2_0_Label);
		// The second label in each tab button reuses the first label's callback, so both labels of
		// a tab show the same localized text.
		SpecialControlHandler.Add("g26_1_1_0_0_2_Label", Onxxx_g26_1_1_0_0_0_Label);
		SpecialControlHandler.Add("g26_1_1_0_1_2_Label", Onxxx_g26_1_1_0_1_0_Label);
		SpecialControlHandler.Add("g26_1_1_0_2_2_Label", Onxxx_g26_1_1_0_2_0_Label);
		SpecialControlHandler.Add("g26_1_1_1_1_0_Label", Onxxx_g26_1_1_1_1_0_Label);
		SpecialControlHandler.Add("g26_1_1_1_2_0_Label", Onxxx_g26_1_1_1_2_0_Label);
		SpecialControlHandler.Add("g26_1_1_1_3_0_Label", Onxxx_g26_1_1_1_3_0_Label);
		SpecialControlHandler.Add("g26_1_1_1_4_0_Label", Onxxx_g26_1_1_1_4_0_Label);
		SpecialControlHandler.Add("g26_1_1_1_5_0_Label", Onxxx_g26_1_1_1_5_0_Label);
		// Slider and toggle callbacks return no text. They copy the stored sound or preference
		// value into the control so it matches current state whenever it is refreshed.
		SpecialControlHandler.Add("g26_1_1_1_1_1_Slider", Onxxx_MusicSlider);
		SpecialControlHandler.Add("g26_1_1_1_1_4_MuteToggle", Onxxx_MusicToggle);
		SpecialControlHandler.Add("g26_1_1_1_2_1_Slider", Onxxx_EffectSlider);
		SpecialControlHandler.Add("g26_1_1_1_2_4_MuteToggle", Onxxx_EffectToggle);
		SpecialControlHandler.Add("g26_1_1_1_3_1_Toggle", Onxxx_NotifyToggle);
		SpecialControlHandler.Add("g26_1_1_1_4_1_Toggle", Onxxx_BattleDenyToggle);
		SpecialControlHandler.Add("g26_1_1_1_5_1_Toggle", Onxxx_BattleLogToggle);
		SpecialControlHandler.Add("g26_1_1_2_1_1_1_Name", Onxxx_g26_1_1_2_1_1_1_Name);
		SpecialControlHandler.Add("g26_1_1_2_1_2_1_Name", Onxxx_g26_1_1_2_1_2_1_Name);
		SpecialControlHandler.Add("g26_1_1_2_1_3_1_Name", Onxxx_g26_1_1_2_1_3_1_Name);
		SpecialControlHandler.Add("g26_1_1_2_1_4_1_Name", Onxxx_g26_1_1_2_1_4_1_Name);
		SpecialControlHandler.Add("g26_1_1_2_2_1_1_Name", Onxxx_g26_1_1_2_2_1_1_Name);
		SpecialControlHandler.Add("g26_1_1_2_2_2_1_Name", Onxxx_g26_1_1_2_2_2_1_Name);
		SpecialControlHandler.Add("g26_1_1_2_0_0_1_1_0_1_Toggle", Onxxx_PushNotificationToggle);
		SpecialControlHandler.Add("g26_1_1_2_3_Language", Onxxx_g26_1_1_2_3_Language);
		SpecialControlHandler.Add("g26_1_1_2_3_0_Dropdown", Onxxx_g26_1_1_2_3_0_Dropdown);
		SpecialControlHandler.Add("g26_1_1_2_3_0_0_Label", Onxxx_g26_1_1_2_3_0_0_Label);
		SpecialControlHandler.Add("g26_1_1_2_4_0_0_Label", Onxxx_g26_1_1_2_4_0_0_Label);
		SpecialControlHandler.Add("g26_1_1_2_4_0_1_AccountIcon", Onxxx_g26_1_1_2_4_0_1_AccountIcon);
		SpecialControlHandler.Add("g26_1_1_2_4_1_1_Label", Onxxx_g26_1_1_2_4_1_1_Label);
		SpecialControlHandler.Add("g26_1_1_2_4_2_0_Label", Onxxx_g26_1_1_2_4_2_0_Label);
		SpecialControlHandler.Add("g26_1_1_3_1_1_1_Label", Onxxx_g26_1_1_3_1_1_1_Label);
		SpecialControlHandler.Add("g26_1_1_3_1_2_1_Label", Onxxx_g26_1_1_3_1_2_1_Label);
		SpecialControlHandler.Add("g26_1_1_3_2_Label", Onxxx_g26_1_1_3_2_Label);

		// Event wiring comes after the special handlers. The tab roots must be fetched before
		// ChangeTab(1), because ChangeTab calls SetActive on them.
		InitButtonHandler();
		InitToggleHandler();
		InitEventHandler();
		InitPopupListHandler();

		mConfigTab = GetUIGameObject("g26_1_1_1_ConfigTab").gameObject;
		mAccountTab = GetUIGameObject("g26_1_1_2_AccountTab").gameObject;
		mInfoTab = GetUIGameObject("g26_1_1_3_InfoTab").gameObject;

		// 초기화.
		ChangeTab(1);
	}

	protected void InitButtonHandler()
	{
		// The close button routes to OnBackButton, so closing also saves the sound settings.
		EventButtonAdder("g26_1_0_1_CloseBtn", "OnBackButton");

		EventButtonAdder("g26_1_1_1_1_2_DownBtn", "OnClickMusicDownBtn");
		EventButtonAdder("g26_1_1_1_1_3_UpBtn", "OnClickMusicUpBtn");
		EventButtonAdder("g26_1_1_1_2_2_DownBtn", "OnClickEffectDownBtn");
		EventButtonAdder("g26_1_1_1_2_3_UpBtn", "OnClickEffectUpBtn");

		EventButtonAdder("g26_1_1_2_1_2_LogoutBtn", "OnClick_g26_1_1_2_1_2_LogoutBtn");
		EventButtonAdder("g26_1_1_2_1_3_AccountLinkBtn", "OnClick_AccountLinkBtn");
		EventButtonAdder("g26_1_1_2_4_2_CopyBtn", "OnClick_AccountCopyBtn");

		EventButtonAdder("g26_1_1_3_1_1_Button", "OnClick_g26_1_1_3_1_1_Button");
		EventButtonAdder("g26_1_1_3_1_2_Button", "OnClick_g26_1_1_3_1_2_Button");
	}

	protected void InitToggleHandler()
	{
		// The int argument comes back as the handler's param. The tab toggles pass their tab
		// number (1, 2, 3), and every other handler here ignores its 0.
		EventToggleAdder("g26_1_1_1_1_4_MuteToggle", "OnChangeMusicMute", 0);
		EventToggleAdder("g26_1_1_1_2_4_MuteToggle", "OnChangeEffectMute", 0);

		EventToggleAdder("g26_1_1_0_0_Tab", "OnChangeTab", 1);
		EventToggleAdder("g26_1_1_0_1_Tab", "OnChangeTab", 2);
		EventToggleAdder("g26_1_1_0_2_Tab", "OnChangeTab", 3);
		EventToggleAdder("g26_1_1_1_3_1_Toggle", "OnChangeBattleEndNotify", 0);
		EventToggleAdder("g26_1_1_1_4_1_Toggle", "OnChangeBattleDeny", 0);
		EventToggleAdder("g26_1_1_1_5_1_Toggle", "OnChangeBattleLog", 0);
		EventToggleAdder("g26_1_1_2_0_0_1_1_0_1_Toggle", "OnChangePushNotification", 0);
	}

	protected void InitEventHandler()
	{
		// 볼륨UI
		AddSliderEvent("g26_1_1_1_1_1_Slider", "OnChangeMusicVolume");
		AddSliderEvent("g26_1_1_1_2_1_Slider", "OnChangeEffectVolume");
	}

	protected void InitPopupListHandler()
	{
		// The dropdown's selection change calls OnChangeLanguage with the dropdown's GameObject.
		EventPopupListAdder("g26_1_1_2_3_0_Dropdown", "OnChangeLanguage");
	}

	/// <summary>
	/// Turns the selected item into a LanguageArea by its position in the list. The list is filled
	/// from LanguageArea values 0 and 1 in order, so the position equals the enum value. For
	/// example, the second item gives index 1, which becomes (LanguageArea)1. If the value is not
	/// in the list, IndexOf returns -1 and nothing changes. After a change, the chat font and the
	/// active UI list are refreshed so text redraws in the new language.
	/// </summary>
	private void OnChangeLanguage(GameObject a_GO)
	{
		UIPopupList n_UiPopupList = a_GO.GetComponent<UIPopupList>();
		string selectString = n_UiPopupList.value;

		int selectIndex = n_UiPopupList.items.IndexOf(selectString);
		if (selectIndex >= 0)
		{
			GlobalConfig.Instance.MyLanguageArea = (LanguageArea)selectIndex;
			CSChatController.RefrestFont();
			TSingleton<UIPrefabManager>.Instance.RefreshActiveList();
		}
	}

	/// <summary>
	/// Registers a named method of this class on a UISlider's onChange. The target method is found
	/// by name, so it must exist and take one GameObject parameter. Parameter 0 is filled with the
	/// slider's own GameObject, which is how the handlers find the slider. If no object with that
	/// name exists, nothing is registered.
	/// </summary>
	private void AddSliderEvent(string obj, string func)
	{
		Transform t;

		if (GetUIGameObject(obj, out t))
		{
			EventDelegate del = new EventDelegate(this, func);
			EventDelegate.Parameter para = new EventDelegate.Parameter();

			para.obj = t.gameObject;
			para.expectedType = typeof(UnityEngine.GameObject);

			del.parameters[0] = para;
			EventDelegate.Add(t.GetComponent<UISlider>().onChange, del);
		}
	}

	/// <summary>
	/// Applies the music slider value, range 0 to 1, as the background volume.
	/// </summary>
	private void OnChangeMusicVolume(GameObject go)
	{
		if (go != null)
		{
			UISlider slider = go.GetComponent<UISlider>();
			if (slider)
			{
				float BGVol = slider.value;
				// The mute state is read before the volume update, so the check reflects the state
				// from before the slider moved.
				bool isMute = TSingleton<CSSoundManager>.Instance._IsMuteBG;

				TSingleton<CSSoundManager>.Instance.OnUpdateVolumeBG(BGVol);

				// 음소거가 ON 상태라면 OFF 로 바꾼다.
				if (isMute)
				{
					// Names the music mute toggle, whose registered callback Onxxx_MusicToggle
					// copies _IsMuteBG back into it.
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g26_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g26_1_1_1_1_4_MuteToggle");
				}
			}
		}
	}

	/// <summary>
	/// A toggle value of true means muted. The value goes straight to CSSoundManager.
	/// </summary>
	private void OnChangeMusicMute(int param, GameObject go)
	{
		if (go != null)
		{
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null)
			{
				bool isMute = toggle.value;
				TSingleton<CSSoundManager>.Instance.OnUpdateMuteBG(isMute);
			}
		}
	}

	/// <summary>
	/// A single effect slider drives three channels at once: UI, voice and effect volumes all
	/// receive the same slider value.
	/// </summary>
	private void OnChangeEffectVolume(GameObject go)
	{
		if (go != null)
		{
			UISlider slider = go.GetComponent<UISlider>();
			if (slider)
			{
				float UIVol = slider.value;
				TSingleton<CSSoundManager>.Instance.OnUpdateVolumeUI(UIVol);
				TSingleton<CSSoundManager>.Instance.OnUpdateVolumeVoice(UIVol);
				TSingleton<CSSoundManager>.Instance.OnUpdateVolumeEffect(UIVol);

				// 음소거가 ON 상태라면 OFF 로 바꾼다.
				bool isMute = TSingleton<CSSoundManager>.Instance._IsMuteEF;
				if (isMute)
				{
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g26_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g26_1_1_1_2_4_MuteToggle");
				}
			}
		}
	}

	/// <summary>
	/// One effect mute toggle mutes or unmutes the UI, voice and effect channels together.
	/// </summary>
	private void OnChangeEffectMute(int param, GameObject go)
	{
		if (go != null)
		{
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null)
			{
				bool isMute = toggle.value;
				TSingleton<CSSoundManager>.Instance.OnUpdateMuteUI(isMute);
				TSingleton<CSSoundManager>.Instance.OnUpdateMuteVoice(isMute);
				TSingleton<CSSoundManager>.Instance.OnUpdateMuteEffect(isMute);
			}
		}
	}

	/// <summary>
	/// Acts only when a tab toggle turns on. The event from the toggle that turns off is ignored,
	/// so each tab switch is handled once. param is the tab number given in InitToggleHandler.
	/// </summary>
	private void OnChangeTab(int param, GameObject go)
	{
		if (go != null)
		{
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null && toggle.value == true)
			{
				mCurrTab = param;
				ChangeTab(param);
			}
		}
	}

	/// <summary>
	/// Each of these preference toggles writes its current value straight to PlayerPrefsInfo. The
	/// matching Onxxx callbacks read the same values back when the control is refreshed.
	/// </summary>
	private void OnChangeBattleEndNotify(int param, GameObject go)
	{
		if (go != null)
		{
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null)
			{
				PlayerPrefsInfo.Instance.SetBattleEndNotify(toggle.value);
			}
		}
	}

	private void OnChangeBattleDeny(int param, GameObject go)
	{
		if (go != null)
		{
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null)
			{
				PlayerPrefsInfo.Instance.SetDuelDenyState(toggle.value);
			}
		}
	}

	private void OnChangeBattleLog(int param, GameObject go)
	{
		if (go != null)
		{
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null)
			{
				PlayerPrefsInfo.Instance.SetBattleLogVisible(toggle.value);
			}
		}
	}

	/// <summary>
	/// The push setting is stored locally and also passed to SGIgawManager.PushOnOff with the same
	/// value, so the two stay in step.
	/// </summary>
	private void OnChangePushNotification (int param, GameObject go)
	{
		if (go != null)
		{
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null)
			{
				PlayerPrefsInfo.Instance.SetPushNotify(toggle.value);
				TSingleton<SGIgawManager>.Instance.PushOnOff(toggle.value);
			}
		}
	}

	/// <summary>
	/// Saves sound settings, then removes this UI by its GameObject name through UIPrefabManager.
	/// </summary>
	private void OnClickCloseBtn()
	{
		// 사운드 세팅값을 서버 전송.
		TSingleton<CSSoundManager>.Instance.OnUpdateSave();

		TSingleton<UIPrefabManager>.Instance.UIDelete(this.gameObject.name);
	}

	/// <summary>
	/// Steps volume by 0.1 and clamps it to the range 0 to 1. For example, 0.05 - 0.1 = -0.05
	/// becomes 0, and 0.95 + 0.1 = 1.05 becomes 1.
	/// </summary>
	private void OnClickMusicDownBtn()
	{
		float volChange = 0.1f;
		float value = TSingleton<CSSoundManager>.Instance._VolumeBG;
		float outVal = Mathf.Clamp(value - volChange, 0f, 1f);

		TSingleton<CSSoundManager>.Instance.OnUpdateVolumeBG (outVal);
		// The buttons change the stored volume, not the slider. This message names the slider,
		// whose callback Onxxx_MusicSlider reads _VolumeBG back into it.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g26_1", UIMessage.UI_UPDATE, 0, 0, "g26_1_1_1_1_1_Slider");
	}

	private void OnClickMusicUpBtn()
	{
		float volChange = 0.1f;
		float value = TSingleton<CSSoundManager>.Instance._VolumeBG;
		float outVal = Mathf.Clamp(value + volChange, 0f, 1f);

		TSingleton<CSSoundManager>.Instance.OnUpdateVolumeBG(outVal);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g26_1", UIMessage.UI_UPDATE, 0, 0, "g26_1_1_1_1_1_Slider");
	}

	private void OnClickEffectDownBtn()
	{
		float volChange = 0.1f;
		float value = TSingleton<CSSoundManager>.Instance._VolumeEF;
		float outVal = Mathf.Clamp(value - volChange, 0f, 1f);

		TSingleton<CSSoundManager>.Instance.OnUpdateVolumeEffect(outVal);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g26_1", UIMessage.UI_UPDATE, 0, 0, "g26_1_1_1_2_1_Slider");
	}

	/// <summary>
	/// Same 0.1 clamped step applied to _VolumeEF. The message names the effect slider so
	/// Onxxx_EffectSlider can copy the new value back.
	/// </summary>
	private void OnClickEffectUpBtn()
	{
		float volChange = 0.1f;
		float value = TSingleton<CSSoundManager>.Instance._VolumeEF;
		float outVal = Mathf.Clamp(value + volChange, 0f, 1f);

		TSingleton<CSSoundManager>.Instance.OnUpdateVolumeEffect(outVal);
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g26_1", UIMessage.UI_UPDATE, 0, 0, "g26_1_1_1_2_1_Slider");
	}

	/// <summary>
	/// The result depends on how the user last logged in. With no login type (NONE) nothing
	/// happens. A guest sets IsAccountLinking before opening g11_6, so that screen runs in linking
	/// mode. Every other login type gets the SYS_CHANGE_NOTICE_2 system message.
	/// </summary>
	private void OnClick_AccountLinkBtn()
	{
		UserLoginType n_UserLoginType = PlayerPrefsInfo.Instance.GetUserLoginType();
		switch(n_UserLoginType)
		{
		case UserLoginType.NONE:
			// 로긴 한 이력이 없다 ??
			{}
			break;
		case UserLoginType.GUEST:
			{
				GlobalConfig.Instance.IsAccountLinking = true;
				TSingleton<UIPrefabManager>.Instance.UIOpen("g11_6", true, false);
			}
			break;
		default:
			// 플랫폼 계졍-_-;
			{
				MsgSystem2.Instance.OnMessage("SYS_CHANGE_NOTICE_2", 0, 0, null, null, null);
			}
			break;
		}
	}

	/// <summary>
	/// Copies the most recent account id from PlayerPrefsInfo to the system clipboard; the same id
	/// is shown by Onxxx_g26_1_1_2_4_1_1_Label.
	/// </summary>
	private void OnClick_AccountCopyBtn()
	{
		string accountId = PlayerPrefsInfo.Instance.GetRecentAccountId();
		UniClipboard.SetText(accountId);
	}

	/// <summary>
	/// Logout shows a different notice key for guests than for other login types. NONE does
	/// nothing.
	/// </summary>
	private void OnClick_g26_1_1_2_1_2_LogoutBtn()
	{
		UserLoginType n_UserLoginType = PlayerPrefsInfo.Instance.GetUserLoginType();
		switch (n_UserLoginType)
		{
			case UserLoginType.NONE:
				// 로긴 한 이력이 없다 ??
				{ }
				break;
			case UserLoginType.GUEST:
				{
					MsgSystem2.Instance.OnMessage("SYS_LOGOUT_NOTICE_2", 0, 0, null, null, null);
				}
				break;
			default:
				// 플랫폼 계졍-_-;
				{
					MsgSystem2.Instance.OnMessage("SYS_LOGOUT_NOTICE", 0, 0, null, null, null);
				}
				break;
		}
	}

	/// <summary>
	/// Both info-tab buttons open another UI through UIPrefabManager.UIOpen, one by resource path
	/// and one by screen name.
	/// </summary>
	private void OnClick_g26_1_1_3_1_1_Button()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("Internal/UI/2D/0005_Terms", true, false);
	}

	private void OnClick_g26_1_1_3_1_2_Button()
	{
		TSingleton<UIPrefabManager>.Instance.UIOpen("g37_1", true, false);
	}

	/// <summary>
	/// Writes a log line only when CSUtils.IsDebug() returns true; otherwise it does nothing.
	/// </summary>
	private void OnClick_g26_1_1_3_1_3_Button()
	{
		if (CSUtils.IsDebug())
			Debug.LogError("3번째 탭 , 3번째 버튼 클릭.");
	}

	private void OnClick_g26_1_1_3_1_4_Button()
	{
		if (CSUtils.IsDebug())
			Debug.LogError("3번째 탭 , 4번째 버튼 클릭.");
	}

	/// <summary>
	/// Static labels: each returns a localized string for a fixed key and marks the result as text.
	/// </summary>
	private string Onxxx_g26_1_0_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__1");
	}

	private string Onxxx_g26_1_1_0_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__2");
	}

	private string Onxxx_g26_1_1_0_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__3");
	}

	private string Onxxx_g26_1_1_0_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__4");
	}

	private string Onxxx_g26_1_1_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__5");
	}

	private string Onxxx_g26_1_1_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__6");
	}

	private string Onxxx_g26_1_1_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__7");
	}

	private string Onxxx_g26_1_1_1_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__16");
	}

	private string Onxxx_g26_1_1_1_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__18");
	}

	/// <summary>
	/// Sets the slider from stored state, so a refresh after any volume change shows the current
	/// value. It returns an empty string with None, so no text is applied.
	/// </summary>
	private string Onxxx_MusicSlider(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		UISlider slider = cgo.GetComponent<UISlider>();
		if (slider != null)
		{
			float BGVol = TSingleton<CSSoundManager>.Instance._VolumeBG;
			slider.value = BGVol;
		}

		return string.Empty;
	}

	private string Onxxx_MusicToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		UIToggle toggle = cgo.GetComponent<UIToggle>();
		if (toggle != null)
		{
			bool isMute = TSingleton<CSSoundManager>.Instance._IsMuteBG;
			toggle.value = isMute;
		}

		return string.Empty;
	}

	private string Onxxx_EffectSlider(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		UISlider slider = cgo.GetComponent<UISlider>();
		if (slider != null)
		{
			float BGVol = TSingleton<CSSoundManager>.Instance._VolumeEF;
			slider.value = BGVol;
		}

		return string.Empty;
	}

	private string Onxxx_EffectToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		UIToggle toggle = cgo.GetComponent<UIToggle>();
		if (toggle != null)
		{
			bool isMute = TSingleton<CSSoundManager>.Instance._IsMuteEF;
			toggle.value = isMute;
		}

		return string.Empty;
	}

	/// <summary>
	/// Each preference toggle mirrors a stored PlayerPrefsInfo value. The local is named isMute but
	/// holds that toggle's own setting.
	/// </summary>
	private string Onxxx_NotifyToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		UIToggle toggle = cgo.GetComponent<UIToggle>();
		if (toggle != null)
		{
			bool isMute = PlayerPrefsInfo.Instance.GetBattleEndNotify();
			toggle.value = isMute;
		}

		return string.Empty;
	}

	private string Onxxx_BattleDenyToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		UIToggle toggle = cgo.GetComponent<UIToggle>();
		if (toggle != null)
		{
			bool isMute = PlayerPrefsInfo.Instance.GetDuelDenyState();
			toggle.value = isMute;
		}

		return string.Empty;
	}

	private string Onxxx_BattleLogToggle(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		UIToggle toggle = cgo.GetComponent<UIToggle>();
		if (toggle != null)
		{
			bool isMute = PlayerPrefsInfo.Instance.GetBattleLogVisible();
			toggle.value = isMute;
		}

		return string.Empty;
	}

	private string Onxxx_PushNotificationToggle (GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		UIToggle toggle = cgo.GetComponent<UIToggle>();
		if ( toggle != null )
		{
			bool isPushNotify = PlayerPrefsInfo.Instance.GetPushNotify();
			toggle.value = isPushNotify;
		}
		return string.Empty;
	}

	/// <summary>
	/// Only on the SGH2_REVOLLIVE server type is the language control shown or hidden, by whether
	/// the player is a GM. On other server types its active state is left as it is.
	/// </summary>
	private string Onxxx_g26_1_1_2_3_Language(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		if (GlobalConfig.Instance.GetServerType() == ServerType.SGH2_REVOLLIVE)
		{
			bool isVisible = CSPlayer.Instance.IsGM();
			cgo.SetActive(isVisible);
		}
		return string.Empty;
	}

	/// <summary>
	/// Clears the list before adding, so each refresh rebuilds it instead of adding duplicates. The
	/// loop runs for i = 0 and 1, adding two items named by LanguageArea.ToString().
	/// OnChangeLanguage depends on this order.
	/// </summary>
	private string Onxxx_g26_1_1_2_3_0_Dropdown(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		UIPopupList dropdown = cgo.GetComponent<UIPopupList>();
		if (dropdown)
		{
			dropdown.Clear();
			for (int i = 0; i <= 1; i++)
			{
				LanguageArea languageArea = (LanguageArea)(i);
				dropdown.AddItem(languageArea.ToString());
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Shows the current language as its enum name, the same text used for the dropdown items.
	/// </summary>
	private string Onxxx_g26_1_1_2_3_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sName = string.Empty;
		sName = GlobalConfig.Instance.MyLanguageArea.ToString();
		return sName;
	}

	private string Onxxx_g26_1_1_2_1_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__8");
	}

	private string Onxxx_g26_1_1_2_1_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__9");
	}

	private string Onxxx_g26_1_1_2_1_3_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__17");
	}

	/// <summary>
	/// Shows the current game server name as text, not as a localization key.
	/// </summary>
	private string Onxxx_g26_1_1_2_1_4_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return GlobalConfig.Instance.CurGameServerName;
	}

	private string Onxxx_g26_1_1_2_2_1_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__10");
	}

	private string Onxxx_g26_1_1_2_2_2_1_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__15");
	}

	private string Onxxx_g26_1_1_2_4_0_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__19");
	}

	/// <summary>
	/// Picks an image name by login type. GOOGLE and GOOGLE_SIGNIN share one icon. NONE and any
	/// type not listed return an empty string.
	/// </summary>
	private string Onxxx_g26_1_1_2_4_0_1_AccountIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		string sName = string.Empty;
		UserLoginType n_UserLoginType = PlayerPrefsInfo.Instance.GetUserLoginType();
		switch (n_UserLoginType)
		{
			case UserLoginType.NONE:
				// 로긴 한 이력이 없다 ??
				{ }
				break;
			case UserLoginType.GUEST:
				{
					sName = "Setting_1035";
				}
				break;
			case UserLoginType.GOOGLE:
			case UserLoginType.GOOGLE_SIGNIN:
				{
					sName = "Setting_1032";
				}
				break;
			case UserLoginType.FACEBOOK:
				{
					sName = "Setting_1036";
				}
				break;
			case UserLoginType.TWITTER:
				{
					sName = "Setting_1033";
				}
				break;
			case UserLoginType.GAMECENTER:
				{
					sName = "Setting_1034";
				}
				break;
		}
		return sName;
	}

	private string Onxxx_g26_1_1_2_4_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sName = string.Empty;
		sName = PlayerPrefsInfo.Instance.GetRecentAccountId();
		return sName;
	}

	private string Onxxx_g26_1_1_2_4_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__20");
	}

	/// <summary>
	/// Sets the button's state with a guest image or a linked-account image. NONE leaves the button
	/// unchanged. It returns an empty string with None.
	/// </summary>
	private string Onxxx_g26_1_1_2_1_3_AccountLinkBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;
		string sName = string.Empty;
		UserLoginType n_UserLoginType = PlayerPrefsInfo.Instance.GetUserLoginType();
		switch (n_UserLoginType)
		{
			case UserLoginType.NONE:
				// 로긴 한 이력이 없다 ??
				{ }
				break;
			case UserLoginType.GUEST:
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Setting_1013", true);
				}
				break;
			default:
				{
					TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, "Setting_1031", true);
				}
				break;
		}
		return sName;
	}

	private string Onxxx_g26_1_1_3_1_1_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__11");
	}

	private string Onxxx_g26_1_1_3_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__12");
	}

	private string Onxxx_g26_1_1_3_1_3_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__13");
	}

	private string Onxxx_g26_1_1_3_1_4_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG26_1__14");
	}

	/// <summary>
	/// The displayed text is "Ver." followed by Application.version.
	/// </summary>
	private string Onxxx_g26_1_1_3_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string sName = TSingleton<CSBundleManager>.Instance._AppVersionInfo.ClientVersion;
		sName = "Ver." + Application.version;
		return sName;
	}

	/// <summary>
	/// All three roots are hidden first. The chosen root is then named in a
	/// UI_UPDATE_PAR_GAMEOBJECT message to the g26_1 UI. A value other than 1, 2 or 3 leaves all
	/// three hidden.
	/// </summary>
	private void ChangeTab(long tab)
	{
		mConfigTab.SetActive(false);
		mAccountTab.SetActive(false);
		mInfoTab.SetActive(false);

		if (tab == 1)
		{
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g26_1",
			UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, mConfigTab.name);
		}
		else if (tab == 2)
		{
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g26_1",
			UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, mAccountTab.name);
		}
		else if (tab == 3)
		{
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g26_1",
			UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, mInfoTab.name);
		}
	}

	/// <summary>
	/// Shows the tab stored in mCurrTab again, so callers outside this class can restore the last
	/// selected tab.
	/// </summary>
	public void ChangeTab()
	{
		ChangeTab(mCurrTab);
	}
}
