namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Library manager station type family.
    /// </summary>
    public enum E_LM_N_STATION_TYPE_FAMILY
    {
        LM_N_UNDEFINED_STATION
    }
}
