using UnityEngine;

namespace SiegeSong
{
    /// <summary>
    /// An actor's awareness of threats around it.
    /// </summary>
    public class ThreatAwareness : MonoBehaviour
    {
    }
}
