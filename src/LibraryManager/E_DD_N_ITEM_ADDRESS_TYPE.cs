namespace RENNELIX.LibraryManager
{
    /// <summary>
    /// Parts a DD item address is given by; combined.
    /// </summary>
    [System.Flags]
    public enum E_DD_N_ITEM_ADDRESS_TYPE
    {
        ADDRESS_TYPE_BLOCK = 0x01,
        ADDRESS_TYPE_ID = 0x02,
        ADDRESS_TYPE_SI = 0x04,
        ADDRESS_TYPE_MEMBER = 0x08
    }
}
