// Stand-in for the Unity engine so that the scripts run outside the editor: vectors, rotations
// (Y up, Z forward, Euler angles applied Z, X, then Y), Mathf, Random, Color, curves, the
// Transform hierarchy and layer masks. System.Numerics does the quaternion algebra.
using System;
using System.Linq;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        /// <summary>
        /// Equals here uses the approximate == test, unlike Unity, where Equals compares the three
        /// components exactly.
        /// </summary>
        public override bool Equals(object other) => other is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static float Angle(Vector3 from, Vector3 to)
        {
            float denominator = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
            if (denominator < 1e-15f) return 0f;
            return (float)Math.Acos(Mathf.Clamp(Dot(from, to) / denominator, -1f, 1f)) * Mathf.Rad2Deg;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta || distance == 0f ? target : current + toTarget / distance * maxDistanceDelta;
        }

        internal Numerics.Vector3 Num => new Numerics.Vector3(x, y, z);
        internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        private Quaternion(Numerics.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        private Numerics.Quaternion Num => x == 0 && y == 0 && z == 0 && w == 0 ? Numerics.Quaternion.Identity : new Numerics.Quaternion(x, y, z, w);

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(axis.Num), angle * Mathf.Deg2Rad));

        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(Numerics.Quaternion.Inverse(q.Num));

        /// <summary>Angles in 0..360, such that Euler(eulerAngles) gives this rotation back.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
                float pitch = (float)Math.Asin(Mathf.Clamp(-f.y, -1f, 1f));
                float yaw = (float)Math.Atan2(f.x, f.z);
                float roll = (float)Math.Atan2(r.y, u.y);
                if (Math.Abs(Math.Cos(pitch)) < 1e-4) { roll = 0f; yaw = (float)Math.Atan2(-r.z, r.x); }
                return new Vector3(Wrap(pitch), Wrap(yaw), Wrap(roll));
            }
        }

        private static float Wrap(float radians)
        {
            float degrees = Mathf.Repeat(radians * Mathf.Rad2Deg, 360f);
            return degrees > 359.9999f ? 0f : degrees;
        }

        /// <summary>
        /// The upwards argument is ignored here, so the roll is always zero, unlike Unity, which
        /// turns the result about forward so that its up leans toward upwards.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            if (forward.sqrMagnitude < 1e-10f) return identity;
            Vector3 f = forward.normalized;
            return Euler((float)Math.Asin(-f.y) * Mathf.Rad2Deg, (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0f);
        }

        public static float Angle(Quaternion a, Quaternion b) =>
            (float)(2.0 * Math.Acos(Math.Min(Math.Abs(Numerics.Quaternion.Dot(a.Num, b.Num)), 1f))) * Mathf.Rad2Deg;

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion(Numerics.Quaternion.Normalize(Numerics.Quaternion.Slerp(a.Num, b.Num, Mathf.Clamp01(t))));

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion(Numerics.Quaternion.Lerp(a.Num, b.Num, Mathf.Clamp01(t)));

        /// <summary>
        /// A negative maxDegreesDelta leaves from unchanged here, because Slerp clamps t at 0,
        /// unlike Unity, which rotates away from to.
        /// </summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            return angle == 0f ? to : Slerp(from, to, Math.Min(1f, maxDegreesDelta / angle));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.Num * b.Num);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Numerics.Vector3.Transform(v.Num, q.Num));
        public override string ToString() => eulerAngles.ToString();
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Abs(float f) => Math.Abs(f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);

        public static float DeltaAngle(float current, float target)
        {
            float delta = Repeat(target - current, 360f);
            return delta > 180f ? delta - 360f : delta;
        }

        /// <summary>A critically damped spring toward target, taking about smoothTime to get there.</summary>
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            target = current + DeltaAngle(current, target);
            float deltaTime = Time.deltaTime;
            smoothTime = Math.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime;
            float x = omega * deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (currentVelocity + omega * change) * deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * decay;
            float output = target + (change + temp) * decay;
            if (target - current > 0f == output > target)
            {
                output = target;
                currentVelocity = deltaTime > 0f ? (output - target) / deltaTime : 0f;
            }
            return output;
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Linear between its keys, flat before the first and after the last.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        public int length => keys.Length;

        /// <summary>
        /// Unity shapes each segment as a Hermite curve set by the keys' tangents, which
        /// Keyframe(time, value) leaves at zero, giving an eased S shape; here every segment is a
        /// straight line.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public override string ToString() => value.ToString();
    }

    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        /// <summary>Setting the parent keeps the local position and rotation.</summary>
        public Transform parent { get; set; }

        /// <summary>
        /// No scale is applied here, unlike Unity, where position also passes through each parent's
        /// localScale.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 localEulerAngles => localRotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
    }
}
