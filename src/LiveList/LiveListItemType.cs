namespace RENNELIX.LiveList
{
    /// <summary>
    /// Kind of a live-list scan item.
    /// </summary>
    public enum LiveListItemType
    {
        UnknownType,
        H1Device,
        HseDevice,
        Link
    }
}
