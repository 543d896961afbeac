namespace RENNELIX
{
    /// <summary>
    /// The library's own native property object holding the H1 assignment properties, read by the native stack. Opaque: Module1 reaches its fields by offset.
    /// </summary>
    public struct H1AssignProperties
    {
    }
}
