/// <summary>
/// BAMsg enum; its only member, BAMsg_ProjectileHitted, has value 0.
/// </summary>
public enum BAMsg
{
	BAMsg_ProjectileHitted
}
