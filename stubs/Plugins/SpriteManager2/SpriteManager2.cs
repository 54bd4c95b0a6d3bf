// Stand-in for SpriteManager 2 (SpriteRoot, PackedSprite, UVAnimation, SpriteManager): sprites keep their values, animations count frames over time.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UVAnimation
{
	public enum ANIM_END_ACTION { Do_Nothing, Play_Default_Anim }

	public string name;
	public float framerate = 15f;
	// 0 plays once, -1 loops for ever, n repeats n more times
	public int loopCycles;
	public ANIM_END_ACTION onAnimEnd;
	public Rect[] frames = new Rect[0];

	public int GetFrameCount() { return frames.Length; }
}

public class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD { TEXTURE_OFFSET, BOTTOM_CENTER }
	public enum WINDING_ORDER { CCW, CW }

	public float width, height;
	public bool managed;
	public ANCHOR_METHOD anchor = ANCHOR_METHOD.TEXTURE_OFFSET;
	public WINDING_ORDER winding = WINDING_ORDER.CW;
	public int drawLayer;

	public ANCHOR_METHOD Anchor { get { return anchor; } set { anchor = value; } }

	public void SetDrawLayer(int layer) { drawLayer = layer; }
}

public class PackedSprite : SpriteRoot
{
	public UVAnimation[] animations = new UVAnimation[0];
	public int defaultAnim;
	float m_DefaultScaleX = 1f, m_DefaultScaleY = 1f;
	UVAnimation m_Cur;
	float m_Elapsed;
	int m_Frame, m_Cycles;

	public float DefaultScaleX { get { return m_DefaultScaleX; } set { m_DefaultScaleX = value; } }
	public float DefaultScaleY { get { return m_DefaultScaleY; } set { m_DefaultScaleY = value; } }

	// scales the sprite for the screen resolution; the new scale becomes the default scale
	public void ReSizeForResolution(float scaleX, float scaleY, bool keepDefault)
	{
		transform.localScale = new Vector3(scaleX, scaleY, transform.localScale.z);
		if (keepDefault) return;
		m_DefaultScaleX = scaleX;
		m_DefaultScaleY = scaleY;
	}

	public UVAnimation GetAnim(string name) { return Array.Find(animations, a => a != null && a.name == name); }
	public UVAnimation GetCurAnim() { return m_Cur; }

	public void PlayAnim(string name) { PlayAnim(GetAnim(name)); }
	public void PlayAnim(int index) { if (index >= 0 && index < animations.Length) PlayAnim(animations[index]); }

	void PlayAnim(UVAnimation anim)
	{
		if (anim == null) return;
		m_Cur = anim;
		m_Elapsed = 0f;
		m_Frame = 0;
		m_Cycles = anim.loopCycles;
	}

	public void StopAnim() { m_Cur = null; }

	void Update()
	{
		if (m_Cur == null || m_Cur.framerate <= 0f || m_Cur.GetFrameCount() == 0) return;
		m_Elapsed += Time.deltaTime;
		float step = 1f / m_Cur.framerate;
		while (m_Cur != null && m_Elapsed >= step)
		{
			m_Elapsed -= step;
			if (++m_Frame < m_Cur.GetFrameCount()) continue;
			if (m_Cycles != 0) { if (m_Cycles > 0) m_Cycles--; m_Frame = 0; continue; }
			m_Frame = m_Cur.GetFrameCount() - 1;
			UVAnimation ended = m_Cur;
			m_Cur = null;
			UVAnimation def = defaultAnim < animations.Length ? animations[defaultAnim] : null;
			if (ended.onAnimEnd == UVAnimation.ANIM_END_ACTION.Play_Default_Anim && def != ended) PlayAnim(def);
		}
	}
}

public class SpriteManager : MonoBehaviour
{
	public readonly List<SpriteRoot> sprites = new List<SpriteRoot>();

	// makes a copy of the prefab at the manager and draws its sprite through this manager
	public SpriteRoot CreateSprite(GameObject prefab)
	{
		GameObject go = Instantiate(prefab, transform.position, transform.rotation);
		SpriteRoot s = go.GetComponent<SpriteRoot>();
		if (s == null) { Destroy(go); return null; }
		s.managed = true;
		sprites.Add(s);
		return s;
	}
}
