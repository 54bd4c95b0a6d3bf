
/// <summary>
/// UI manager whose only own behavior is calling Release on destroy.
/// </summary>
public class CSG5_10 : UIManager2
{
    public CSG5_10() { }

    protected override void OnDestroy()
    {
        Release();
    }
}
