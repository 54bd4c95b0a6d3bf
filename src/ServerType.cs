/// <summary>
/// SGConfiguration SERVERTYPE; the name is also a folder of the patch URLs.
/// </summary>
public enum ServerType
{
	LOCAL = 0,
	SGH2_SMART = 1,
	SGH2_HUNGRYSMART = 2,
	SGH2_HUNGRYTEST = 3,
	SGH2_HUNGRYLIVE = 4,
	SGH2_REVOLTEST = 5,
	SGH2_REVOLLIVE = 6,
	SGH2_PELMEMEX = 7,
}
