// Stand-in for the engine's physics (Rigidbody, colliders, Physics, LayerMask): the physics engine
// is not rebuilt here. A rigidbody moves its transform by its velocities each fixed step; nothing
// collides and rays hit nothing, so the host or a test sends OnTriggerEnter/OnCollisionEnter itself.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>Radians per second about each world axis.</summary>
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public float mass = 1;
		public RigidbodyConstraints constraints;

		static Rigidbody() { Host.PhysicsStep += StepAll; }

		static void StepAll()
		{
			foreach (Rigidbody body in FindObjectsOfType(typeof(Rigidbody))) body.Step(Time.fixedDeltaTime);
		}

		void Step(float dt)
		{
			velocity = Free(velocity, RigidbodyConstraints.FreezePositionX);
			angularVelocity = Free(angularVelocity, RigidbodyConstraints.FreezeRotationX);
			transform.position += velocity * dt;
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
		}

		/// <summary>Zeroes the axes that the constraints freeze; firstX is the X flag of the
		/// position or rotation group (Y and Z follow it).</summary>
		Vector3 Free(Vector3 v, RigidbodyConstraints firstX)
		{
			int x = (int)firstX;
			if (((int)constraints & x) != 0) v.x = 0;
			if (((int)constraints & x << 1) != 0) v.y = 0;
			if (((int)constraints & x << 2) != 0) v.z = 0;
			return v;
		}

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }
		/// <summary>Changes the velocity only: the turn a force off the centre would give is not worked out.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity + Vector3.Cross(angularVelocity, worldPoint - transform.TransformPoint(centerOfMass));
		}
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112,
		FreezeAll = 126,
	}

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		public float steerAngle;
		public float suspensionDistance = 0.3f;
	}

	/// <summary>What the host or a test passes to OnCollisionEnter.</summary>
	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;
		public float dynamicFriction2, staticFriction2;
		public Vector3 frictionDirection2;
		public PhysicMaterialCombine frictionCombine, bounceCombine;
	}

	public enum PhysicMaterialCombine { Average = 0, Multiply = 1, Minimum = 2, Maximum = 3 }

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		static readonly HashSet<int> ignoredPairs = new HashSet<int>();
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance);
		}

		static int Pair(int a, int b) { return a < b ? a * 32 + b : b * 32 + a; }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) ignoredPairs.Add(Pair(layer1, layer2)); else ignoredPairs.Remove(Pair(layer1, layer2));
		}
		/// <summary>Stand-in only: whether IgnoreLayerCollision set this pair of layers to ignore each other.</summary>
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredPairs.Contains(Pair(layer1, layer2)); }

		internal static void Reset()
		{
			ignoredPairs.Clear();
			gravity = new Vector3(0, -9.81f, 0);
		}
	}

	public struct LayerMask
	{
		// The engine's built-in layers; names the project adds get the user layers from 8 on.
		static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = layers.IndexOf(layerName);
			if (i >= 0) return i;
			if (layers.Count >= 32) return -1;
			layers.Add(layerName);
			return layers.Count - 1;
		}
	}

	public partial class Component
	{
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public sealed partial class GameObject
	{
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}
}
