
/// <summary>
/// Current and destination positions as public fields; SetZero resets both, and PlusCurPos shifts
/// only CurPos x and y, leaving z unchanged.
/// </summary>
public class MovePosition
{
	public void SetZero()
	{
		this.CurPos = UnityEngine.Vector3.zero;
		this.DesPos = UnityEngine.Vector3.zero;
	}

	public void SetCurPos(UnityEngine.Vector3 a_pos)
	{
		this.CurPos = a_pos;
	}

	public void PlusCurPos(float distanceX, float distanceY)
	{
		this.CurPos.x = this.CurPos.x + distanceX;
		this.CurPos.y = this.CurPos.y + distanceY;
	}

	public void SetSyncPos()
	{
	}

	public UnityEngine.Vector3 CurPos;

	public UnityEngine.Vector3 DesPos;
}
