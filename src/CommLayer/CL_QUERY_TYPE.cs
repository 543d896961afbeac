namespace RENNELIX.CommLayer
{
    /// <summary>
    /// Native find-tag query type.
    /// </summary>
    public enum CL_QUERY_TYPE
    {
    }
}
