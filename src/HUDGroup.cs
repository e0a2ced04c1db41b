namespace SiegeSong
{
    /// <summary>
    /// A group of HUD elements that HUDManager shows and hides together.
    /// </summary>
    public enum HUDGroup
    {
        StatBarArea
    }
}
