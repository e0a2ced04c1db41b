namespace SiegeSong
{
    /// <summary>
    /// The kind of damage a hit deals.
    /// </summary>
    public enum DamageType
    {
    }
}
