// Stand-in for Unity's engine: box colliders with trigger messages and the ray, the camera, the
// renderers, lights, sounds (printed: no speaker here), the animator's walk-cycle event and the
// straight-line navigation agent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Bounds ignore rotation and scale, unlike a Unity BoxCollider, whose world bounds follow
        /// the transform.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Active()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 ea = a.extents, eb = b.extents;
            return Math.Abs(a.center.x - b.center.x) <= ea.x + eb.x && Math.Abs(a.center.y - b.center.y) <= ea.y + eb.y && Math.Abs(a.center.z - b.center.z) <= ea.z + eb.z;
        }

        /// <summary>
        /// Trigger messages need only one trigger collider here; Unity also requires a Rigidbody on
        /// one of the two objects.
        /// </summary>
        internal static void Step()
        {
            List<Collider> all = Active();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i].bounds, all[j].bounds))
                        now.Add((all[i], all[j]));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Tell(pair, "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy && p.Item1.enabled && p.Item2.enabled).ToList()) Tell(pair, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Collider, Collider) pair, string message)
        {
            foreach (Component c in pair.Item1.gameObject.components.ToArray()) if (c is MonoBehaviour) Engine.Send(c, message, pair.Item2);
            foreach (Component c in pair.Item2.gameObject.components.ToArray()) if (c is MonoBehaviour) Engine.Send(c, message, pair.Item1);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (Collider c in Active())
            {
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                float near = 0, far = maxDistance;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
                float[] lo = { b.center.x - b.extents.x, b.center.y - b.extents.y, b.center.z - b.extents.z };
                float[] hi = { b.center.x + b.extents.x, b.center.y + b.extents.y, b.center.z + b.extents.z };
                for (int k = 0; k < 3 && near <= far; k++)
                {
                    if (Math.Abs(dir[k]) < 1e-6f) { if (o[k] < lo[k] || o[k] > hi[k]) near = far + 1; continue; }
                    float t1 = (lo[k] - o[k]) / dir[k], t2 = (hi[k] - o[k]) / dir[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public Vector3 size = new Vector3(0.5f, 0.5f, 0.5f);
        /// <summary>
        /// Renderer bounds are a fixed half-unit box at the position, unlike Unity, which derives
        /// them from the mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public class Light : Behaviour { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, unlike Unity, where it turns false when the clip
            // ends.
            isPlaying = true;
            Console.WriteLine("[sound] " + gameObject.name + ": " + (clip == null ? "" : clip.name));
        }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Console.WriteLine("[sound] " + gameObject.name + ": " + clip.name + (volumeScale != 1f ? string.Format(" (volume {0:0.00})", volumeScale) : ""));
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string eventBool, eventMethod;
        public float eventInterval = 0.5f;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        float clock;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }

        /// <summary>
        /// eventMethod is sent every eventInterval seconds, scaled by speed, while eventBool is
        /// true, instead of Unity firing events from animation clips.
        /// </summary>
        void Update()
        {
            if (eventBool == null || !GetBool(eventBool)) { clock = 0; return; }
            clock += Time.deltaTime * speed;
            if (clock < eventInterval) return;
            clock -= eventInterval;
            foreach (Component c in gameObject.components.ToArray()) if (c is MonoBehaviour) Engine.Send(c, eventMethod);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public bool hasPath { get; private set; }
        public bool pathPending { get { return false; } }
        public Vector3 velocity { get; private set; }
        public Vector3 destination { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }
        public void ResetPath() { hasPath = false; velocity = Vector3.zero; }
        public void Move(Vector3 offset) { transform.position = transform.position + offset; }

        /// <summary>
        /// Moves in a straight line at constant speed, ignoring navmesh, obstacles and
        /// acceleration, and snaps rotation to the heading; Unity plans and steers along a path.
        /// </summary>
        void Update()
        {
            if (!hasPath) return;
            Vector3 to = destination - transform.position;
            to.y = 0;
            float left = to.magnitude, move = speed * Time.deltaTime;
            if (left <= Mathf.Max(stoppingDistance, 0.05f) || move <= 0)
            {
                if (left <= Mathf.Max(stoppingDistance, 0.05f)) ResetPath();
                return;
            }
            Vector3 step = to.normalized * Mathf.Min(move, left);
            transform.position = transform.position + step;
            transform.rotation = Quaternion.LookRotation(to);
            velocity = step / Time.deltaTime;
        }
    }

    public class NavMeshObstacle : Behaviour { }
}
