
/// <summary>
/// Keeps one instance alive across scene loads and destroys any duplicate during Awake.
/// </summary>
public class CSGlabalUpdateUIManager : TSingleton<CSGlabalUpdateUIManager>
{
	protected override void  Awake()
	{   //Manager Check off
		if(FindObjectsOfType(typeof(CSGlabalUpdateUIManager)).Length > 1) Destroy(gameObject);
        else DontDestroyOnLoad(gameObject);
    }
}
