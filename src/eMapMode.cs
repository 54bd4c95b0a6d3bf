/// <summary>
/// Three map modes; MM_ModeGrass is zero, and so the enum's default value.
/// </summary>
public enum eMapMode
{
	MM_ModeGrass,
	MM_ModeCity,
	MM_ModeRidge
}
