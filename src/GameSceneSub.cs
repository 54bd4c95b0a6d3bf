/// <summary>
/// What LobbyScene opens on entry: the city, the world map, a squad screen after a battle, or the
/// screen a battle result asked for.
/// </summary>
public enum GameSceneSub
{
	GSS_Lobby_City,
	GSS_Lobby_WorldMap,
	GSS_Lobby_Squard_Curr_Win,
	GSS_Lobby_Squard_Next_Win,
	GSS_Lobby_Squard_Curr_Lose,
	GSS_Lobby_Squard_Prev_Lose,
	GSS_BATTLE_LOSE_SHOP,
	GSS_BATTLE_LOSE_INVENTORY,
	GSS_BATTLE_LOSE_NORMAL_COMMANDER,
	GSS_BATTLE_LOSE_COMBAT_COMMANDER,
	GSS_BATTLE_LOSE_SPECIAL_COMMANDER,
	GSS_BATTLE_LOSE_PROPERTY,
	GSS_BATTLE_END_DUEL,
	GSS_BATTLE_END_DAILYDUNGEON,
	GSS_BATTLE_END_FREEWAR,
	GSS_BATTLE_END_PDUNGEON,
	GSS_BATTLE_END_MANTOMAN,
}
