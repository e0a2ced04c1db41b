namespace SiegeSong
{
    /// <summary>
    /// What a weapon is made of.
    /// </summary>
    public enum PhysicalMaterial
    {
    }
}
