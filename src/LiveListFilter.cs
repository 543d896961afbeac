namespace RENNELIX
{
    /// <summary>
    /// The library's own native property object holding a live-list filter (type and filter string), read by the native stack. Opaque: Module1 reaches its fields by offset.
    /// </summary>
    public struct LiveListFilter
    {
    }
}
