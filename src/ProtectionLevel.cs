namespace SiegeSong
{
    /// <summary>
    /// How well a hit is blocked; decides how StatisticsManager.ReceiveHit counts the damage.
    /// </summary>
    public enum ProtectionLevel
    {
        Unprotected,
        Partial,
        Full
    }
}
