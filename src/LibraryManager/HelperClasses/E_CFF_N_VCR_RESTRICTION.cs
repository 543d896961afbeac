namespace RENNELIX.LibraryManager.HelperClasses
{
    /// <summary>
    /// Restriction bits of a VCR (single bits such as 0x01 and 0x02), tested with TVCRProperties.IsRestriction.
    /// </summary>
    [System.Flags]
    public enum E_CFF_N_VCR_RESTRICTION
    {
    }
}
