namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Type of a directory object in a capability file.
    /// </summary>
    public enum E_CFF_N_DIRECTORY_TYPE
    {
    }
}
