namespace RENNELIX
{
    /// <summary>
    /// Property of a native find-tag query object.
    /// </summary>
    public enum CL_QUERY_PROPERTY_TYPE
    {
        PD_TAG,
        HSE_TAG,
        VFD_TAG,
        PD_TAG_SIZE,
        HSE_TAG_SIZE,
        VFD_TAG_SIZE
    }
}
