using UnityEngine;

namespace SiegeSong
{
    /// <summary>
    /// Marks a world object that holds items; activating it opens the transfer menu.
    /// </summary>
    public class Container : MonoBehaviour
    {
    }
}
