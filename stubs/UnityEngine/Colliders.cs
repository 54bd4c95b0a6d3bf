// Stand-in for the Unity engine: colliders, Rigidbody and collision data; physics is not simulated, they keep their values.
namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	// GameObject.CreatePrimitive adds these
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = Vector2.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
	}
}
