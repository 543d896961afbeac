namespace RENNELIX.LibraryManager.IBLInterface
{
    /// <summary>
    /// Display qualifier of a menu item.
    /// </summary>
    public enum E_DD_N_ITEM_DISPLAY_QUALIFIER
    {
    }
}
