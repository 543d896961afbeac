namespace RENNELIX
{
    /// <summary>
    /// The library's own native property object holding a DD bulk import entry, read by the native stack. Opaque: Module1 reaches its fields by offset.
    /// </summary>
    public struct BulkImportInfo
    {
    }
}
