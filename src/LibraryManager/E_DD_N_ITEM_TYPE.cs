namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Type of a DD item.
    /// </summary>
    public enum E_DD_N_ITEM_TYPE
    {
        ITEM_TYPE_N_VARIABLE,
        ITEM_TYPE_N_BLOCK,
        ITEM_TYPE_N_MEMBER,
        ITEM_TYPE_N_RECORD,
        ITEM_TYPE_N_ARRAY
    }
}
