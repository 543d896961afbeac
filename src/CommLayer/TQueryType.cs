namespace RENNELIX.CommLayer
{
    /// <summary>
    /// Kind of a find-tag query.
    /// </summary>
    public enum TQueryType
    {
        PrimaryPDTag
    }
}
