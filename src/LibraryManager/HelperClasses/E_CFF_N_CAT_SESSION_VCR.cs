namespace RENNELIX.LibraryManager.HelperClasses
{
    /// <summary>
    /// Category of an HSE session VCR.
    /// </summary>
    public enum E_CFF_N_CAT_SESSION_VCR
    {
        CFF_N_CAT_SESSION_VCR_CONF,
        CFF_N_CAT_SESSION_VCR_AUTO
    }
}
