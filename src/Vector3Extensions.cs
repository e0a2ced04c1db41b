using UnityEngine;

namespace SiegeSong
{
    /// <summary>
    /// Direction helpers for positions.
    /// </summary>
    public static class Vector3Extensions
    {
        /// <summary>
        /// The euler angles of the rotation that looks from one position towards another.
        /// </summary>
        public static Vector3 DirectionTo(this Vector3 from, Vector3 to)
        {
            return Quaternion.LookRotation(to - from).eulerAngles;
        }
    }
}
