using UnityEngine;

namespace SiegeSong
{
    /// <summary>
    /// Marks the object that runs the game session; the camera rig holds a reference to it.
    /// </summary>
    public class RuntimeManager : MonoBehaviour
    {
    }
}
