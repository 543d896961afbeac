namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// How a block is instantiated.
    /// </summary>
    public enum E_N_BLOCK_INSTANCE_TYPE
    {
    }
}
