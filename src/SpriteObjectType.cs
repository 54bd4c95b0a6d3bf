/// <summary>
/// A single member, SPOT_DungeonTObj, with the default value 0.
/// </summary>
public enum SpriteObjectType
{
	SPOT_DungeonTObj
}
