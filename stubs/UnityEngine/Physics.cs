// Stand-in for the Unity engine: plain physics. Contacts are not computed; the host tells them (Engine).
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public enum ForceMode { Force, Impulse }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        internal Vector3 lastMove;

        /// <summary>
        /// A move that crosses the top of an enabled non-trigger box from above, within its x/z
        /// extent, stops on it and grounds the controller; otherwise the object just moves.
        /// </summary>
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            lastMove = motion;
            Vector3 from = transform.position, to = from + motion;
            isGrounded = false;
            foreach (var box in Engine.Active().Where(g => g != gameObject).SelectMany(g => g.components).OfType<BoxCollider>())
            {
                if (!box.enabled || box.isTrigger) continue;
                Vector3 c = box.transform.position + box.center;
                float top = c.y + box.size.y / 2;
                if (from.y >= top - 1e-4f && to.y <= top && System.Math.Abs(to.x - c.x) <= box.size.x / 2 && System.Math.Abs(to.z - c.z) <= box.size.z / 2)
                {
                    to.y = isGrounded ? System.Math.Max(to.y, top) : top;
                    isGrounded = true;
                }
            }
            transform.position = to;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public Vector3 centerOfMass;

        /// <summary>The mass is 1: an impulse adds to the velocity at once, a force over one step.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.Impulse ? force : force * Engine.step;
        public void MovePosition(Vector3 position) => transform.position = position;
        internal void Step() { if (!isKinematic) transform.position += velocity * Engine.step; }
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        internal Collision(GameObject other) { gameObject = other; }
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
        public Vector3 moveDirection { get; internal set; }
    }
}
