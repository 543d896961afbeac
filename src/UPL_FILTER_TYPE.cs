namespace RENNELIX
{
    /// <summary>
    /// Native upload filter type.
    /// </summary>
    public enum UPL_FILTER_TYPE
    {
    }
}
