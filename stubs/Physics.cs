// A plain stand-in for the Unity engine's physics components: not Unity, only what the scripts in
// src/ and the start program call. Engine.Step moves the bodies.
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public float maxAngularVelocity = 7f;
        internal Vector3 force;

        public void AddForce(Vector3 force)
        {
            this.force += force;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class CharacterController : Collider
    {
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    public struct WheelHit
    {
        public Collider collider;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float mass = 20f;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1f };
        public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1f };

        /// <summary>
        /// The ground is the first active BoxCollider whose x/z area holds the wheel; height is not
        /// looked at.
        /// </summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            Vector3 wheel = transform.position;
            BoxCollider ground = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider>())
                .FirstOrDefault(box => box != null && box.enabled && Holds(box, wheel));
            hit = new WheelHit { collider = ground };
            return ground != null;
        }

        private static bool Holds(BoxCollider box, Vector3 point)
        {
            Vector3 center = box.transform.position + box.center;
            return Mathf.Abs(point.x - center.x) <= box.size.x / 2 && Mathf.Abs(point.z - center.z) <= box.size.z / 2;
        }
    }
}
