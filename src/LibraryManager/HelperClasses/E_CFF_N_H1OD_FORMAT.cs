namespace RENNELIX.LibraryManager.HelperClasses
{
    /// <summary>
    /// Format of the H1 object dictionary.
    /// </summary>
    public enum E_CFF_N_H1OD_FORMAT
    {
    }
}
