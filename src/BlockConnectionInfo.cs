namespace RENNELIX
{
    /// <summary>
    /// The library's own native property object holding a block connection information entry, read by the native stack. Opaque: Module1 reaches its fields by offset.
    /// </summary>
    public struct BlockConnectionInfo
    {
    }
}
