namespace RENNELIX
{
    /// <summary>
    /// The library's own native property object holding the custom environment (four paths) handed to the component factory, read by the native stack. Opaque: Module1 reaches its fields by offset.
    /// </summary>
    public struct CCustomEnvironment
    {
    }
}
