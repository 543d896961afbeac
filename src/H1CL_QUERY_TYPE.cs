namespace RENNELIX
{
    /// <summary>
    /// Native H1 find-tag query type.
    /// </summary>
    public enum H1CL_QUERY_TYPE
    {
    }
}
