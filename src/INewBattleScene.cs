/// <summary>
/// Lazily created shared instance with no other members, built on the first read of Instance.
/// </summary>
public class INewBattleScene
{
    private static INewBattleScene instance;
    
    public static INewBattleScene Instance
    {
        get
        {
            if (instance == null)
                instance = new INewBattleScene();

            return instance;
        }
    }
}
