/*
 * Keeps a registry of loaded GUI prefabs keyed by resource path, and routes their button clicks to
 * handlers chosen by button name. AddGUIObjectWithFullPath loads and instantiates a prefab.
 * InitGUIObject replaces any form under the same key, parents the new one under a shared root
 * object and wires every BitButton's ButtonClick to ButtonClicked, which dispatches through the
 * table filled by Init. The dictionary gives lookup by key; the parallel key list keeps insertion
 * order, which the resize, depth, draw and delete loops walk newest first. The name-input confirm
 * handlers validate the typed name and show string-table errors in a label.
 */
using Bitverse.Unity.Gui;
using LanvoTra;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace SMGUIManager
{
	public class GUIManager
	{
		/// <summary>
		/// Signature of every entry in ButtonHandler; each receives the clicked control.
		/// </summary>
		private delegate void ButtonClickHandler(BitControl source);
		private static BitWindow FocusedWindow;
		private GameObject _guiRoot;
		private List<string> _guiKeyList = new List<string>();
		/// <summary>
		/// Key is the resource path or GUI name; _guiKeyList holds the same keys in insertion
		/// order, and both are updated together.
		/// </summary>
		private Dictionary<string, BitForm> _GUIInventory = new Dictionary<string, BitForm>();
		/// <summary>
		/// Maps a button's GameObject name to a ButtonClickHandler; several names share one
		/// handler.
		/// </summary>
		private Hashtable ButtonHandler = new Hashtable();
		private bool IsInit;
		private static GUIManager instance;
		/// <summary>
		/// Plain class, not a component: the first access constructs it, and nothing in this class
		/// resets it.
		/// </summary>
		public static GUIManager Instance
		{
			get
			{
				if (GUIManager.instance == null)
				{
					GUIManager.instance = new GUIManager();
				}
				return GUIManager.instance;
			}
		}
		public void Init()
		{
			// Hashtable.Add throws ArgumentException for a key already present, so a second run of
			// InitButtonHandler would fail; the flag makes repeat calls do nothing.
			if (this.IsInit)
			{
				return;
			}
			this.InitButtonHandler();
			this.IsInit = true;
		}
		private void InitButtonHandler()
		{
			// Keys are matched against source.name in ButtonClicked, so they must equal the button
			// GameObject names in the prefabs.
			this.ButtonHandler.Add("5151_BTN_Confirm", new GUIManager.ButtonClickHandler(this.ButtonClicked_5151_BTN_Confirm));
			this.ButtonHandler.Add("160_BTN_Select", new GUIManager.ButtonClickHandler(this.ButtonClicked_160_BTN_Select));
			this.ButtonHandler.Add("161_BTN_Select", new GUIManager.ButtonClickHandler(this.ButtonClicked_160_BTN_Select));
			this.ButtonHandler.Add("162_BTN_Select", new GUIManager.ButtonClickHandler(this.ButtonClicked_160_BTN_Select));
			this.ButtonHandler.Add("160_BTN_Cancel", new GUIManager.ButtonClickHandler(this.ButtonClicked_160_BTN_Cancel));
			this.ButtonHandler.Add("160_BTN_End", new GUIManager.ButtonClickHandler(this.ButtonClicked_160_BTN_Cancel));
			this.ButtonHandler.Add("161_BTN_Cancel", new GUIManager.ButtonClickHandler(this.ButtonClicked_160_BTN_Cancel));
			this.ButtonHandler.Add("161_BTN_End", new GUIManager.ButtonClickHandler(this.ButtonClicked_160_BTN_Cancel));
			this.ButtonHandler.Add("162_BTN_Cancel", new GUIManager.ButtonClickHandler(this.ButtonClicked_160_BTN_Cancel));
			this.ButtonHandler.Add("162_BTN_End", new GUIManager.ButtonClickHandler(this.ButtonClicked_160_BTN_Cancel));
			this.ButtonHandler.Add("140_BTN_Confirm", new GUIManager.ButtonClickHandler(this.newButtonClicked_140_BTN_Confirm));
			this.ButtonHandler.Add("141_BTN_Confirm", new GUIManager.ButtonClickHandler(this.newButtonClicked_140_BTN_Confirm));
			this.ButtonHandler.Add("142_BTN_Confirm", new GUIManager.ButtonClickHandler(this.newButtonClicked_140_BTN_Confirm));
			this.ButtonHandler.Add("143_BTN_Confirm", new GUIManager.ButtonClickHandler(this.newButtonClicked_140_BTN_Confirm));
			this.ButtonHandler.Add("5153_BTN_Confirm", new GUIManager.ButtonClickHandler(this.ButtonClicked_5153_BTN_Confirm));
		}
		private void ButtonClicked(BitControl source, ClickEventArgs e)
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("Button Clicked." + source.name);
			}
			// Clicks from buttons whose name is not registered are only logged in debug and
			// otherwise ignored.
			if (this.ButtonHandler.Contains(source.name))
			{
				this.Process_ButtonClickHandler(source);
			}
		}
		private void Process_ButtonClickHandler(BitControl source)
		{
			((GUIManager.ButtonClickHandler)this.ButtonHandler[source.name]).Invoke(source);
		}
		public void ButtonClicked_5151_BTN_Confirm(BitControl source)
		{
			GameObject rootGameObject = this.GetRootGameObject(source);
			if (rootGameObject == null)
			{
				return;
			}
			BitTextField bitTextField = (BitTextField)this.GetControlByType(rootGameObject, typeof(BitTextField), "5151_TXF_NameInput");
			BitLabel bitLabel = (BitLabel)this.GetControlByType(rootGameObject, typeof(BitLabel), "5151_LBL_NotName");
			if (bitLabel == null)
			{
				return;
			}
			string inputText = bitTextField.Text;
			// Splitting on a space gives two or more parts whenever the input holds any space,
			// leading and trailing ones included: "ab cd" and " ab" both fail with string 3900041.
			// Input with no space gives one part equal to the whole text.
			string[] nameParts = inputText.Split(new char[]
			{
				' '
			});
			if (nameParts.Length >= 2)
			{
				string spaceErrorText = GUIManager.GetStringFromStringTable(3900041.ToString());
				bitLabel.Text = spaceErrorText;
				source.Enabled = true;
				return;
			}
			inputText = nameParts[0];
			// Empty input reaches here as a single empty part and returns without any message.
			if (inputText.Length < 1)
			{
				return;
			}
			string name = inputText;
			// The field is cleared before the ban check, so a banned name also disappears from the
			// input.
			bitTextField.Text = string.Empty;
			if (CSBanString.Instance.IsContainingBanName(name))
			{
				string banErrorText = GUIManager.GetStringFromStringTable(3900040.ToString());
				bitLabel.Text = banErrorText;
				source.Enabled = true;
			}
			else
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("아이디 만들어 달라고 서버에 요청했는데.....");
				}
				// On success the button stays disabled after the request; only the error paths
				// above set it back to enabled.
				source.Enabled = false;
				CSGameConnector.Instance.RequestMakeCharacter(name, false);
			}
		}
		/// <summary>
		/// Same validation and messages as ButtonClicked_5151_BTN_Confirm, against the 5153 field
		/// and warning label; a valid name only disables the button and sends no request.
		/// </summary>
		public void ButtonClicked_5153_BTN_Confirm(BitControl source)
		{
			GameObject rootGameObject = this.GetRootGameObject(source);
			if (rootGameObject == null)
			{
				return;
			}
			BitTextField bitTextField = (BitTextField)this.GetControlByType(rootGameObject, typeof(BitTextField), "5153_TXF_NameInput");
			BitLabel bitLabel = (BitLabel)this.GetControlByType(rootGameObject, typeof(BitLabel), "5153_LBL_Warning");
			string inputText = bitTextField.Text;
			string[] nameParts = inputText.Split(new char[]
			{
				' '
			});
			if (nameParts.Length >= 2)
			{
				string spaceErrorText = GUIManager.GetStringFromStringTable(3900041.ToString());
				bitLabel.Text = spaceErrorText;
				source.Enabled = true;
				return;
			}
			inputText = nameParts[0];
			if (inputText.Length < 1)
			{
				return;
			}
			string name = inputText;
			bitTextField.Text = string.Empty;
			if (CSBanString.Instance.IsContainingBanName(name))
			{
				string banErrorText = GUIManager.GetStringFromStringTable(3900040.ToString());
				bitLabel.Text = banErrorText;
				source.Enabled = true;
			}
			else
			{
				BitWindow window = this.GetWindow(rootGameObject);
				source.Enabled = false;
			}
		}
		public static string GetStringFromStringTable(string stringID)
		{
			// Reads the entry for stringID from the STR_STRING_KR column of StringManager's table.
			return StringManager.Instance.GetStringData(stringID, "STR_STRING_KR");
		}
		public void CheckInputKey()
		{
			// Plus raises and Minus lowers Time.timeScale by 0.1 per key press, and Tab resets it
			// to 1; the else-if chain acts on one key per call, checked in that order.
			if (Input.GetKeyDown(KeyCode.Plus) || Input.GetKeyDown(KeyCode.KeypadPlus))
			{
				UnityEngine.Time.timeScale += 0.1f;
                UnityEngine.Debug.LogError("CurrTime scale : " + UnityEngine.Time.timeScale);
			}
			else if (Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.KeypadMinus))
			{
                UnityEngine.Time.timeScale -= 0.1f;
                UnityEngine.Debug.LogError("CurrTime scale : " + UnityEngine.Time.timeScale);
            }
            else if (Input.GetKeyDown(KeyCode.Tab))
            {
                UnityEngine.Time.timeScale = 1.0f;
                UnityEngine.Debug.LogError("CurrTime scale : " + UnityEngine.Time.timeScale);
            }
        }
		public void OnResizeResolution()
		{
			// Walks keys from newest to oldest and skips keys with no form in the dictionary.
			for (int i = this._guiKeyList.Count - 1; i >= 0; i--)
			{
				BitForm bitForm;
				if (this._GUIInventory.TryGetValue(this._guiKeyList[i], out bitForm))
				{
					bitForm.SingleWindow.OnResizeResolution();
				}
			}
		}
		public void AllGUIFormDepthLow()
		{
			for (int i = this._guiKeyList.Count - 1; i >= 0; i--)
			{
				BitForm bitForm;
				if (this._GUIInventory.TryGetValue(this._guiKeyList[i], out bitForm))
				{
					// Only forms still at GUIDepth.None are moved to Bottom; forms with a set
					// depth keep it.
					if (bitForm.FormDepth == GUIDepth.None)
					{
						bitForm.FormDepth = GUIDepth.Bottom;
					}
				}
			}
		}
		public void TextFieldValueChanged(BitControl sender, ValueChangedEventArgs e)
		{
		}
		private void ButtonClicked_160_BTN_Select(BitControl source)
		{
			GameObject rootGameObject = this.GetRootGameObject(source);
			if (rootGameObject == null)
			{
				return;
			}
			WinParameter winParameter = (WinParameter)rootGameObject.GetComponent(typeof(WinParameter));
			if (winParameter == null)
			{
			}
		}
		private void ButtonClicked_160_BTN_Cancel(BitControl source)
		{
			GameObject rootGameObject = this.GetRootGameObject(source);
			if (rootGameObject == null)
			{
				return;
			}
			WinParameter winParameter = (WinParameter)rootGameObject.GetComponent(typeof(WinParameter));
			if (winParameter == null)
			{
			}
		}
		private void newButtonClicked_140_BTN_Confirm(BitControl source)
		{
			GameObject rootGameObject = this.GetRootGameObject(source);
			if (rootGameObject == null)
			{
				return;
			}
			WinParameter winParameter = (WinParameter)rootGameObject.GetComponent(typeof(WinParameter));
			if (winParameter == null)
			{
			}
		}
		public BitWindow AddGUIObjectWithFullPath(string guiPath, long keyVar, long keyVarValue)
		{
			// guiPath is a Resources path and also becomes the inventory key and the instance's
			// name.
			GameObject prefab = Resources.Load<GameObject>(guiPath);
			if (prefab == null)
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("CriticalError loadprefab is null " + guiPath);
				}
				return null;
			}
			GameObject guiObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
			if (guiObject == null)
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("CriticalError loadprefab2 is null " + guiPath);
				}
				return null;
			}
			return this.AddGUIObject(guiPath, guiObject, keyVar, keyVarValue);
		}
		public BitWindow AddGUIObject(string GUIName, GameObject go, long var, long KeyValue)
		{
			if (go != null)
			{
				// The rename matters because DeleteGUIObject(GameObject) unregisters by the form's
				// object name.
				go.name = GUIName;
				return this.InitGUIObject(GUIName, go, var, KeyValue, true);
			}
			return null;
		}
		private BitWindow InitGUIObject(string guiPath, GameObject go, long KeyVar, long KeyVarValue, bool IsUpdate)
		{
			// Any form already under this key is destroyed and unregistered first, so the
			// ContainsKey check below is always false and the new instance always takes the key.
			this.RemoveGUI(guiPath);
			BitForm bitForm = (BitForm)go.GetComponent(typeof(BitForm));
			// A prefab without a BitForm, or whose form has no SingleWindow, returns null without
			// being registered.
			if (bitForm == null)
			{
				return null;
			}
			BitWindow singleWindow = bitForm.SingleWindow;
			if (singleWindow == null)
			{
				return null;
			}
			singleWindow.PlayAudioOnCreate();
			singleWindow.IsStatic = false;
			singleWindow.Visible = true;
			singleWindow.StaticInitLocation = singleWindow.OriginLocation;

			if (!this._GUIInventory.ContainsKey(guiPath))
			{
				// The shared root is created on first use and again after AllClearGUIInventory
				// destroys it.
				if (this._guiRoot == null)
				{
					this._guiRoot = new GameObject();
					this._guiRoot.name = "SGGUIRoot";
				}
				bitForm.gameObject.transform.parent = this._guiRoot.transform;
				this._GUIInventory.Add(guiPath, bitForm);
				this._guiKeyList.Add(guiPath);
			}
			this.AddEventHandler(go);
			return singleWindow;
		}
		private void AddEventHandler(GameObject go)
		{
			BitWindow window = this.GetWindow(go);
			this.AddEventHandlerExceptButton(window, window);
		}
		public void AddEventHandlerExceptButton(BitWindow window, BitContainerControl container)
		{
			// Visits only direct children and goes deeper only into BitGroup controls, so a
			// control under a plain transform is not registered. Each control found is added to
			// the window's dictionary and, if it is a BitButton, subscribed to ButtonClicked.
			int i = 0;
			int childCount = container.transform.childCount;
			while (i < childCount)
			{
				Transform child = container.transform.GetChild(i);
				BitControl bitControl = (BitControl)child.GetComponent(typeof(BitControl));
				if (!(bitControl == null))
				{
					if (bitControl is BitGroup)
					{
						this.AddEventHandlerExceptButton(window, (BitGroup)bitControl);
					}
					window.AddDictionaryControl(bitControl);
					this.AddEventHanderOnControl(bitControl);
				}
				i++;
			}
		}
		public void AddEventHanderOnControl(BitControl c)
		{
			if (c != null && c is BitButton)
			{
				BitButton bitButton = (BitButton)c;
				// Each call adds another subscription, so a button passed twice would dispatch its
				// handler twice per click.
				bitButton.ButtonClick += new ClickEventHandler(this.ButtonClicked);
			}
		}
		public BitWindow FindGUIWindow(string guiPath)
		{
			if (guiPath != null && this._GUIInventory.ContainsKey(guiPath))
			{
				return this.GetWindow(this._GUIInventory[guiPath].gameObject);
			}
			return null;
		}
		public GameObject FindGUIObject(string guiPath)
		{
			if (guiPath != null && this._GUIInventory.ContainsKey(guiPath))
			{
				return this._GUIInventory[guiPath].gameObject;
			}
			return null;
		}
		public void AllClearGUIInventory()
		{
			using (Dictionary<string, BitForm>.ValueCollection.Enumerator enumerator = this._GUIInventory.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					BitForm current = enumerator.Current;
					if (current != null)
					{
						// Destroy defers removal to the end of the frame, while the collections
						// below are emptied at once.
						UnityEngine.Object.Destroy(current.gameObject, 0f);
					}
				}
			}
			UnityEngine.Object.Destroy(this._guiRoot);
			this._guiRoot = null;
			this._guiKeyList.Clear();
			this._GUIInventory.Clear();
		}
		public void DroawGUIInventory()
		{
			// Draws from the newest form to the oldest, skipping inactive objects.
			for (int i = this._guiKeyList.Count - 1; i >= 0; i--)
			{
				BitForm bitForm;
				if (this._GUIInventory.TryGetValue(this._guiKeyList[i], out bitForm) && bitForm.gameObject.activeSelf)
				{
					bitForm.OnDrawFormGUI();
				}
			}
		}
		public void RemoveGUI(string name)
		{
			// Unknown names are ignored; otherwise the GameObject is destroyed and both
			// collections drop the key.
			if (this._GUIInventory.ContainsKey(name))
			{
				UnityEngine.Object.Destroy(this._GUIInventory[name].gameObject);
				this._GUIInventory.Remove(name);
				this._guiKeyList.Remove(name);
			}
		}
		public bool DeleteGUIObject(GameObject go, float itime)
		{
			if (go != null)
			{
				BitWindow window = this.GetWindow(go);
				BitForm bitForm = (BitForm)go.GetComponent(typeof(BitForm));
				// Needs both a BitForm and a window on go. On success it plays the close sound,
				// calls OnClose, marks the form as out of the manager and unregisters it by the
				// object name set in AddGUIObject.
				if (window != null && bitForm != null)
				{
					window.PlayAudioOnDestroy();
					bitForm.OnClose();
					bitForm.IsOutGUIManager = true;
					this.RemoveGUI(bitForm.name);
					return true;
				}
			}
			return false;
		}
		public void DeleteAllGUIObject()
		{
			// Runs backward because each delete removes its key from _guiKeyList, which would skip
			// entries in a forward loop.
			for (int i = this._guiKeyList.Count - 1; i >= 0; i--)
			{
				this.DeleteGUIObject(this._guiKeyList[i], 0f);
			}
		}
		public bool DeleteGUIObject(string GUIName, float itime)
		{
			if (GUIName == null)
			{
				return false;
			}
			GameObject guiObject = this.FindGUIObject(GUIName);
			if (guiObject == null)
			{
				return false;
			}
			return this.DeleteGUIObject(guiObject, itime);
		}
        public BitWindow GetWindow(GameObject go)
        {
            // A BitForm's single window wins; otherwise a control on go yields its parent window,
            // and go with neither gives null.
            if (go != null)
            {
                BitForm bitForm = (BitForm)go.GetComponent(typeof(BitForm));
                if (bitForm != null)
                {
                    return bitForm.SingleWindow;
                }
                BitControl bitControl = (BitControl)go.GetComponent(typeof(BitControl));
                if (bitControl != null)
                {
                    return bitControl.ParentWindow;
                }
            }
            return null;
        }
		public BitWindow GetWindow(BitControl source)
		{
			if (source == null)
			{
				return null;
			}
			return source.ParentWindow;
		}
		public GameObject GetRootGameObject(BitControl source)
		{
			BitWindow window = this.GetWindow(source);
			if (window == null)
			{
				return null;
			}
			// The window's parent is taken as the root; the button handlers pass it to
			// GetControlByType, which resolves it back to a window through its BitForm or
			// BitControl.
			return window.transform.parent.gameObject;
		}
		public BitWindow GetWindow(string GUIName)
		{
			GameObject guiObject = this.FindGUIObject(GUIName);
			if (guiObject != null)
			{
				BitWindow window = this.GetWindow(guiObject);
				return window;
			}
			return null;
		}
		public BitControl GetControlByType(GameObject go, Type typeName)
		{
			BitWindow window = this.GetWindow(go);
			if (window != null)
			{
				return window.GetControlByType(typeName);
			}
			return null;
		}
		public BitControl GetControlByType(GameObject go, Type typeName, string name)
		{
			BitWindow window = this.GetWindow(go);
			BitControl result = null;
			if (window != null)
			{
				result = window.GetControlByType(typeName, name);
			}
			else if (go == null && CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log(string.Concat(new object[]
				{
					"GetControlByType 컨트롤 못찾음. go is null ",
					typeName,
					" ",
					name
				}));
			}
			return result;
		}
		public void SetBtnEnable(string prefabName, string btnName, bool isEnabled)
		{
			GameObject go = this.FindGUIObject(prefabName);
			this.SetBtnEnable(go, btnName, isEnabled);
		}
		public void SetBtnEnable(GameObject go, string btnName, bool isEnabled)
		{
			// A missing object or button is ignored without a message.
			if (go != null)
			{
				BitButton bitButton = (BitButton)this.GetControlByType(go, typeof(BitButton), btnName);
				if (bitButton != null)
				{
					bitButton.Enabled = isEnabled;
				}
			}
		}
		public void Open5157_WIN_LoginSelect()
		{
		}
	}
}
