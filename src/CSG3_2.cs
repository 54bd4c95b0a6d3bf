/*
 * A Unity UI panel (a UIManager2 subclass) for one squad: a grid of the squad's main commanders,
 * three helper slots, star-effect labels and a formation button. OnMsg2 stores the squad TID.
 * UpdateGridControls fills the grid from the squad's formation positions. The registered render
 * callbacks then draw each cell from the grid's sort data or from helper UIDs read from the
 * formation. Rearranging takes two steps: a click or drag start stores a first pick in m_FstCMDUID
 * and marks each possible target with a check sprite from IsConditionSatisfaction; a second pick
 * or a drop then sends a position request through OnRequestPacket, or OnResetUI clears everything.
 */
using System.Collections.Generic;
using UnityEngine;


public class CSG3_2 : UIManager2
{
	/// <summary>
	/// Builder for the commander grid, handed in by UpdateGridControls. For each row, the sort
	/// data's par1 holds that row's commander UID, and the renderers and condition checks read it.
	/// It is null until the first grid update and again after Reset, and OnUpdatePrevSelectUI and
	/// the condition checks dereference it without a null check.
	/// </summary>
	private NGUIGridBuilder m_GridBuilder;
	/// <summary>
	/// Squad TID taken from the last OnMsg2 key value and reset to 0 by Reset. GetCommanderList
	/// returns an empty list for any value of 0 or less.
	/// </summary>
	private long m_SquadTID;
	/// <summary>
	/// First commander of a two-step pick. DEF_BASE_VALUE marks that nothing is picked, and
	/// OnUpdateSelectUI compares against that sentinel to decide whether a selection is the first
	/// step or the second.
	/// </summary>
	private long m_FstCMDUID = (long)CSReadOnly.DEF_BASE_VALUE;
	/// <summary>
	/// Second commander of a two-step pick, set just before OnRequestPacket. OnRequestPacket tests
	/// this field, not its own argument, when it chooses the target position.
	/// </summary>
	private long m_ScdCMDUID = (long)CSReadOnly.DEF_BASE_VALUE;

	protected override void OnDestroy()
	{
		this.Release();
	}

	public override void Reset()
	{
		// The check marks are cleared before the builder is dropped, because OnUpdatePrevSelectUI
		// reads rows through m_GridBuilder; nulling the field first would make that call
		// dereference null.
		base.Reset();
		if (this.m_GridBuilder != null)
		{
			this.OnUpdatePrevSelectUI();
			this.m_GridBuilder.InitDataWithoutDelete(this);
			this.m_GridBuilder = null;
		}
		this.m_SquadTID = 0L;
		this.m_FstCMDUID = (long)CSReadOnly.DEF_BASE_VALUE;
		this.m_ScdCMDUID = (long)CSReadOnly.DEF_BASE_VALUE;
	}

