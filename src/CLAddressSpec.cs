namespace RENNELIX
{
    /// <summary>
    /// The library's own native property object holding a comm-layer address (device id, host, link, node, PD tag, HSE tag), read by the native stack. Opaque: Module1 reaches its fields by offset.
    /// </summary>
    public struct CLAddressSpec
    {
    }
}
