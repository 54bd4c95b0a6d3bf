public enum MissionRepeatType
{
	Type_NONE,
	Type_Day,
	Type_Week,
	Type_Month,
	Type_Free,
	Type_Event
}
