// Stand-in for the Unity engine: renderers and MeshFilter; they keep their settings and draw nothing.
using System;

namespace UnityEngine
{
	public class Renderer : Behaviour
	{
		[SerializeField] Material[] mats = new Material[0];
		[NonSerialized] bool own;
		public int sortingOrder;
		public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { sharedMaterials = new[] { value }; } }
		public Material[] sharedMaterials { get => (Material[])mats.Clone(); set { mats = (Material[])value.Clone(); own = false; } }
		// the first read of material(s) gives this renderer its own copies, as Unity does
		public Material[] materials
		{
			get
			{
				if (!own) { mats = Array.ConvertAll(mats, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }); own = true; }
				return (Material[])mats.Clone();
			}
			set { sharedMaterials = value; own = true; }
		}
		public Material material { get => mats.Length > 0 ? materials[0] : null; set { sharedMaterial = value; own = true; } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] pts = new Vector3[2];
		public float startWidth = 1, endWidth = 1;
		public Color startColor = Color.white, endColor = Color.white;
		public void SetPosition(int index, Vector3 position) { pts[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m;
		[NonSerialized] bool own;
		public Mesh sharedMesh { get => m; set { m = value; own = false; } }
		// the first read of mesh gives this filter its own copy (or a new mesh), as Unity does
		public Mesh mesh
		{
			get
			{
				if (m == null || !own) { m = m == null ? new Mesh() : m.Copy(); own = true; }
				return m;
			}
			set { m = value; own = true; }
		}
	}
}
