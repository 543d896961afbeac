namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Kind of an OD description in a capability file.
    /// </summary>
    public enum E_CFF_N_ODDESC_TYPE
    {
        CFF_N_ODDESC_FUNCTION_BLOCK,
        CFF_N_ODDESC_SMB_CFF_LINKBJ
    }
}
