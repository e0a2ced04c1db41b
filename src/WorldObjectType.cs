namespace SiegeSong
{
    /// <summary>
    /// The kind of a world object and of its placement record.
    /// </summary>
    public enum WorldObjectType
    {
    }
}
