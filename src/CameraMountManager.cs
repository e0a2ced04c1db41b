/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

namespace SiegeSong
{
    public class CameraMountManager : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }
    }
}
