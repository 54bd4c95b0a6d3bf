// Stand-in for the Unity engine: particle systems (and the legacy particle components the game still names); nothing is emitted, settings are kept.
namespace UnityEngine
{
	public enum ParticleSystemRenderMode { Billboard, Stretch, HorizontalBillboard, VerticalBillboard, Mesh, None }

	public class ParticleSystem : Component
	{
		public Vector3 startRotation3D;
		public int particleCount => 0;
	}

	public class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode;
	}

	public class ParticleRenderer : Renderer { }

	public class ParticleAnimator : Component
	{
		[SerializeField] Color[] colors = { Color.white, Color.white, Color.white, Color.white, Color.white };
		// Unity hands out a copy: a change takes effect when the array is assigned back
		public Color[] colorAnimation { get => (Color[])colors.Clone(); set => colors = (Color[])value.Clone(); }
	}
}
