/// <summary>
/// BActionObjectState enum; its single member BAO_IDLE_DESTROY takes value 0.
/// </summary>
public enum BActionObjectState
{
	BAO_IDLE_DESTROY
}
