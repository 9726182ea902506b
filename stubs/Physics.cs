// Stand-in for the Unity engine so that the scripts run outside the editor: sphere colliders (a
// CharacterController counts as one) with raycast, overlap and linecast, a CharacterController on
// a ground at y = 0, a NavMeshAgent that walks straight, and the scene's components for sight and
// sound. Art and sound are blank placeholders that only have a name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger { get; set; }
        internal abstract float Radius { get; }
        internal Vector3 WorldCenter => transform.position;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override float Radius => radius;
    }

    /// <summary>Its position is the middle of a body of this height standing on the ground at y = 0.</summary>
    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal override float Radius => radius;

        /// <summary>
        /// Motion passes through every collider here and stops only at the ground plane, unlike
        /// Unity, where Move is blocked by colliders in the way, slides along them and returns
        /// CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 end = start + motion;
            float lowest = height / 2f;
            isGrounded = end.y <= lowest;
            if (isGrounded) end.y = lowest;
            transform.position = end;
            velocity = Time.deltaTime > 0f ? (end - start) / Time.deltaTime : Vector3.zero;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        private static IEnumerable<Collider> Colliders(int layerMask) =>
            EngineHost.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components).OfType<Collider>();

        /// <summary>The nearest collider on the mask that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 unit = direction.normalized;
            foreach (Collider collider in Colliders(layerMask))
            {
                Vector3 toCenter = collider.WorldCenter - origin;
                float along = Vector3.Dot(toCenter, unit);
                float squaredMiss = toCenter.sqrMagnitude - along * along;
                float radius = collider.Radius;
                if (toCenter.sqrMagnitude <= radius * radius || squaredMiss > radius * radius) continue;
                float distance = along - Mathf.Max(0f, (float)System.Math.Sqrt(radius * radius - squaredMiss));
                if (distance < 0f || distance > maxDistance || (hitInfo.collider != null && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = collider, distance = distance };
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) =>
            Raycast(start, end - start, out _, Vector3.Distance(start, end), layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders(~0).Where(c => Vector3.Distance(c.WorldCenter, position) <= radius + c.Radius).ToArray();
    }

    public class Camera : Behaviour
    {
        public static Camera main => EngineHost.objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Animator : Behaviour
    {
        [SerializeField] private Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        /// <summary>
        /// Any name is stored here, unlike Unity, which sets only parameters defined in the
        /// controller and warns about others; GetBool gives false for a name never set.
        /// </summary>
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) =>
            EngineHost.Print(clip == null ? "error: PlayOneShot was called with a null AudioClip." : "sound: " + EngineHost.PathOf(gameObject) + " plays " + clip.name);
    }

    public class AudioClip : Object { }
    public class Material : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class ParticleSystemRenderer : Component
    {
        public Material material { get; set; }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight toward its destination at its speed and faces where it walks; there is no nav mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public Vector3 destination { get; private set; }
        private bool hasPath;
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        private void Update()
        {
            Vector3 toTarget = destination - transform.position;
            if (!hasPath || isStopped || toTarget.magnitude <= stoppingDistance) return;
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            if (toTarget.x != 0f || toTarget.z != 0f)
                transform.rotation = Quaternion.LookRotation(new Vector3(toTarget.x, 0f, toTarget.z), Vector3.up);
        }
    }
}
