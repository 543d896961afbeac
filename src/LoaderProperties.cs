namespace RENNELIX
{
    /// <summary>
    /// The library's own native property object holding the download options and retries, read by the native stack. Opaque: Module1 reaches its fields by offset.
    /// </summary>
    public struct LoaderProperties
    {
    }
}
