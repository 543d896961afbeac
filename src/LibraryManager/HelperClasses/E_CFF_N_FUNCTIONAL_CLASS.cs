namespace RENNELIX.LibraryManager.HelperClasses
{
    /// <summary>
    /// Conformance class of the data link layer; zero is not a meaningful value.
    /// </summary>
    public enum E_CFF_N_FUNCTIONAL_CLASS
    {
        CFF_N_FC_BASIC = 1
    }
}
