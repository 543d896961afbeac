namespace RENNELIX
{
    /// <summary>
    /// The library's own native property object holding the HSE find-tag query (PD, HSE and VFD tags with their sizes), read by the native stack. Opaque: Module1 reaches its fields by offset.
    /// </summary>
    public struct TFindTagPropertiesImpl
    {
    }
}
