/// <summary>
/// Scenes of CSSceneManager. The zero value is a scene no BaseScene is registered for, so the
/// start (current scene still zero, then INTRO) exits nothing before entering INTRO.
/// </summary>
public enum eGameScene
{
	TOWER,
	INTRO,
	DOWNLOAD,
	LOGIN,
	LOBBY,
	BATTLE,
	TEMP,
	WORLDMAP,
	GUILDAREA,
	GUILDOTHERAREA,
	GUILDWAR,
	GUILDBATTLE,
	GUILDSILVER,
	GUILDWORLD,
	GUILDCHAOS,
	DUNGEON,
	JEWELNATION,
	JEWELDUNGEON,
}
