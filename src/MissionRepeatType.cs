// CSG14_1 casts its tab index (0-4) to this type: the tabs' order, and NONE outside it.
public enum MissionRepeatType
{
	Type_NONE = -1,
	Type_Day,
	Type_Week,
	Type_Month,
	Type_Free,
	Type_Event
}
