
public partial class CSG3_24 : UIManager2
{
    /// <summary>
    /// Commander UID from the last OnMsg2 with a positive key; starts at DEF_INIT_VALUE.
    /// </summary>
    private long m_SelectCMDUID = CSReadOnly.DEF_INIT_VALUE;
    private UnityEngine.Vector3 m_StartPos = new UnityEngine.Vector3(-1000, -28, 0);
    private UnityEngine.Vector3 m_EndedPos = new UnityEngine.Vector3(-214f, -28, 0);
}
