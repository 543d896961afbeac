namespace RENNELIX.LiveList
{
    /// <summary>
    /// Type of a live-list filter.
    /// </summary>
    public enum LivelistFilterType
    {
    }
}
