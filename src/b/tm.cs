namespace b
{
    /// <summary>
    /// C runtime broken-down time, used by the 64-bit time conversions. Opaque.
    /// </summary>
    internal struct tm
    {
    }
}
