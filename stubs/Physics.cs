/*
 * Stand-in for the Unity engine (not the real one): plain box colliders, Physics.Raycast,
 * CharacterController, and the Camera, AudioSource, AudioClip and Animator components.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An axis-aligned box around the object's position.</summary>
    public class Collider : Component
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
        internal Vector3 max { get { return transform.position + center + size * 0.5f; } }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = min, b = max, c = other.min, d = other.max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }

        /// <summary>How far along the ray it enters the box; null if it misses or starts inside.</summary>
        internal float? Enter(Ray ray)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = min[i], hi = max[i];
                if (MathF.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi) return null;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return near <= far && near > 0 ? near : (float?)null;
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>Moves the object, but not down through a solid collider it stands above.</summary>
        public void Move(Vector3 motion)
        {
            // Only lifts the object onto solid boxes it moves down into from above and passes
            // through everything else; Unity's Move also collides sideways and upward.
            float bottom = min.y;
            var to = transform.position + motion;
            foreach (var other in Engine.Colliders().Where(c => c != this && !c.isTrigger).ToList())
            {
                Vector3 lo = other.min, hi = other.max;
                float newBottom = bottom + motion.y;
                if (to.x >= lo.x && to.x <= hi.x && to.z >= lo.z && to.z <= hi.z && bottom >= hi.y - 1e-4f && newBottom < hi.y)
                    to.y += hi.y - newBottom;
            }
            transform.position = to;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest collider that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (var collider in Engine.Colliders())
            {
                float? distance = collider.Enter(ray);
                if (distance == null || distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = collider, distance = distance.Value, point = ray.origin + ray.direction * distance.Value };
                found = true;
            }
            return found;
        }
    }

    public class Camera : Component
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.Objects.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public bool isPlaying;
        /// <summary>
        /// Only logs the clip's name and never sets isPlaying; Unity plays the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Debug.Log("sound " + (clip == null ? "none" : clip.name)); }
    }

    public class Animator : Component
    {
        private Dictionary<string, bool> bools;

        public void SetBool(string name, bool value)
        {
            if (bools == null) bools = new Dictionary<string, bool>();
            bools[name] = value;
        }

        public bool GetBool(string name) { return bools != null && bools.TryGetValue(name, out var value) && value; }
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The stand-in activity logs the call and its arguments.</summary>
        public void Call(string methodName, params object[] args) { Debug.Log("Android " + methodName + "(" + string.Join(", ", args) + ")"); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        /// <summary>
        /// Ignores the field name and returns a new object; Unity reads the Java static field.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
    }
}
