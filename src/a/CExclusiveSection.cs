namespace a
{
    /// <summary>
    /// Native exclusive section (a critical section) inside a value holder. Opaque.
    /// </summary>
    internal struct CExclusiveSection
    {
    }
}
