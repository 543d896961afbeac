namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Library manager device type.
    /// </summary>
    public enum E_LM_N_DEVICE_TYPE
    {
        LM_N_UNDEFINED_TYPE
    }
}
