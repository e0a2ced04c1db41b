// Stands in for the Unity engine's Quaternion: only the members that the project calls, with the
// rotation math handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// A rotation. Euler angles are in degrees and apply z, then x, then y, as in the engine.
    /// </summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        const float deg2Rad = MathF.PI / 180f;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        N.Quaternion numerics => new N.Quaternion(x, y, z, w);

        static Quaternion from(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        public static Quaternion Euler(float x, float y, float z)
        {
            return from(N.Quaternion.CreateFromYawPitchRoll(y * deg2Rad, x * deg2Rad, z * deg2Rad));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return from(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Numerics), angle * deg2Rad));
        }

        /// <summary>
        /// Faces forward along the given direction with no roll, keeping up as close to world up
        /// as it can.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            float length = forward.Numerics.Length();
            if (length == 0)
                return new Quaternion(0, 0, 0, 1);
            return Euler(-MathF.Asin(forward.y / length) / deg2Rad, MathF.Atan2(forward.x, forward.z) / deg2Rad, 0);
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return from(N.Quaternion.Inverse(rotation.numerics));
        }

        /// <summary>
        /// Read back from where the rotation sends forward, right and up; each angle in 0..360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward;
                Vector3 r = this * Vector3.right;
                Vector3 u = this * Vector3.up;
                float pitch = MathF.Atan2(-f.y, MathF.Sqrt(f.x * f.x + f.z * f.z));
                if (MathF.Abs(f.y) > 0.9999f)
                    return new Vector3(degrees(pitch), degrees(MathF.Atan2(-r.z, r.x)), 0);
                return new Vector3(degrees(pitch), degrees(MathF.Atan2(f.x, f.z)), degrees(MathF.Atan2(r.y, u.y)));
            }
        }

        static float degrees(float radians)
        {
            float angle = radians / deg2Rad + 0f;
            if (angle < 0) angle += 360;
            if (angle >= 360) angle -= 360;
            return angle;
        }

        /// <summary>
        /// Rotates by b first, then by a.
        /// </summary>
        public static Quaternion operator *(Quaternion a, Quaternion b) => from(a.numerics * b.numerics);

        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(N.Vector3.Transform(point.Numerics, rotation.numerics));
    }
}
