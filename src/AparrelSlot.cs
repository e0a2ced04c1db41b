namespace SiegeSong
{
    /// <summary>
    /// The piece of apparel a blow lands on.
    /// </summary>
    public enum AparrelSlot
    {
    }
}
