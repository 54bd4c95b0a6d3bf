
/// <summary>
/// Holds m_NationTID in one persistent object: Awake destroys this GameObject if another instance
/// exists, and otherwise keeps it across scene loads.
/// </summary>
public class CSClientCaching : TSingleton<CSClientCaching>
{
	public long m_NationTID;

	protected override void Awake()
	{
		if (UnityEngine.Object.FindObjectsOfType<CSClientCaching>().Length > 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
	}
}
