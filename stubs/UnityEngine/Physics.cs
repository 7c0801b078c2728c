// Stand-in for the engine's physics types. Bodies keep velocities only: nothing moves them, and
// collisions and triggers are sent by the host through SendMessage.
namespace UnityEngine {
	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public enum ForceMode { Acceleration }

	public enum ForceMode2D { Force }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float mass = 1;

		/// <summary>
		/// Velocity changes at once by force times 0.02 over mass, and mode is ignored. Unity's
		/// AddForce takes effect only at the next physics step.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force){
			velocity += force * (Time.fixedDeltaTime / mass);
		}

		public void AddTorque(float torque){
			angularVelocity += torque * Time.fixedDeltaTime;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce(Vector3 force, ForceMode mode){
			velocity += force * Time.fixedDeltaTime;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
	}

	public class Collider2D : Behaviour {
		public PhysicsMaterial2D sharedMaterial;
	}

	public class PhysicsMaterial2D : Object {
		public float friction;
	}

	public struct JointAngleLimits2D {
		public float min, max;
	}

	public class HingeJoint2D : Behaviour {
		public JointAngleLimits2D limits;
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		GameObject other;
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
		public GameObject gameObject { get => other ?? collider.gameObject; set => other = value; }
	}

	public class Collision2D {
		GameObject other;
		public Collider2D collider;
		public Vector2 relativeVelocity;
		public GameObject gameObject { get => other ?? collider.gameObject; set => other = value; }
	}
}
