namespace RENNELIX
{
    /// <summary>
    /// The library's own native property object holding the H1 find-tag query, read by the native stack. Opaque: Module1 reaches its fields by offset.
    /// </summary>
    public struct H1FindTagProperties
    {
    }
}
