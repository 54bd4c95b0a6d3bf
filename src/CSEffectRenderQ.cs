using UnityEngine;

/// <summary>
/// Draws an effect's renderers in a given render queue or sorting order, e.g. above an NGUI panel.
/// </summary>
public class CSEffectRenderQ : MonoBehaviour
{
	public void OnUpdateRenderQueue(int a_RenderQueue)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
		{
			foreach (Material m in r.materials)
			{
				m.renderQueue = a_RenderQueue;
			}
		}
	}

	public void OnUpdateSortOrder(int a_SortOrder)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
		{
			r.sortingOrder = a_SortOrder;
		}
	}

	/// <summary>
	/// Just after the panel's own draw calls.
	/// </summary>
	public void OnUpdateUIRenderQueue(UIPanel a_Panel)
	{
		OnUpdateRenderQueue(a_Panel.startingRenderQueue + a_Panel.drawCalls.Count);
	}
}