	protected override void InitUIManager()
	{
		// Each entry maps a control name to a render callback. Each callback returns a string plus
		// an out ScriptNameType saying whether the string is an image name, display text, or
		// unused (None).
		base.SpecialControlHandler.Add("g3_2_2_1_1_1_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_1_1_1_Label));
		base.SpecialControlHandler.Add("g3_2_2_1_1_4_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_1_4_Label));
		base.SpecialControlHandler.Add("g3_2_2_1_1_7_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_1_7_Label));
		base.SpecialControlHandler.Add("g3_2_2_1_1_5_1_Name", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_1_5_1_Name));
		base.SpecialControlHandler.Add("g3_2_2_1_1_5_2_Alarm", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_1_5_2_Alarm));
		base.SpecialControlHandler.Add("g3_2_2_1_2_1_1_0_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_2_1_1_0_1_Icon));
		base.SpecialControlHandler.Add("g3_2_2_1_2_1_1_0_2_Mos", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_2_1_1_0_2_Mos));
		base.SpecialControlHandler.Add("g3_2_2_1_2_1_1_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_2_1_1_0_3_Enchant));
		base.SpecialControlHandler.Add("g3_2_2_1_2_1_1_0_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_2_1_1_0_4_Grade));
		base.SpecialControlHandler.Add("g3_2_2_1_2_1_1_0_6_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_2_1_1_0_6_Level));
		base.SpecialControlHandler.Add("g3_2_2_1_3_1_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_1_0_BG));
		base.SpecialControlHandler.Add("g3_2_2_1_3_1_0_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_1_0_1_Icon));
		base.SpecialControlHandler.Add("g3_2_2_1_3_1_0_2_Mos", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_1_0_2_Mos));
		base.SpecialControlHandler.Add("g3_2_2_1_3_1_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_1_0_3_Enchant));
		base.SpecialControlHandler.Add("g3_2_2_1_3_1_0_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_1_0_4_Grade));
		base.SpecialControlHandler.Add("g3_2_2_1_3_1_0_5_Check", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_1_0_5_Check));
		base.SpecialControlHandler.Add("g3_2_2_1_3_1_0_6_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_1_0_6_Level));
		base.SpecialControlHandler.Add("g3_2_2_1_3_1_0_9_Slot", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_1_0_9_Slot));
		base.SpecialControlHandler.Add("g3_2_2_1_3_1_0_9_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_1_0_9_1_Icon));
		base.SpecialControlHandler.Add("g3_2_2_1_3_2_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_2_0_BG));
		base.SpecialControlHandler.Add("g3_2_2_1_3_2_0_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_2_0_1_Icon));
		base.SpecialControlHandler.Add("g3_2_2_1_3_2_0_2_Mos", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_2_0_2_Mos));
		base.SpecialControlHandler.Add("g3_2_2_1_3_2_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_2_0_3_Enchant));
		base.SpecialControlHandler.Add("g3_2_2_1_3_2_0_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_2_0_4_Grade));
		base.SpecialControlHandler.Add("g3_2_2_1_3_2_0_5_Check", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_2_0_5_Check));
		base.SpecialControlHandler.Add("g3_2_2_1_3_2_0_6_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_2_0_6_Level));
		base.SpecialControlHandler.Add("g3_2_2_1_3_2_0_9_Slot", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_2_0_9_Slot));
		base.SpecialControlHandler.Add("g3_2_2_1_3_2_0_9_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_2_0_9_1_Icon));
		base.SpecialControlHandler.Add("g3_2_2_1_3_3_0_BG", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_3_0_BG));
		base.SpecialControlHandler.Add("g3_2_2_1_3_3_0_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_3_0_1_Icon));
		base.SpecialControlHandler.Add("g3_2_2_1_3_3_0_2_Mos", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_3_0_2_Mos));
		base.SpecialControlHandler.Add("g3_2_2_1_3_3_0_3_Enchant", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_3_0_3_Enchant));
		base.SpecialControlHandler.Add("g3_2_2_1_3_3_0_4_Grade", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_3_0_4_Grade));
		base.SpecialControlHandler.Add("g3_2_2_1_3_3_0_5_Check", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_3_0_5_Check));
		base.SpecialControlHandler.Add("g3_2_2_1_3_3_0_6_Level", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_3_0_6_Level));
		base.SpecialControlHandler.Add("g3_2_2_1_3_3_0_9_Slot", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_3_0_9_Slot));
		base.SpecialControlHandler.Add("g3_2_2_1_3_3_0_9_1_Icon", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_3_0_9_1_Icon));
		base.SpecialControlHandler.Add("g3_2_2_1_3_4_1_Label", new UIManager2.ProcessSpecialControlFn(this.Onxxx_g3_2_2_1_3_4_1_Label));
		// Buttons and drag-drop callbacks are bound by method-name strings, so renaming any
		// OnClick_, OnDrop or OnDrag method requires changing the matching string here or in the
		// Init methods.
		this.InitButtonHandler();
		this.InitEventHandler();
	}

	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
	{
		// a_KeyValue carries the squad TID. Both picks are reset so that a half-finished selection
		// from a previous squad cannot pair with a commander of the new one.
		TSingleton<UIPrefabManager>.Instance.RemoveUIStack(base.name);
		this.m_FstCMDUID = (long)CSReadOnly.DEF_BASE_VALUE;
		this.m_ScdCMDUID = (long)CSReadOnly.DEF_BASE_VALUE;
		this.m_SquadTID = a_KeyValue;
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
	{
		base.UpdateGridControls(a_GO, a_GridBuilder, a_KeyValue);
		// Only the commander grid is handled here; every other grid falls through to the base
		// implementation alone.
		if (a_GO.name == "g3_2_2_1_2_1_Grid" && a_GridBuilder != null)
		{
			// When a previous builder exists, its check marks are hidden and its data cleared
			// before the new builder replaces it. Otherwise stale rows or marks from the old
			// builder would remain.
			if (this.m_GridBuilder != null)
			{
				this.OnUpdatePrevSelectUI();
				this.m_GridBuilder.InitDataWithoutDelete(this);
			}
			this.m_GridBuilder = a_GridBuilder;
			// GetCommanderList drops positions that hold GlobalVar.ErrorValue, so rows are
			// compacted. For example, if position 1 is ErrorValue, row 1 shows the commander from
			// position 2.
			List<long> commanderList = this.GetCommanderList(this.m_SquadTID);
			for (int i = 0; i < commanderList.Count; i++)
			{
				LanvoTra.SortingData2 sortingData = new LanvoTra.SortingData2();
				// KeyValue and par2 both hold the row index and par1 holds the UID. The click
				// handler and the renderers turn a row index back into a UID through
				// GetSortData_Par1.
				sortingData.KeyValue = (long)i;
				sortingData.VarName = commanderList[i];
				sortingData.par1 = commanderList[i];
				sortingData.par2 = (long)i;
				this.m_GridBuilder.AddData(i, sortingData);
			}
			// The table is built only after every row has been added.
			this.m_GridBuilder.AddMakeTable(this, false);
		}
	}

	protected void InitButtonHandler()
	{
		// The parameter-less overload binds the formation button, and the GameObject overload
		// passes the clicked grid cell to its handler.
		base.EventButtonAdder("g3_2_2_1_1_5_Btn", "OnClick_g3_2_2_1_1_5_Btn");

		base.EventButtonAdder_ParamGameObject("g3_2_2_1_2_1_1_0_BG", "OnClick_g3_2_2_1_2_1_1_0_BG");

		// All three helper backgrounds share one handler; the trailing 1, 2 or 3 reaches it as
		// a_Param, the helper slot number.
		base.EventButtonAdder("g3_2_2_1_3_1_0_BG", "OnClick_g3_2_2_1_3_1_0_BG", 1);
		base.EventButtonAdder("g3_2_2_1_3_2_0_BG", "OnClick_g3_2_2_1_3_1_0_BG", 2);
		base.EventButtonAdder("g3_2_2_1_3_3_0_BG", "OnClick_g3_2_2_1_3_1_0_BG", 3);
	}

	protected void InitEventHandler()
	{
		// The drag-drop component of the object named as the grid-cell background gets this panel
		// as target and the three callbacks by name, so drags that start from or land on it come
		// back to OnDropItem and the drag-start handlers.
		GameObject gridTemplate = base.GetGameObject("g3_2_2_1_2_1_1_0_BG");
		if (gridTemplate)
		{
			UIReuseDragDropItem dragDropItem = gridTemplate.GetComponent<UIReuseDragDropItem>();
			if (dragDropItem)
			{
				dragDropItem.SetTarget(this);
				dragDropItem.SetDropFn("OnDropItem");
				dragDropItem.SetDragStartFn("OnDragStartItem");
				dragDropItem.SetDragDropStartFn("OnDragDropStartItem");
			}
		}
		GameObject reinforcementRoot = base.GetGameObject("g3_2_2_1_3_Reinforcement");
		// Every drag-drop item under the helper root gets the same callbacks as the grid cell, so
		// drags between grid and helper slots in either direction go through OnDropItem.
		UIReuseDragDropItem[] helperDragDropItems = reinforcementRoot.GetComponentsInChildren<UIReuseDragDropItem>();
		for (int i = 0; i < helperDragDropItems.Length; i++)
		{
			helperDragDropItems[i].SetTarget(this);
			helperDragDropItems[i].SetDropFn("OnDropItem");
			helperDragDropItems[i].SetDragStartFn("OnDragStartItem");
			helperDragDropItems[i].SetDragDropStartFn("OnDragDropStartItem");
		}
	}

	// 커맨더 리스트 click > 커맨더 1 선택 + 커맨더 리스트에서 커맨더 선택
	private void OnClick_g3_2_2_1_2_1_1_0_BG(GameObject a_GO)
	{
		UIContents contents = a_GO.GetComponent<UIContents>();
		if (contents != null)
		{
			// The key value is the row index set in UpdateGridControls, and negative values are
			// ignored. The row index is passed on as the selection index; OnRequestPacket later
			// turns it into target position index + 1.
			long keyValue = contents.GetKeyValue();
			if (keyValue >= 0L)
			{
				long cmdUID = this.m_GridBuilder.GetSortData_Par1((int)keyValue);
				this.OnUpdateSelectUI(cmdUID, keyValue);
			}
		}
	}

	// 포메이션 버튼
	private void OnClick_g3_2_2_1_1_5_Btn()
	{
		// The formation window is opened first and then its grid is refreshed with this squad's
		// TID.
		TSingleton<UIPrefabManager>.Instance.UIOpen("8082_1_FormationUI", true, false);
		TSingleton<UIPrefabManager>.Instance.UpdateGrid("8082_1_FormationUI", "8082_1_2_1_0_Grid", this.m_SquadTID);
	}

	// 보조 커맨더 배치 슬롯 click > 커맨더 2 선택
	private void OnClick_g3_2_2_1_3_1_0_BG(int a_Param, GameObject a_GO)
	{
		// Nothing happens for a slot that is not open. For an open slot, the occupant is selected
		// only when IsOpenHelperSlotBuy also reports true; otherwise the g3_25 window opens with
		// the slot number.
		if (this.IsOpenHelperSlot((long)a_Param))
		{
			if (this.IsOpenHelperSlotBuy((long)a_Param))
			{
				long helperCMDUID = this.GetHelperCMDUID(this.m_SquadTID, (long)a_Param);
				// The index uses the same formula as GetHelperCMDUID
				// (DEF_SQUAD_FORMATION_COUNT_MAX + slot - 1), so it names the formation position
				// of that helper slot. The occupant UID may be 0 for an empty slot.
				this.OnUpdateSelectUI(helperCMDUID, (long)(CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + (a_Param - 1)));
			}
			else
			{
				TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_25", 0L, a_Param, false);
			} 
		}
	}

	private void OnUpdateSelectUI(long a_SelectUID, long a_Index)
	{
		// Selection only has an effect while the g3_1 window is active, and that window's
		// CommanderType chooses how a pick is handled.
		if (!TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
		{
			return;
		}
		UIManager2 commanderWindow = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
		if (commanderWindow != null)
		{
			CSEnum.COMMANDER.WINDOW_TYPE commanderType = ((CSG3_1)commanderWindow).CommanderType;
			switch (commanderType)
			{
			case CSEnum.COMMANDER.WINDOW_TYPE.INFO:
				// In INFO mode a positive UID is forwarded to g3_1, and an empty slot (UID 0 or
				// less) does nothing.
				if (a_SelectUID > 0L)
				{
					((CSG3_1)commanderWindow).OnUpdateSelectUI(a_SelectUID);
				}
				break;
			case CSEnum.COMMANDER.WINDOW_TYPE.SQUAD:
				// In SQUAD mode, with no first pick yet, a positive UID becomes the first pick:
				// targets are highlighted and the g3_5 info window opens on the commander. An
				// empty slot cannot be a first pick.
				if (this.m_FstCMDUID == (long)CSReadOnly.DEF_BASE_VALUE)
				{
					if (a_SelectUID > 0L)
					{
						this.OnUpdateUI(a_SelectUID);
						UIManager2 infoWindow = TSingleton<UIPrefabManager>.Instance.UIValOpen("g3_5", 0L, a_SelectUID, false);
						if (infoWindow != null)
						{
							((CSG3_5)infoWindow).OnOpenUI(CSEnum.COMMANDER.WINDOW_INFO_TYPE.COMMANDER);
						}
					}
				}
				else
				{
					// On the second step even UID 0 (an empty target) is accepted. OnRequestPacket
					// then sees m_ScdCMDUID == 0 and moves the first commander to position a_Index
					// + 1.
					this.m_ScdCMDUID = a_SelectUID;
					this.OnRequestPacket(this.m_FstCMDUID, this.m_ScdCMDUID, a_Index);
				}
				break;
			case CSEnum.COMMANDER.WINDOW_TYPE.SELL:
			case CSEnum.COMMANDER.WINDOW_TYPE.REINFORCE:
			case CSEnum.COMMANDER.WINDOW_TYPE.EVOLUTION:
			case CSEnum.COMMANDER.WINDOW_TYPE.SYNTHESIS:
			default:
				break;
			}
		}
	}

	public void OnDropItem(GameObject dropItem, GameObject surface)
	{
		UIContents dropContents = dropItem.GetComponent<UIContents>();
		UIContents surfaceContents = surface.GetComponent<UIContents>();
		// Param 0 of the dragged item is its commander UID and param 1 its formation position. For
		// helper slots, both are written by Onxxx_g3_2_2_1_3_Group_BG.
		long dropCMDUID = dropContents.GetParam(0);
		long dropPosition = dropContents.GetParam(1);
		long keyname = surfaceContents.GetKeyname();
		long targetPosition = surfaceContents.GetKeyValue();
		// The three helper backgrounds get the fixed target positions 9, 10 and 11 in place of
		// their key value, and any target of 9 or more is resolved to the current occupant through
		// GetHelperUID.
		if (surface.name == "g3_2_2_1_3_1_0_BG")
		{
			targetPosition = 9L;
		}
		else if (surface.name == "g3_2_2_1_3_2_0_BG")
		{
			targetPosition = 10L;
		}
		else if (surface.name == "g3_2_2_1_3_3_0_BG")
		{
			targetPosition = 11L;
		}
		if (targetPosition >= 9L)
		{
			keyname = this.GetHelperUID(targetPosition);
		}
		// A surface that is neither the grid cell nor any control whose name contains the helper
		// prefix becomes a drop of the commander onto itself: both UIDs are the dragged one and
		// the index is -1. Children of helper slots, such as their icons, match the prefix and
		// keep the surface's own key values.
		if (surface.name != "g3_2_2_1_2_1_1_0_BG" && !surface.name.Contains("g3_2_2_1_3"))
		{
			keyname = dropCMDUID;
			targetPosition = -1L;
		}
		// A drop on the commander's own position sends nothing and only clears the selection. For
		// example, a grid commander with position param 2 dropped on helper surface 2 gives target
		// 10, so the request is (dragged UID, occupant of position 10, 10).
		if (dropPosition != targetPosition)
		{
			this.OnRequestPacket(dropCMDUID, keyname, targetPosition);
		}
		else
		{
			this.OnResetUI();
		}
	}

	public void OnDragStartItem(GameObject dragObj)
	{
		// Only interactable items clear the previous selection. The renderers set interactable to
		// false on cells without a commander, so dragging an empty cell leaves the state
		// unchanged.
		if (dragObj)
		{
			UIReuseDragDropItem dragDropItem = dragObj.GetComponent<UIReuseDragDropItem>();
			if (dragDropItem && dragDropItem.interactable)
			{
				this.OnResetUI();
			}
		}
	}

	public void OnDragDropStartItem(GameObject dropItem)
	{
		// The dragged item's UID becomes the first pick and the targets are highlighted.
		// OnUpdateUI ignores UIDs of 0 or less.
		UIContents contents = dropItem.GetComponent<UIContents>();
		long cmdUID = contents.GetParam(0);
		this.OnUpdateUI(cmdUID);
	}

	private string Onxxx_g3_2_2_1_2_1_1_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// a_KeyValue is the row index. The parent drag item is made non-interactable when the row
		// has no positive UID, and stays interactable with an empty icon while no grid builder
		// exists.
		a_ResultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		bool interactable = true;
        if (this.m_GridBuilder != null)
        {
            long cmdUID = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (cmdUID > 0L)
            {
                iconName = CSCMDBasicInfo.Instance.GetCMDIconName(cmdUID);
            }
            else
            {
                interactable = false;
            }
        }
        
		UIReuseDragDropItem dragDropItem = a_GO.GetComponentInParent<UIReuseDragDropItem>();
		if (dragDropItem)
		{
			dragDropItem.interactable = interactable;
		}
		return iconName;
	}

	private string Onxxx_g3_2_2_1_2_1_1_0_2_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
        string mosIcon = string.Empty;

        if (this.m_GridBuilder != null)
        {
            long cmdUID = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (cmdUID > 0L)
            {
                // The MOS icon is looked up only for a positive UID; empty rows return an empty
                // image name.
                mosIcon = CSCMDBasicInfo.Instance.GetCMDMOSIcon(cmdUID);
            }
        } 
		return mosIcon;
	}

	private string Onxxx_g3_2_2_1_2_1_1_0_3_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
        string enchantIcon = string.Empty;

        if (this.m_GridBuilder != null)
        {
            long cmdUID = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (cmdUID > 0L)
            {
                // The enchant icon depends on the current enchant level rather than on the UID,
                // and level 0 or less shows no icon.
                long cmdcurEnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(cmdUID);
                if (cmdcurEnchantLV > 0L)
                {
                    enchantIcon = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(cmdcurEnchantLV);
                }
            }
        }
		return enchantIcon;
	}

	private string Onxxx_g3_2_2_1_2_1_1_0_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
        // Inactive controls are skipped. For active ones, the UID is passed on even when it is 0
        // or less, and UpdateCMDGradeGrid decides what to show.
        if (a_GO.activeInHierarchy && this.m_GridBuilder != null)
        {
            long cmdUID = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, cmdUID);
        }
       
		return string.Empty;
	}

