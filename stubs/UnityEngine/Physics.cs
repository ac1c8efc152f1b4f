// Stand-in for the Unity engine (UnityEngine): colliders, rigidbodies and Physics.Raycast against box colliders.
namespace UnityEngine
{
	public partial class Collider : Component
	{
		public bool enabled = true;
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	/// <summary>Only spin is simulated: a unit inertia, angular drag, the speed cap, and sleep once nearly still.</summary>
	public partial class Rigidbody : Component
	{
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7f;
		public Vector3 angularVelocity;

		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque * EngineHost.FrameStep;
		}

		internal void Step(float dt)
		{
			if (angularVelocity == Vector3.zero)
				return;
			if (angularVelocity.magnitude > maxAngularVelocity)
				angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * 180f / Mathf.PI, angularVelocity) * transform.rotation;
			angularVelocity *= Mathf.Max(0f, 1f - angularDrag * dt);
			if (angularVelocity.magnitude < 0.1f && angularDrag > 0f)
				angularVelocity = Vector3.zero;
		}
	}

	public partial struct RaycastHit
	{
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static partial class Physics
	{
		internal static void Simulate(float dt)
		{
			foreach (Component c in Engine.LiveComponents(typeof(Rigidbody)))
				((Rigidbody)c).Step(dt);
		}

		/// <summary>The nearest enabled BoxCollider of an active object that the ray enters (the box in world space from center/size, position and scale).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Component c in Engine.LiveComponents(typeof(BoxCollider)))
			{
				BoxCollider box = (BoxCollider)c;
				if (!box.enabled)
					continue;
				// The box keeps the world axes and ignores the transform's rotation, while a Unity
				// BoxCollider turns with its object.
				Vector3 scale = box.transform.lossyScale;
				Vector3 center = box.transform.position + Vector3.Scale(scale, box.center);
				Vector3 half = Vector3.Scale(box.size, scale) / 2f;
				float enter, exit;
				if (!Slab(ray, center, half, out enter, out exit) || enter < 0 || enter >= best)
					continue;
				best = enter;
				hitInfo = new RaycastHit { collider = box };
			}
			return hitInfo.collider != null;
		}

		static bool Slab(Ray ray, Vector3 center, Vector3 half, out float enter, out float exit)
		{
			enter = float.NegativeInfinity;
			exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
				float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
				float c = i == 0 ? center.x : i == 1 ? center.y : center.z;
				float h = System.Math.Abs(i == 0 ? half.x : i == 1 ? half.y : half.z);
				if (System.Math.Abs(d) < 1e-9f)
				{
					if (o < c - h || o > c + h)
						return false;
					continue;
				}
				float t1 = (c - h - o) / d, t2 = (c + h - o) / d;
				if (t1 > t2)
				{
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				if (t1 > enter)
				{
					enter = t1;
				}
				if (t2 < exit)
					exit = t2;
			}
			return enter <= exit;
		}
	}
}
