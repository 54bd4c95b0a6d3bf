// What a mail attachment request takes (CSG2_9 sends 1 tower money, 2 gold, 3 item, 4 commander); the
// take-all marks by kind are set as ITEM_TID/CMD_TID and read as ITEM/COMMANDER.
public enum AttatchedType
{
	AMA = 1,
	GOLD,
	ITEM_TID,
	ITEM = ITEM_TID,
	CMD_TID,
	COMMANDER = CMD_TID,
	MAGIC_DIAMOND,
	AP,
	AMARA_DIAMOND
}