	private string Onxxx_g3_2_2_1_2_1_1_0_6_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
        string levelText = string.Empty;

        if (this.m_GridBuilder != null)
        {
            long cmdUID = this.m_GridBuilder.GetSortData_Par1((int)a_KeyValue);
            if (cmdUID > 0L)
            {
                long cmdlevel = CSCMDBasicInfo.Instance.GetCMDLevel(cmdUID);
                if (cmdlevel > 0L)
                {
                    // For example, level 12 renders as "Lv.12", and level 0 or less renders as an
                    // empty string.
                    levelText = "Lv." + cmdlevel;
                }
            }
        }
		return levelText;
	}

	private string Onxxx_g3_2_2_1_3_1_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Each helper-slot wrapper only fixes the slot number (1, 2 or 3) and defers to the shared
		// group method.
		return this.Onxxx_g3_2_2_1_3_Group_BG(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_2_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_BG(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_3_0_BG(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_BG(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_Group_BG(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// In the helper renderers, a_KeyValue is used as the squad TID passed to GetHelperCMDUID.
		// When it is 0 or less, the item stays interactable and its params are left unchanged.
		a_ResultType = ScriptNameType.None;
		bool interactable = true;
		if (a_KeyValue > 0L)
		{
			long helperCMDUID = this.GetHelperCMDUID(a_KeyValue, a_Index);
			if (helperCMDUID > 0L)
			{
				UIContents contents = a_GO.GetComponent<UIContents>();
				if (contents)
				{
					// The params follow the layout OnDropItem and OnDragDropStartItem read: index
					// 0 is the occupant UID and index 1 its formation position. For example, slot
					// 3 stores DEF_SQUAD_FORMATION_COUNT_MAX + 2.
					List<long> dragParams = new List<long>();
					dragParams.Add(helperCMDUID);
					dragParams.Add((long)CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + a_Index - 1L);
					contents.SetParams(dragParams);
				}
			}
			else
			{
				interactable = false;
			}
		}
		UIReuseDragDropItem dragDropItem = a_GO.GetComponentInParent<UIReuseDragDropItem>();
		if (dragDropItem)
		{
			dragDropItem.interactable = interactable;
		}
		// Tooltip events are removed before they may be added again, so repeated refreshes do not
		// stack press and release handlers. They are added only for a slot that is neither open
		// nor bought, where a press shows the unlock tooltip and a release closes it.
		TSingleton<CSTooltipManager>.Instance.OnDelEvent(a_GO);
		if (!this.IsOpenHelperSlot(a_Index) && !this.IsOpenHelperSlotBuy(a_Index))
		{
			TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
			TSingleton<CSTooltipManager>.Instance.OnAddEvent((int)a_Index, a_GO, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
		}
		return string.Empty;
	}

	private string Onxxx_g3_2_2_1_3_1_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Icon(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_2_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Icon(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_3_0_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Icon(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_Group_Icon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Renders the helper occupant's icon, or an empty name when there is no squad or the slot
		// is empty.
		a_ResultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		if (a_KeyValue > 0L)
		{
			long helperCMDUID = this.GetHelperCMDUID(a_KeyValue, a_Index);
			if (helperCMDUID > 0L)
			{
				iconName = CSCMDBasicInfo.Instance.GetCMDIconName(helperCMDUID);
			}
		}
		return iconName;
	}

	private string Onxxx_g3_2_2_1_3_1_0_2_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Mos(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_2_0_2_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Mos(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_3_0_2_Mos(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Mos(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_Group_Mos(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string mosIcon = string.Empty;
		if (a_KeyValue > 0L)
		{
			long helperCMDUID = this.GetHelperCMDUID(a_KeyValue, a_Index);
			if (helperCMDUID > 0L)
			{
				mosIcon = CSCMDBasicInfo.Instance.GetCMDMOSIcon(helperCMDUID);
			}
		}
		return mosIcon;
	}

	private string Onxxx_g3_2_2_1_3_1_0_3_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Enchant(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_2_0_3_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Enchant(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_3_0_3_Enchant(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Enchant(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_Group_Enchant(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string enchantIcon = string.Empty;
		if (a_KeyValue > 0L)
		{
			long helperCMDUID = this.GetHelperCMDUID(a_KeyValue, a_Index);
			if (helperCMDUID > 0L)
			{
				// As with the grid cells, no enchant icon is shown for an enchant level of 0 or
				// less.
				long cmdcurEnchantLV = CSCMDBasicInfo.Instance.GetCMDCurEnchantLV(helperCMDUID);
				if (cmdcurEnchantLV > 0L)
				{
					enchantIcon = CSCMDBasicInfo.Instance.GetCMDEnchantIcon(cmdcurEnchantLV);
				}
			}
		}
		return enchantIcon;
	}

	private string Onxxx_g3_2_2_1_3_1_0_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Grade(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_2_0_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Grade(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_3_0_4_Grade(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Grade(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_Group_Grade(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.None;
		// The UID stays 0 when there is no squad, so UpdateCMDGradeGrid still runs and gets 0.
		long helperCMDUID = 0L;
		if (a_KeyValue > 0L)
		{
			helperCMDUID = this.GetHelperCMDUID(a_KeyValue, a_Index);
		}
		TSingleton<CSUIManagerUtils>.Instance.UpdateCMDGradeGrid(a_GO, helperCMDUID);
		return string.Empty;
	}

	private string Onxxx_g3_2_2_1_3_1_0_5_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Check(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_2_0_5_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Check(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_3_0_5_Check(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Check(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_Group_Check(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		// Returns no image name. The check sprite of helper slots is set directly by
		// OnUpdateCommanderUI_Check, not through this render pass.
		a_ResultType = ScriptNameType.ImageName;
		return string.Empty;
	}

	private string Onxxx_g3_2_2_1_3_1_0_6_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Level(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_2_0_6_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Level(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_3_0_6_Level(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Level(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_Group_Level(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string levelText = string.Empty;
		// Same "Lv." text as the grid cells, built from the helper occupant.
		if (a_KeyValue > 0L)
		{
			long helperCMDUID = this.GetHelperCMDUID(a_KeyValue, a_Index);
			if (helperCMDUID > 0L)
			{
				long cmdlevel = CSCMDBasicInfo.Instance.GetCMDLevel(helperCMDUID);
				if (cmdlevel > 0L)
				{
					levelText = "Lv." + cmdlevel;
				}
			}
		}
		return levelText;
	}

	private string Onxxx_g3_2_2_1_3_1_0_9_Slot(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Slot(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_2_0_9_Slot(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Slot(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_3_0_9_Slot(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_Slot(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_Group_Slot(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string empty = string.Empty;
		// The slot overlay is hidden (alpha 0) once IsOpenHelperSlotBuy is true, and shown
		// otherwise.
		if (this.IsOpenHelperSlotBuy(a_Index))
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 0f);
		}
		else
		{
			TSingleton<CSUtilManager>.Instance.SetWidgetAlpha(a_GO, 1f);
		}
		return empty;
	}

	private string Onxxx_g3_2_2_1_3_1_0_9_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_SlotIcon(a_GO, 1L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_2_0_9_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_SlotIcon(a_GO, 2L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_3_0_9_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		return this.Onxxx_g3_2_2_1_3_Group_SlotIcon(a_GO, 3L, a_KeyName, a_KeyValue, out a_ResultType, a_Par);
	}

	private string Onxxx_g3_2_2_1_3_Group_SlotIcon(GameObject a_GO, long a_Index, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string iconName = string.Empty;
		// There are three states. A slot that is not open gets one sprite at 33x44. An open but
		// unbought slot gets another at 40x40. A bought slot returns an empty name and keeps its
		// current size.
		if (!this.IsOpenHelperSlot(a_Index))
		{
			TSingleton<CSUtilManager>.Instance.SetUISpriteSize(a_GO, new Vector2(33f, 44f));
			iconName = "Commander_1017";
		}
		else if (!this.IsOpenHelperSlotBuy(a_Index))
		{
			TSingleton<CSUtilManager>.Instance.SetUISpriteSize(a_GO, new Vector2(40f, 40f));
			iconName = "Commander_1034";
		}

		return iconName;
	}

	private string Onxxx_g3_2_2_1_3_4_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_2__1"); 
	}

	private string Onxxx_g3_2_2_1_1_1_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string starEffectName = string.Empty;
		if (a_KeyValue > 0L)
		{
			// a_KeyValue is the key passed to GetStarEffectTID, and the name is read from the
			// StarEffect table only for a positive TID.
			long starEffectTID = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetStarEffectTID(a_KeyValue);
			if (starEffectTID > 0L)
			{
				starEffectName = CSVDataParser.Instance.GetKoreanName("StarEffect", "STAR_EFFECT_NAME", starEffectTID);
			}
		}
		return starEffectName;
	}

	private string Onxxx_g3_2_2_1_1_4_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string descLine = string.Empty;
		if (a_KeyValue > 0L)
		{
			long starEffectTID = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetStarEffectTID(a_KeyValue);
			if (starEffectTID > 0L)
			{
				string description = CSVDataParser.Instance.GetKoreanName("StarEffect", "STAR_EFFECT_DESC", starEffectTID);
				string[] separators = new string[]
				{
					"\n"
				};
				string[] lines = description.Split(separators, 0);
				if (lines.Length > 0)
				{
					descLine = CSVDataParser.Instance.GetRemoveTableSpecialString(lines[0]);
				}
			}
		}
		return descLine;
	}

	private string Onxxx_g3_2_2_1_1_7_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		string descLine = string.Empty;
		if (a_KeyValue > 0L)
		{
			long starEffectTID = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetStarEffectTID(a_KeyValue);
			if (starEffectTID > 0L)
			{
				string description = CSVDataParser.Instance.GetKoreanName("StarEffect", "STAR_EFFECT_DESC", starEffectTID);
				string[] separators = new string[]
				{
					"\n"
				};
				string[] lines = description.Split(separators, 0);
				if (lines.Length > 1)
				{
					descLine = CSVDataParser.Instance.GetRemoveTableSpecialString(lines[1]);
				}
			}
		}
		return descLine;
	}

	private string Onxxx_g3_2_2_1_1_5_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG3_1__7"); // 포메이션
	}

	private string Onxxx_g3_2_2_1_1_5_2_Alarm(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
	{
		a_ResultType = ScriptNameType.ImageName;
		string alarmIcon = string.Empty;
		// The image name is returned in every case; whether the alarm shows is controlled by
		// OnUpdateAlarm enabling or disabling the sprite and its scale tween.
		this.OnUpdateAlarm(a_GO);
		alarmIcon = CSReadOnly.DEF_NAME_UI_1435;
		return alarmIcon;
	}

	private void OnUpdateAlarm(GameObject a_GO)
	{
		TweenScale tweenScale = a_GO.GetComponent<TweenScale>();
		UISprite sprite = a_GO.GetComponent<UISprite>();
		// Both components are fetched without null checks, so this control must carry a TweenScale
		// and a UISprite.
		if (this.IsUpgradable())
		{
			sprite.enabled = true;
			tweenScale.enabled = true;
		}
		else
		{
			sprite.enabled = false;
			tweenScale.enabled = false;
			// Restoring the tween's start scale keeps a hidden alarm from staying frozen at an
			// in-between scale when it is shown again.
			tweenScale.transform.localScale = tweenScale.from;
		}
	}

	private bool IsUpgradable()
	{
		// The loop stops at the first star effect ID that IsUpgradeFormation accepts, and an empty
		// list gives false.
		bool result = false;
		List<long> starEffectIDList = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetStarEffectIDList();
		for (int i = 0; i < starEffectIDList.Count; i++)
		{
			long starEffectID = starEffectIDList[i];
			result = TSingleton<CSUtilManager>.Instance.IsUpgradeFormation(starEffectID);
			if (result)
			{
				break;
			}
		}
		return result;
	}

	private void OnUpdatePrevSelectUI()
	{
		// Both picks are cleared and every check mark is hidden (alpha 0). a_IsCondition is passed
		// as true, so the hidden sprite is reset to the one used for allowed targets.
		this.m_FstCMDUID = (long)CSReadOnly.DEF_BASE_VALUE;
		this.m_ScdCMDUID = (long)CSReadOnly.DEF_BASE_VALUE;
		// The row count comes from GetCommanderList, the same list that built the grid, so row i
		// here matches row i in the builder.
		List<long> commanderList = this.GetCommanderList(this.m_SquadTID);
		for (int i = 0; i < commanderList.Count; i++)
		{
			GameObject child = this.m_GridBuilder.GetChild(i);
			if (child != null)
			{
				this.OnUpdateCommanderUI_Check(child, false, true, false, 0L);
			}
		}
		// The helper items are named with slots 1 to 3, and the same slot number selects the check
		// control inside each.
		for (int i = 0; i < 3; i++)
		{
			Transform helperItem = this.GetUIGameObject(string.Format("g3_2_2_1_3_{0}_Item", i + 1));
			if (helperItem != null)
			{
				this.OnUpdateCommanderUI_Check(helperItem.gameObject, false, true, true, i + 1);
			}
		}
	}

	private List<long> GetCommanderList(long a_SquadTID)
	{
		List<long> commanderList = new List<long>();
		// Only the first DEF_SQUAD_FORMATION_COUNT_MAX positions, 0 through MAX-1, are read here;
		// helper slots begin at position MAX. A squad TID of 0 or less, or a squad with no
		// formation, gives an empty list.
		long squadTID = a_SquadTID;
		if (squadTID > 0L)
		{
			LanvoTra.PlayerData.FormationPos formationPos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(squadTID);
			if (formationPos != null)
			{
				for (int i = 0; i < (int)CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; i++)
				{
					long cmdUID = formationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
					// Entries equal to GlobalVar.ErrorValue are skipped. Other values, including
					// 0, are kept, which is why the renderers check for a positive UID.
					if (cmdUID != GlobalVar.ErrorValue)
					{
						commanderList.Add(cmdUID);
					}
				}
			}
		}
		return commanderList;
	}

	private void OnUpdateSelectIcon(long a_UID)
	{
		long cmdUID = a_UID;
		// Shows a check on every grid row, choosing the sprite by whether a_UID may be placed
		// there; a UID of 0 or less changes nothing.
		if (cmdUID > 0L)
		{
            List<long> commanderList = this.GetCommanderList(this.m_SquadTID);
			for (int i = 0; i < commanderList.Count; i++)
			{
				GameObject child = this.m_GridBuilder.GetChild(i);
				if (child != null)
				{
					long rowCMDUID = this.m_GridBuilder.GetSortData_Par1(i);
					bool isSwappable = this.IsConditionSatisfaction(cmdUID, rowCMDUID, false);
					this.OnUpdateCommanderUI_Check(child, true, isSwappable, false, 0L);
				}
			}
			// Helper slots get a check only when IsOpenHelperSlotBuy is true, and those tests use
			// the helper rules (a_IsHelper true).
			if (this.IsOpenHelperSlotBuy(1L))
			{
				Transform helperItem = this.GetUIGameObject("g3_2_2_1_3_1_Item");
				if (helperItem != null)
				{
					long helperCMDUID = this.GetHelperCMDUID(this.m_SquadTID, 1L);
					bool isSwappable = this.IsConditionSatisfaction(cmdUID, helperCMDUID, true);
					this.OnUpdateCommanderUI_Check(helperItem.gameObject, true, isSwappable, true, 1L);
				}
			}
			if (this.IsOpenHelperSlotBuy(2L))
			{
				Transform helperItem = this.GetUIGameObject("g3_2_2_1_3_2_Item");
				if (helperItem != null)
				{
					long helperCMDUID = this.GetHelperCMDUID(this.m_SquadTID, 2L);
					bool isSwappable = this.IsConditionSatisfaction(cmdUID, helperCMDUID, true);
					this.OnUpdateCommanderUI_Check(helperItem.gameObject, true, isSwappable, true, 2L);
				}
			}
			if (this.IsOpenHelperSlotBuy(3L))
			{
				Transform helperItem = this.GetUIGameObject("g3_2_2_1_3_3_Item");
				if (helperItem != null)
				{
					long helperCMDUID = this.GetHelperCMDUID(this.m_SquadTID, 3L);
					bool isSwappable = this.IsConditionSatisfaction(cmdUID, helperCMDUID, true);
					this.OnUpdateCommanderUI_Check(helperItem.gameObject, true, isSwappable, true, 3L);
				}
			}
		}
	}

	private void OnUpdateCommanderUI_Check(GameObject a_GO, bool a_IsActive, bool a_IsCondition, bool a_IsHelper, long a_Index = 0L)
	{
		string controlName = string.Empty;
		// a_IsCondition picks one of two sprites and a_IsActive sets the alpha. A missing control
		// or sprite is skipped without error.
		if (a_IsHelper)
		{
			controlName = string.Format("g3_2_2_1_3_{0}_0_5_Check", a_Index);
		}
		else
		{
			controlName = "g3_2_2_1_2_1_1_0_5_Check";
		}
		Transform controlTransform = this.GetControlTransform(a_GO, controlName, a_IsHelper, a_Index);
		if (controlTransform != null)
		{
			UISprite checkSprite = controlTransform.GetComponent<UISprite>();
			if (checkSprite != null)
			{
				if (a_IsCondition)
				{
					TSingleton<CSUtilManager>.Instance.SetUISprite(controlTransform.gameObject, "Commander_1042");
				}
				else
				{
					TSingleton<CSUtilManager>.Instance.SetUISprite(controlTransform.gameObject, "Commander_1041");
				}
				if (a_IsActive)
				{
					checkSprite.alpha = 1f;
				}
				else
				{
					checkSprite.alpha = 0f;
				}
			}
		}
	}

	private Transform GetControlTransform(GameObject a_GO, string a_ControlName, bool a_IsHelper, long a_Index)
	{
		// The lookup goes two levels down: item, then background, then check control. For example,
		// helper slot 2 looks up "g3_2_2_1_3_2_0_BG" and then "g3_2_2_1_3_2_0_5_Check". The result
		// is null if any level is missing.
		Transform result = null;
		if (a_GO != null)
		{
			string bgName = string.Empty;
			if (a_IsHelper)
			{
				bgName = "g3_2_2_1_3_" + a_Index + "_0_BG";
			}
			else
			{
				bgName = "g3_2_2_1_2_1_1_0_BG";
			}
			Transform bgTransform = a_GO.transform.Find(bgName);
			if (bgTransform != null)
			{
				Transform controlTransform = bgTransform.Find(a_ControlName);
				if (controlTransform != null)
				{
					result = controlTransform;
				}
			}
		}
		return result;
	}

	private bool IsConditionSatisfaction(long a_FstCMDUID, long a_ScdCMDUID, bool a_IsHelper)
	{
		// The result starts as true. Picking the same commander twice is rejected, and the
		// reinforce-material test at the end can override every other outcome.
		bool result = true;
		if (a_FstCMDUID == a_ScdCMDUID)
		{
			result = false;
		}
		else if (this.IsConditionCommanderDuplication(a_FstCMDUID))
		{
			if (this.IsConditionCommanderSame(a_FstCMDUID))
			{
				if (this.IsConditionCommanderCommon(a_FstCMDUID, a_ScdCMDUID))
				{
					result = false;
				}
				else if (a_ScdCMDUID > 0L)
				{
					result = false;
				}
			}
			else if (!this.IsConditionCommanderCommon(a_FstCMDUID, a_ScdCMDUID))
			{
				result = false;
			}
		}
		else if (this.IsConditionCommanderMax(this.m_SquadTID))
		{
			if (!this.IsConditionCommanderSame(a_FstCMDUID))
			{
				if (!a_IsHelper && a_ScdCMDUID == 0L)
				{
					result = false;
				}
			}
			else if (a_FstCMDUID == this.GetHelperCMDUID(this.m_SquadTID, 1L) || a_FstCMDUID == this.GetHelperCMDUID(this.m_SquadTID, 2L) || a_FstCMDUID == this.GetHelperCMDUID(this.m_SquadTID, 3L))
			{
				if (a_ScdCMDUID == 0L)
				{
					result = false;
				}
			}
		}
		if (CSCMDBasicInfo.Instance.GetCMDMaterialType(a_FstCMDUID) == CSEnum.COMMANDER.MATERIAL_TYPE.REINFORCE)
		{
			result = false;
		}
		return result;
	}

	private long GetHelperCMDUID(long a_SquadTID, long a_Index)
	{
		long result = 0L;
		LanvoTra.PlayerData.FormationPos formationPos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);
		if (formationPos != null)
		{
			// Helper slot n maps to formation position DEF_SQUAD_FORMATION_COUNT_MAX + n - 1, so
			// slot 1 is the first position after the main ones. The result is 0 when the squad has
			// no formation.
			long position = (long)CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX + a_Index - 1L;
			result = formationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd((int)position));
		}
		return result;
	}

    public long GetHelperUID(long index)
    {
        long result = 0L;
        LanvoTra.PlayerData.FormationPos formationPos = CSPlayer.Instance.myPlayerInfoManager.GetMyNation().GetFormationPosBySquad_ID(this.m_SquadTID);
        if (formationPos != null)
        {
            // Unlike GetHelperCMDUID, this takes a raw formation position and always uses
            // m_SquadTID. OnDropItem calls it with 9, 10 or 11.
            result = formationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd((int)index));
        }
        return result;
    }

	private bool IsOpenHelperSlot(long a_Index)
	{
		// Both slot checks delegate to CSUIManagerUtils by slot number (1 to 3), independent of
		// the squad.
		return TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlot(a_Index);
	}

	private bool IsOpenHelperSlotBuy(long a_Index)
	{
		return TSingleton<CSUIManagerUtils>.Instance.IsOpenHelperSlotBuy(a_Index);
	}

	private bool IsConditionCommanderMax(long a_SquadTID)
	{
		// Returns the negation of IsEmptyBattleFormation for the squad.
		return !CSPlayer.Instance.myPlayerInfoManager.GetMyNation().IsEmptyBattleFormation(a_SquadTID);
	}

	private bool IsConditionCommanderSame(long a_UID)
	{
		// Returns true when the UID is in any grid row (read through par1) or any helper slot. A
		// UID of 0 or less always gives false, so an empty slot never counts as placed.
		if (a_UID > 0L)
		{
			long placedCMDUID = 0L;
			List<long> commanderList = this.GetCommanderList(this.m_SquadTID);
			for (int i = 0; i < commanderList.Count; i++)
			{
				placedCMDUID = this.m_GridBuilder.GetSortData_Par1(i);
				if (a_UID == placedCMDUID)
				{
					return true;
				}
			}
			placedCMDUID = this.GetHelperCMDUID(this.m_SquadTID, 1L);
			if (placedCMDUID > 0L && a_UID == placedCMDUID)
			{
				return true;
			}
			placedCMDUID = this.GetHelperCMDUID(this.m_SquadTID, 2L);
			if (placedCMDUID > 0L && a_UID == placedCMDUID)
			{
				return true;
			}
			placedCMDUID = this.GetHelperCMDUID(this.m_SquadTID, 3L);
			if (placedCMDUID > 0L && a_UID == placedCMDUID)
			{
				return true;
			}
		}
		return false;
	}

	private bool IsConditionCommanderCommon(long a_FstCMDUID, long a_ScdCMDUID)
	{
		// Two commanders count as common when their CMD_FORM_ID values in the Commander table are
		// equal; a UID of 0 or less on either side gives false.
		if (a_FstCMDUID > 0L && a_ScdCMDUID > 0L)
		{
			long fstFormID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", a_FstCMDUID);
			long scdFormID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", a_ScdCMDUID);
			if (fstFormID == scdFormID)
			{
				return true;
			}
		}
		return false;
	}

	private bool IsConditionCommanderDuplication(long a_UID)
	{
		if (a_UID > 0L)
		{
			// Looks for another placed commander with the same form ID, in grid rows and then
			// helper slots. The commander itself is skipped by UID, so it never matches its own
			// entry.
			long formID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", a_UID);
			long otherFormID = 0L;
			long otherCMDUID = 0L;
			GameObject child;
			List<long> commanderList = this.GetCommanderList(this.m_SquadTID);
			for (int i = 0; i < commanderList.Count; i++)
			{
				child = this.m_GridBuilder.GetChild(i);
				if (child != null)
				{
					otherCMDUID = this.m_GridBuilder.GetSortData_Par1(i);
					if (a_UID != otherCMDUID)
					{
						otherFormID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", otherCMDUID);
						if (formID == otherFormID)
						{
							return true;
						}
					}
				}
			}
			otherCMDUID = this.GetHelperCMDUID(this.m_SquadTID, 1L);
			if (otherCMDUID > 0L && a_UID != otherCMDUID)
			{
				otherFormID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", otherCMDUID);
				if (formID == otherFormID)
				{
					return true;
				}
			}
			otherCMDUID = this.GetHelperCMDUID(this.m_SquadTID, 2L);
			if (otherCMDUID > 0L && a_UID != otherCMDUID)
			{
				otherFormID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", otherCMDUID);
				if (formID == otherFormID)
				{
					return true;
				}
			}
			otherCMDUID = this.GetHelperCMDUID(this.m_SquadTID, 3L);
			if (otherCMDUID > 0L && a_UID != otherCMDUID)
			{
				otherFormID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_FORM_ID", otherCMDUID);
				if (formID == otherFormID)
				{
					return true;
				}
			}
		}
		return false;
	}

	public void OnRequestPacket(long a_FstCMDUID, long a_ScdCMDUID, long a_Index)
	{
		long position = 0L;
		// When the request is refused by IsRequestPacket, the selection is only reset.
		bool canRequest = this.IsRequestPacket(a_FstCMDUID, a_ScdCMDUID, a_Index);
		if (canRequest)
		{
			// The branch tests the field m_ScdCMDUID, not the argument. When the second pick is an
			// empty slot (0), the first commander is sent to a_Index + 1; for example, grid row 2
			// gives position 3.
			if (this.m_ScdCMDUID == 0L)
			{
				position = a_Index + 1L;
			}
			else if (a_FstCMDUID == a_ScdCMDUID)
			{
				// Picking the same commander as both first and second sends position -1 for it.
				position = -1L;
			}
			else if (this.IsConditionCommanderCommon(a_FstCMDUID, a_ScdCMDUID))
			{
				position = a_Index + 1L;
				// For two commanders of the same form, two requests go out: the second commander
				// with position -1 first, then the first commander with the target position.
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3(-1L, a_ScdCMDUID, this.m_SquadTID);
			}
			else
			{
				position = a_Index + 1L;
			}
			// Input is blocked before the request is sent.
			TSingleton<CSUIManagerUtils>.Instance.PreventInput(true);
			TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3(position, a_FstCMDUID, this.m_SquadTID);
		}
		else
		{
			this.OnResetUI();
		}
	}

	private bool IsRequestPacket(long a_FstCMDUID, long a_ScdCMDUID, long a_Index)
	{
		bool result = false;
		// A same-commander request is always allowed. An index at or beyond
		// DEF_SQUAD_FORMATION_COUNT_MAX is a helper position and is checked with the helper rules.
		if (a_FstCMDUID == a_ScdCMDUID)
		{
			result = true;
		}
		else if (a_Index >= (long)CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX)
		{
			if (this.IsConditionSatisfaction(a_FstCMDUID, a_ScdCMDUID, true))
			{
				result = true;
			}
		}
		else if (this.IsConditionSatisfaction(a_FstCMDUID, a_ScdCMDUID, false))
		{
			result = true;
		}
		return result;
	}

	private long GetSquadCommanderIndex(long a_SquadTID, long a_CMDUID)
	{
		long result = 0L;
		if (a_SquadTID > 0L && a_CMDUID > 0L)
		{
			LanvoTra.PlayerData.FormationPos formationPos = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetFormationPosBySquad_ID(a_SquadTID);
			if (formationPos != null)
			{
				long position = 0L;
				// The loop runs through position MAX inclusive, one more than GetCommanderList
				// reads. The result is 0 both when the commander is at position 0 and when it is
				// not found.
				for (int i = 0; i <= CSReadOnly.DEF_SQUAD_FORMATION_COUNT_MAX; i++)
				{
					long cmdUID = formationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
					if (cmdUID == a_CMDUID)
					{
						result = position;
						break;
					}
					position += 1L;
				}
			}
		}
		return result;
	}

	private void SetFstCMDUID(long a_UID)
	{
		this.m_FstCMDUID = a_UID;
	}

	private void OnPressSelectUI(GameObject a_GO, long a_Index)
	{
		UIManager2 tooltipWindow = TSingleton<UIPrefabManager>.Instance.UIValOpen("s4_1", 0L, 0L, false);
		if (tooltipWindow != null)
		{
			// The tooltip text is a localized prefix, the unlock level of the slot, and a
			// localized suffix, joined in that order.
			string unlockText = CSUtils.GetLocalString("CSG3_2__2") + TSingleton<CSUIManagerUtils>.Instance.GetOpenHelperSlotLevel(a_Index) + CSUtils.GetLocalString("CSG3_2__3");
			((CSS4_1)tooltipWindow).SetText(unlockText);
		}
	}

	private void OnReleaseSelectUI(GameObject a_GO, long a_KeyValue)
	{
		// Closes the tooltip opened by OnPressSelectUI on press.
		TSingleton<UIPrefabManager>.Instance.UIClose("s4_1");
	}

	public void OnUpdateUI(long a_UID)
	{
		long cmdUID = a_UID;
		// Only a positive UID is stored as the first pick, and the targets are then highlighted
		// relative to it.
		if (cmdUID > 0L)
		{
			this.SetFstCMDUID(cmdUID);
			this.OnUpdateSelectIcon(cmdUID);
		}
	}

	public void OnResetUI()
	{
		// Clears both picks and the check marks, deletes the g3_6 and g3_5 windows when they
		// exist, and asks an active g3_1 window to clear its own selection.
		this.OnUpdatePrevSelectUI();
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_6"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_6");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_5"))
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("g3_5");
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1"))
		{
			UIManager2 commanderWindow = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1");
			if (commanderWindow != null)
			{
				((CSG3_1)commanderWindow).OnResetSelectUI();
			}
		}
	}

	public void OnUpdateContellationInfo()
	{
		// Sends an update-in-children message to g3_2 with the current squad TID as key value,
		// aimed at the info control.
		TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g3_2", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, this.m_SquadTID, "g3_2_2_1_1_Info");
	}
}
