namespace a
{
    /// <summary>
    /// Small native value holder with a reference count, a value and an exclusive section. Opaque: Module1 reaches its fields by offset.
    /// </summary>
    internal struct ju
    {
    }
}
