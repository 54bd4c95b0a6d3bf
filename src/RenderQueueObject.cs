using UnityEngine;

public class RenderQueueObject: MonoBehaviour 
{
	[SerializeField]
	protected int m_queues = 2000;
		
	/// <summary>
	/// Renderer.materials returns per-renderer instances, so the queue changes only this object.
	/// </summary>
	void Start ()
	{
		//메시렌더러의 서브매시는 여러개가 있을수 있지만 나는 하나이다. 셋팅한다.
		Material[] materials = GetComponent<Renderer>().materials;
		for( int i = 0; i < materials.Length; i++ )
		{
			materials[i].renderQueue = m_queues;
		}
	}
}
