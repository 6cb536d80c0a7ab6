// Stand-in for the Unity engine's physics: bodies that move by their velocity (no gravity, collisions
// or joint forces), hinge joints that only hold their settings, 3D box colliders seen from the front,
// the camera's ray and the ray test nearest the camera.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float drag;
        internal Vector2 force;

        public bool isKinematic => bodyType == RigidbodyType2D.Kinematic;

        /// <summary>A force turned by the object's z angle, applied in the next physics step.</summary>
        public void AddRelativeForce(Vector2 relativeForce) =>
            force += (Vector2)Transform.Rotate(relativeForce, transform.eulerAngles.z);
    }

    /// <summary>Holds its settings; it breaks only when something destroys it.</summary>
    public class HingeJoint2D : Component
    {
        public Rigidbody2D connectedBody;
        public float breakForce, breakTorque;
        public bool autoConfigureConnectedAnchor = true;
        public Vector2 anchor, connectedAnchor;
    }

    /// <summary>A box of size (1 by default), scaled and turned with its transform.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        Vector3[] Axes()
        {
            var z = transform.eulerAngles.z;
            return new[] { Transform.Rotate(new Vector3(1, 0), z), Transform.Rotate(new Vector3(0, 1), z) };
        }

        Vector3 Half()
        {
            var s = transform.lossyScale;
            return new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2);
        }

        static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y;

        internal bool Holds(float x, float y)
        {
            var d = new Vector3(x, y) - transform.position;
            var axes = Axes();
            var half = Half();
            return Math.Abs(Dot(d, axes[0])) <= half.x && Math.Abs(Dot(d, axes[1])) <= half.y;
        }

        // Separating axes: the boxes meet unless they part in z or their shadows part on one of the
        // four box axes; boxes that only touch don't meet.
        internal bool Meets(Collider other)
        {
            var d = other.transform.position - transform.position;
            Vector3[] a = Axes(), b = other.Axes();
            Vector3 ha = Half(), hb = other.Half();
            if (Math.Abs(d.z) >= ha.z + hb.z) return false;
            foreach (var axis in a.Concat(b))
            {
                var reach = ha.x * Math.Abs(Dot(a[0], axis)) + ha.y * Math.Abs(Dot(a[1], axis))
                          + hb.x * Math.Abs(Dot(b[0], axis)) + hb.y * Math.Abs(Dot(b[1], axis));
                if (Math.Abs(Dot(d, axis)) >= reach) return false;
            }
            return true;
        }
    }

    public class Camera : Component
    {
        /// <summary>The ray starts at the world point with the same x and y, at the camera's z, along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>The active collider whose box holds the ray's x, y and that is nearest the camera.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            foreach (var c in Engine.Live<Collider>())
                if (c.Holds(ray.origin.x, ray.origin.y) && (hit.collider == null || c.transform.position.z < hit.transform.position.z))
                    hit.collider = c;
            return hit.collider != null;
        }
    }
}
