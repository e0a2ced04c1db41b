/*
 * Builds a new scene for each test and hands the test classes the player's components, the camera
 * rig, the log, and two helpers for reading a private field and comparing vectors.
 */
using System.IO;
using System.Reflection;
using SiegeSong;
using SiegeSong.Example;
using UnityEngine;
using Xunit;

// Time is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh scene from example/ for each test, with the parts the tests drive.
    /// </summary>
    public abstract class SceneTest
    {
        /// <summary>
        /// The Scene writes into it, so tests look for log lines with Contains.
        /// </summary>
        protected readonly StringWriter Output = new StringWriter();
        protected readonly Scene Scene;
        protected readonly Transform Player;
        protected readonly Motor Motor;
        protected readonly StatisticsManager Actor;
        protected readonly Animator Animator;
        protected readonly CameraManager Cameras;

        protected SceneTest()
        {
            Scene = new Scene(Output);
            Player = Scene.Find("Player").transform;
            Motor = Scene.Get<Motor>("Player");
            Actor = Scene.Get<StatisticsManager>("Player");
            Animator = Scene.Get<Animator>("Player");
            Cameras = Scene.Get<CameraManager>("CameraRig");
        }

        protected Statistics Stats => Actor.Stats;

        protected static T Private<T>(object target, string name)
        {
            // Looks only for a non-public instance field on the runtime type; a wrong name leaves
            // GetField null and the call throws.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        protected static void Near(Vector3 expected, Vector3 actual)
        {
            // Vectors pass within 0.01 of each other.
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
        }
    }
}
