// Stand-in for the Unity engine (not Unity): maths, time, input, screen, camera, animation, sprites,
// sound and the character controller, as plain values a host sets and the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        // One Time.deltaTime step of a critically damped spring towards target that settles in about smoothTime.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float omega = 4.0f / smoothTime, t = Time.deltaTime, offset = current - target;
            float decay = (float)Math.Exp(-omega * t), push = currentVelocity + omega * offset;
            currentVelocity = (currentVelocity - omega * push * t) * decay;
            return target + (offset + push * t) * decay;
        }
    }

    // What Unity keeps read-only, a host sets here to drive the scripts.
    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> keys = new HashSet<string>();

        /// <summary>
        /// An axis with no entry reads 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;

        public static bool GetKey(string name) => keys.Contains(name);
    }

    public class Camera : Component
    {
        public float orthographicSize = 5.0f;

        public float aspect => (float)Screen.width / Screen.height;

        // The first live camera tagged MainCamera.
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;

        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public class Collider : Component { }

    public class CharacterController : Collider
    {
        public bool isGrounded;
        public bool enabled = true;

        /// <summary>
        /// Moves by the full motion with no collision and leaves isGrounded alone, unlike Unity,
        /// whose Move stops at colliders and updates isGrounded. Hosts set isGrounded themselves.
        /// </summary>
        public void Move(Vector3 motion)
        {
            if (enabled) transform.Translate(motion.x, motion.y, motion.z);
        }
    }

    public class ControllerColliderHit
    {
        public Transform transform;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public bool flipX;
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;
    }
}
