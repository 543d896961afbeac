namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Class of a DD block.
    /// </summary>
    public enum DDS_N_BLOCK_CLASS
    {
        BLOCK_N_CLASS_INVALID,
        BLOCK_N_CLASS_RB
    }
}
