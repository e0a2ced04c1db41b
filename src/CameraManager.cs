/*
 * Moves one camera object between mounts around the player and turns it within angle limits.
 * SwitchCamera steps a cyclic index through the first-person, right, center and left mounts and
 * then the auto and station mounts. It parents the camera to the chosen mount and starts a timed
 * move that Update finishes. RotateHorizontal and RotateVertical orbit the camera around
 * CameraTarget and add each step to CameraX and CameraY; those totals gate later steps, are zeroed
 * by SwitchCamera and are eased back by RealignCamera. While the Motor uses a station, Update
 * overwrites both totals with that station's values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SiegeSong
{
    public class CameraManager : MonoBehaviour
    {
        public RuntimeManager RuntimeManager;
        public Motor Motor;

        public GameObject ActiveCamera;

        public float speedX = 200.0f;
        public float speedY = 100.0f;

        /// <summary>
        /// Limits for CameraX and CameraY, which are the summed degrees of turn since the last
        /// reset, not the camera's world angles.
        /// </summary>
        public float minX = -90f;
        public float maxX = 90f;
        public float minY = -80f;
        public float maxY = 90f;
        /// <summary>
        /// ZoomIn and ZoomOut move zoom by this step and clamp it to minZoom..maxZoom; zoom starts
        /// at 2, above that range, so the first ZoomOut sets it to 0.5 and the first ZoomIn to 1.9.
        /// </summary>
        float zoomStep = 0.1f;

        public float firstPersonMinY = -80f;
        public float firstPersonMaxY = 90f;

        float zoomSpeed = 0.1f;
        float zoom = 2f;
        float requestedZoom = 2f;
        float minZoom = -0.2f;
        float maxZoom = 0.5f;
        bool canZoomToRequested = true;

        public bool FirstPersonActive;

        /// <summary>
        /// Position in the mount cycle: 0 first person, 1 right, 2 center, 3 left, then 4 + k for
        /// AutoMounts[k], then the station mounts.
        /// </summary>
        private int activeCameraIndex;

        public Transform CameraTarget;

        public Transform MenuMount;
        public Transform ActiveMount;
        public Transform FirstPersonMount;
        public Transform LeftMount;
        public Transform RightMount;
        public Transform CenterMount;

        public List<Transform> AutoMounts;
        public List<Transform> StationMounts;

        public GameObject[] NonPlayerCameras;

        private bool zooming = false;

        bool zoomCollision = false;

        /// <summary>
        /// Summed yaw and pitch in degrees since the last SwitchCamera or realign; the rotate
        /// methods test their limits against these.
        /// </summary>
        public float CameraX;
        public float CameraY;

        /// <summary>
        /// RealignCamera divides CameraX by this each call and zeroes it once it is inside ±0.1;
        /// from 0.8 it goes 0.4, 0.2, 0.1, 0.05, then 0.
        /// </summary>
        private float rotationSpeedBrakeSpeed = 2.0f;
        private float rotationSpeedStopThreshold = 0.1f;


        /// <summary>
        /// The move fraction is elapsed seconds × lerpSpeed ÷ lerpDistance, so a move takes
        /// distance ÷ lerpSpeed seconds: 7 units at 3.5 takes 2 seconds.
        /// </summary>
        public float lerpSpeed = 3.5f;
        public float lerpStopDistanceThreshold = 0.01f;

        public bool lerping;

        public Vector3 lerpStartPosition;
        public Vector3 lerpTargetPosition;

        public float lerpStartTime;
        public float lerpDistance;


        void Start()
        {
            ActiveMount = MenuMount;
        }

        void Update()
        {
            if(Motor != null)
            {
                // Station angles replace the summed angles every frame while mounted, so turns
                // made during that time do not last.
                if (Motor.UsingStation)
                {
                    CameraX = Motor.TargetStation.CameraX;
                    CameraY = Motor.TargetStation.CameraY;
                }
            }

            if (lerping)
            {
                // Vector3.Lerp clamps the fraction to 1, so a late frame lands on the target
                // instead of overshooting.
                ActiveCamera.transform.position = Vector3.Lerp(lerpStartPosition, lerpTargetPosition, (Time.time - lerpStartTime) * lerpSpeed / lerpDistance);
                // Once near the target Update stops writing the position, and the parented camera
                // then follows its mount.
                if(Vector3.Distance(ActiveCamera.transform.position, lerpTargetPosition) < lerpStopDistanceThreshold)
                    lerping = false;
            }
        }

        public void SwitchActiveCamera(Camera targetCamera)
        {
        }

        public void ZoomIn()
        {
            if (!FirstPersonActive)
            {
                if (zoom - zoomStep > minZoom)
                {
                    zoom -= zoomStep;
                }
                else
                {
                    zoom = minZoom;
                }
            }
        }

        public void ZoomOut(bool request = true)
        {
            if (!FirstPersonActive)
            {
                if (zoom + zoomStep < maxZoom)
                {
                    zoom += zoomStep;
                }
                else
                {
                    zoom = maxZoom;
                }
            }
        }

        public void ResetCameraPosition()
        {
        }

        /// <summary>
        /// With rotateBody false, a call only eases CameraX toward 0 and moves nothing, so it must
        /// be called repeatedly to settle.
        /// </summary>
        public void RealignCamera(bool rotateBody = false)
        {
            if (!rotateBody)
            {
                if(CameraX < rotationSpeedStopThreshold && CameraX > -rotationSpeedStopThreshold)
                    CameraX = 0;
                else
                    CameraX /= rotationSpeedBrakeSpeed;
            }
            else
            {
                // Turns the body to the mount's yaw, swings the mount back by the summed yaw
                // around the target's vertical axis, re-aims the camera at the target and clears
                // the total.
                Motor.RotateToDirection(ActiveMount.eulerAngles);
                ActiveMount.RotateAround(CameraTarget.position, Vector3.up, -CameraX);
                ActiveCamera.transform.eulerAngles = ActiveCamera.transform.position.DirectionTo(CameraTarget.position);
                CameraX = 0;
            }
        }

        public void RotateHorizontal(float amount)
        {
            // Degrees for this frame; input 1 at speedX 200 and a 0.02 s frame gives 4.
            float newHorizontalAmount = (amount * speedX * Time.deltaTime);

            // A step that would cross minX or maxX is dropped whole rather than cut short, so
            // CameraX can stop a few degrees inside the limit; a zero step passes neither test and
            // does nothing.
            if ((newHorizontalAmount > 0 && !(CameraX + newHorizontalAmount > maxX)) || (newHorizontalAmount < 0 && !(CameraX + newHorizontalAmount < minX)))
            {
                if (!FirstPersonActive)
                    ActiveCamera.transform.RotateAround(CameraTarget.position, ActiveCamera.transform.TransformDirection(Vector3.up), amount * speedX * Time.deltaTime);

                Vector3 newEulerRotation = ActiveCamera.transform.position.DirectionTo(CameraTarget.position);

                ActiveCamera.transform.eulerAngles = newEulerRotation;
                CameraX += newHorizontalAmount;
            }
        }

        public void RotateVertical(float amount)
        {
            float newVerticalAmount = (amount * speedY * Time.deltaTime);

            if ((newVerticalAmount > 0 && !(CameraY + newVerticalAmount > (FirstPersonActive ? firstPersonMaxY : maxY))) || (newVerticalAmount < 0 && !(CameraY + newVerticalAmount < (FirstPersonActive ? firstPersonMinY : minY))))
            {
                if (!FirstPersonActive)
                {
                    ActiveCamera.transform.RotateAround(CameraTarget.position, ActiveCamera.transform.TransformDirection(Vector3.right), amount * speedY * Time.deltaTime);

                    Vector3 newEulerRotation = ActiveCamera.transform.position.DirectionTo(CameraTarget.position);

                    ActiveCamera.transform.eulerAngles = newEulerRotation;
                }
                CameraY += newVerticalAmount;
            }
        }

        public void SwitchCamera()
        {
            // Reset Current Mount Rotation
            CameraX = 0;

            if (FirstPersonActive)
            {
                // In first person the pitch never turned the camera, so there is none to undo.
                CameraY = 0;
                ActiveCamera.transform.Rotate(-Vector3.right, -CameraY);
                FirstPersonActive = false;
            }
            else
            {
                // Turns back the orbit's pitch before it is zeroed.
                ActiveCamera.transform.RotateAround(CameraTarget.position, ActiveCamera.transform.TransformDirection(-Vector3.right), CameraY);
                CameraY = 0;
            }

            // Wraps after the last mount: with 2 auto mounts and 1 station mount the indices run 0
            // to 6, and at 6, 6 − 3 equals 3, so the next index is 0.
            if (activeCameraIndex - 3 == AutoMounts.Count + StationMounts.Count)
                activeCameraIndex = 0;
            else
                activeCameraIndex++;

            // The move starts from wherever the camera is now, even if a previous move is
            // unfinished.
            lerping = true;
            lerpStartTime = Time.time;
            lerpStartPosition = ActiveCamera.transform.position;

            switch (activeCameraIndex)
            {
                case 0:
                    FirstPersonActive = true;
                    lerpTargetPosition = FirstPersonMount.position;
                    ActiveMount = FirstPersonMount;
                    break;
                case 1:
                    lerpTargetPosition = RightMount.position;
                    ActiveMount = RightMount;
                    break;
                case 2:
                    lerpTargetPosition = CenterMount.position;
                    ActiveMount = CenterMount;
                    break;
                case 3:
                    lerpTargetPosition = LeftMount.position;
                    ActiveMount = LeftMount;
                    break;
                case 4:
                default:
                    // Index 4 + k is AutoMounts[k]; past the auto mounts it runs on into
                    // StationMounts.
                    if(activeCameraIndex - 4 >= AutoMounts.Count)
                    {
                        lerpTargetPosition = StationMounts[activeCameraIndex - 4 - AutoMounts.Count].position;
                        ActiveMount = StationMounts[activeCameraIndex - 4 - AutoMounts.Count];
                    }
                    else
                    {
                        lerpTargetPosition = AutoMounts[activeCameraIndex - 4].position;
                        ActiveMount = AutoMounts[activeCameraIndex - 4];
                    }
                    break;
            }

            lerpDistance = Vector3.Distance(ActiveCamera.transform.position, lerpTargetPosition);

            // Parenting lets the camera follow the mount after the move; during the move Update
            // still sets its world position each frame.
            ActiveCamera.transform.SetParent(ActiveMount);
        }

    }
}
