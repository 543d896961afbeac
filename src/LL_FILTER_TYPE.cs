namespace RENNELIX
{
    /// <summary>
    /// Native live-list filter type.
    /// </summary>
    public enum LL_FILTER_TYPE
    {
    }
}
