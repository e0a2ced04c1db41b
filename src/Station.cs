/*
 * Data for a usable station: the anchor and animation ID Motor uses, mount and dismount events,
 * and fixed camera angles.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SiegeSong
{
    public class Station : MonoBehaviour
    {
        public Transform MountingAnchor;
        public int MountingAnimationID;

        public UnityEvent StartMounting;
        public UnityEvent EndMounting;

        public int CameraX;
        public int CameraY;

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
