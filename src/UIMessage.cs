/// <summary>
/// Messages handed to UIManager2.OnMsg2. The UI_UPDATE family is handled by UIManager2 itself;
/// the others are read only by the screens that override OnMsg2.
/// </summary>
public enum UIMessage
{
	UI_UPDATE,
	UI_UPDATE_IN_CHILDRENS,
	UI_UPDATE_DE_CHILDRENS,
	UI_UPDATE_PAR_GAMEOBJECT,
	UI_DISABLEACTIVE_GAMEOBJECT,
	UI_UPDATE_BY_KEY_VALUE,
	UI_UPDATE_SQUAD,
	UI_INIT,
	UI_SELECT,
	UI_RELEASE,
	UI_CLOSE,
	UI_DELETE_OBJ_BEFORE,
	UIM_DELETE,
	MSG_UIOPEN,
	MSG_OPEN_WINDOW,
	MSG_CREATE,
	MSG_CREATE_GRID,
	MSG_CLOSE,
	MSG_DELETE,
	Close,
}
