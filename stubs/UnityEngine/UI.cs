// Stands in for the Unity engine's UnityEngine.UI: only the types that the project names.
namespace UnityEngine.UI
{
    /// <summary>
    /// Shows a sprite on the UI.
    /// </summary>
    public class Image : MonoBehaviour
    {
    }

    /// <summary>
    /// Shows a line of text on the UI.
    /// </summary>
    public class Text : MonoBehaviour
    {
    }
}
