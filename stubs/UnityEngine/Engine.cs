// Stands in for the Unity engine's Time, Random, Animator, audio, Sprite and Camera: only the
// members that the project calls.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The frame clock; the host advances it each frame.
    /// </summary>
    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    /// <summary>
    /// Random numbers.
    /// </summary>
    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// An int from min up to, not including, max; min when the range is empty.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }
    }

    /// <summary>
    /// Holds the animation parameters that scripts set; a trigger reads true once set.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) => bools[name] = true;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetInteger(string name, int value) => integers[name] = value;
        public void SetBool(string name, bool value) => bools[name] = value;

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    /// <summary>
    /// A sound clip asset.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays a clip; isPlaying tells that Play was called with one.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }
    }

    /// <summary>
    /// An image asset.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// Marks the object the scene is seen from.
    /// </summary>
    public class Camera : Behaviour
    {
    }
}
