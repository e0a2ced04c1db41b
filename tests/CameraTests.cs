/*
 * Drives the CameraRig's CameraManager and checks mount switching, orbiting and its limits, zoom,
 * realigning and station angles. Scene.Frames advances time, while calls such as SwitchCamera or
 * RotateHorizontal act at once, so each expectation is either a frame count or one call's step.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CameraTests : SceneTest
    {
        private Transform camera => Cameras.ActiveCamera.transform;
        private Vector3 target => Cameras.CameraTarget.position;

        [Fact]
        public void SwitchCameraLerpsToTheNextMountAndFollowsIt()
        {
            // The scene starts on a mount before RightMount, so one switch reaches it; the move is
            // still running 60 frames in and is done by 200.
            Cameras.SwitchCamera();
            Assert.Same(Cameras.RightMount, Cameras.ActiveMount);

            Scene.Frames(60);
            Assert.True(Cameras.lerping);
            Scene.Frames(140);
            Assert.False(Cameras.lerping);
            Near(Cameras.RightMount.position, camera.position);

            // No frame runs before the check, so the camera keeps up only by following the mount
            // through the transform hierarchy.
            Player.position = new Vector3(5, 0, 0);
            Near(Cameras.RightMount.position, camera.position);

            Cameras.SwitchCamera();
            Scene.Frames(200);
            // Tilting first makes the reset of CameraY to 0 visible; lerpStartPosition is where
            // the new move begins, the center mount the camera had settled on.
            Cameras.RotateVertical(-1);
            Cameras.SwitchCamera();
            Near(Cameras.CenterMount.position, Cameras.lerpStartPosition);
            Assert.Equal(0, Cameras.CameraY);
        }

        [Fact]
        public void SwitchCameraRunsThroughAutoAndStationMountsAndWraps()
        {
            // Seven switches from the starting mount come back to RightMount, which proves the
            // wrap; FirstPersonActive is true only on the first-person mount.
            Transform[] order = { Cameras.RightMount, Cameras.CenterMount, Cameras.LeftMount, Cameras.AutoMounts[0], Cameras.StationMounts[0], Cameras.FirstPersonMount, Cameras.RightMount };
            foreach (Transform mount in order)
            {
                Cameras.SwitchCamera();
                Assert.Same(mount, Cameras.ActiveMount);
                Assert.Equal(mount == Cameras.FirstPersonMount, Cameras.FirstPersonActive);
            }
        }

        [Fact]
        public void RotatingOrbitsTheTargetAndFacesIt()
        {
            Cameras.SwitchCamera();
            Scene.Frames(200);
            float distance = Vector3.Distance(camera.position, target);

            // One call steps CameraX by 200/60 and CameraY by -100/60, about 3.333 and -1.667,
            // keeps the distance to the target and leaves forward pointing at it.
            Cameras.RotateHorizontal(1);
            Cameras.RotateVertical(-1);

            Assert.Equal(200f / 60, Cameras.CameraX, 3);
            Assert.Equal(-100f / 60, Cameras.CameraY, 3);
            Assert.Equal(distance, Vector3.Distance(camera.position, target), 3);
            Near((target - camera.position) / distance, camera.rotation * Vector3.forward);
        }

        [Fact]
        public void RotatingStopsAtTheLimitsAndFirstPersonHasItsOwn()
        {
            Cameras.SwitchCamera();
            Cameras.maxY = 30;
            for (int i = 0; i < 100; i++)
            {
                Cameras.RotateHorizontal(1);
                Cameras.RotateVertical(1);
            }
            // After 100 steps each angle is at its limit or less than one step below it: CameraX
            // at 90, CameraY at maxY.
            Assert.InRange(Cameras.CameraX, 90 - 200f / 60, 90);
            Assert.InRange(Cameras.CameraY, 30 - 100f / 60, 30);

            Cameras.FirstPersonActive = true;
            Cameras.CameraY = 0;
            Cameras.firstPersonMinY = -10;
            Vector3 position = camera.position;
            for (int i = 0; i < 100; i++)
                Cameras.RotateVertical(-1);
            Assert.InRange(Cameras.CameraY, -10, -10 + 100f / 60);
            Near(position, camera.position);
        }

        [Fact]
        public void ZoomStepsOnceACallWithinItsBoundsAndNotInFirstPerson()
        {
            // Each call moves zoom by 0.1; thirty more ins stop at -0.2 and thirty outs stop at
            // 0.5, the two bounds, and in first person zoom stays put.
            Cameras.ZoomIn();
            Assert.Equal(1.9f, Private<float>(Cameras, "zoom"), 3);
            for (int i = 0; i < 30; i++)
                Cameras.ZoomIn();
            Assert.Equal(-0.2f, Private<float>(Cameras, "zoom"), 3);

            Cameras.ZoomOut();
            Assert.Equal(-0.1f, Private<float>(Cameras, "zoom"), 3);
            for (int i = 0; i < 30; i++)
                Cameras.ZoomOut();
            Assert.Equal(0.5f, Private<float>(Cameras, "zoom"), 3);

            Cameras.FirstPersonActive = true;
            Cameras.ZoomIn();
            Assert.Equal(0.5f, Private<float>(Cameras, "zoom"), 3);
        }

        [Fact]
        public void RealignHalvesCameraXOrTurnsTheBody()
        {
            Cameras.SwitchCamera();
            Cameras.CameraX = 20;
            Cameras.RealignCamera();
            Assert.Equal(10, Cameras.CameraX);

            Cameras.ActiveMount.eulerAngles = new Vector3(0, 30, 0);
            Cameras.RealignCamera(true);
            Assert.Equal(30, Player.eulerAngles.y, 2);
            Assert.Equal(0, Cameras.CameraX);
            Near((target - camera.position) / Vector3.Distance(camera.position, target), camera.rotation * Vector3.forward);
        }

        [Fact]
        public void AStationSetsTheCameraAngles()
        {
            Motor.StartUsingStation(Scene.Get<SiegeSong.Station>("Bench"));
            Scene.Frames(1);
            Assert.Equal(30, Cameras.CameraX);
            Assert.Equal(15, Cameras.CameraY);
        }
    }
}
