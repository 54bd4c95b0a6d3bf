// Stand-in for FX Maker's NcUvAnimation: scrolls the renderer's texture offset over time from a start offset.
using UnityEngine;

public class NcUvAnimation : MonoBehaviour
{
	public float m_fScrollSpeedX, m_fScrollSpeedY;
	public float m_fOffsetX, m_fOffsetY;
	float m_Elapsed;

	public void ResetAnimation()
	{
		m_Elapsed = 0f;
		Apply();
	}

	void Apply()
	{
		Renderer r = GetComponent<Renderer>();
		if (r != null && r.material != null) r.material.mainTextureOffset = new Vector2(m_fOffsetX + m_fScrollSpeedX * m_Elapsed, m_fOffsetY + m_fScrollSpeedY * m_Elapsed);
	}

	void Start() { ResetAnimation(); }

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		Apply();
	}
}
