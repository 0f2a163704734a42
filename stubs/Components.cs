// Stand-in for the Unity engine: physics, camera, renderer and audio components as plain holders.
// Not Unity itself: no physics engine, renderer or audio output; the host sets positions and rpm
// and reports triggers and collisions.
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public Vector3 inertiaTensor = Vector3.one;
        public Quaternion inertiaTensorRotation = Quaternion.identity;
        public RigidbodyConstraints constraints;

        public Vector3 position => transform.position;

        /// <summary>
        /// Changes velocity at once by force / mass × fixedDeltaTime and ignores constraints,
        /// unlike Unity, which adds the force to the body during the next physics step.
        /// </summary>
        public void AddRelativeForce(float x, float y, float z) =>
            velocity += transform.rotation * new Vector3(x, y, z) / mass * Time.fixedDeltaTime;

        public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class WheelCollider : Collider
    {
        public float rpm;
        public float motorTorque;
        public float steerAngle;
    }

    public struct ContactPoint
    {
        public Collider thisCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // Tests the ray against each active collider's box: its position, sized by localScale.
        // A box that holds the origin is not hit, as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var dir = direction.normalized;
            foreach (var collider in EngineHost.Active().Where(g => (layerMask & (1 << g.layer)) != 0).Select(g => g.collider).Where(c => c))
            {
                // The box stays aligned to the world axes whatever the object's rotation or its
                // parents' scale, unlike Unity, which tests the collider's real shape.
                Vector3 center = collider.transform.position, half = collider.transform.localScale / 2;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = axis == 0 ? origin.x - center.x : axis == 1 ? origin.y - center.y : origin.z - center.z;
                    float d = axis == 0 ? dir.x : axis == 1 ? dir.y : dir.z;
                    float h = axis == 0 ? half.x : axis == 1 ? half.y : half.z;
                    inside &= System.Math.Abs(o) <= h;
                    if (d == 0)
                    {
                        if (System.Math.Abs(o) > h)
                            near = far + 1;
                        continue;
                    }
                    float t1 = (-h - o) / d, t2 = (h - o) / d;
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (!inside && near <= far && (hitInfo.collider == null || near < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = collider, distance = near };
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Component
    {
        public bool enabled = true;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);

        /// <summary>
        /// The property name is ignored and the main texture offset is always set, unlike Unity,
        /// which changes the texture named.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;

        public void SetTextureScale(string propertyName, Vector2 scale) => mainTextureScale = scale;

        public override string ToString() => $"offset {mainTextureOffset} scale {mainTextureScale}";
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }
}
