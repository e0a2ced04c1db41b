using UnityEngine;

namespace SiegeSong
{
    /// <summary>
    /// A volume that deals a technique's hit while Active; Technique.Update arms it.
    /// </summary>
    public class HitBox : MonoBehaviour
    {
        public bool Active;
    }
}
