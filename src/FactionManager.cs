using UnityEngine;

namespace SiegeSong
{
    /// <summary>
    /// The factions an actor belongs to.
    /// </summary>
    public class FactionManager : MonoBehaviour
    {
    }
}
