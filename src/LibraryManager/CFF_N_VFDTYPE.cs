namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Type of a VFD in a capability file.
    /// </summary>
    public enum CFF_N_VFDTYPE
    {
        CFF_N_VFDTYPE_INVALID,
        CFF_N_VFDTYPE_FBAP_VFD
    }
}
