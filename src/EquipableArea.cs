namespace SiegeSong
{
    /// <summary>
    /// The body area a piece of equipment and its techniques are used from.
    /// </summary>
    public enum EquipableArea
    {
        Left,
        Right,
        Ability
    }
}
