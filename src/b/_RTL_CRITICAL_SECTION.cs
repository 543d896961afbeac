namespace b
{
    /// <summary>
    /// Win32 critical section. Opaque.
    /// </summary>
    internal struct _RTL_CRITICAL_SECTION
    {
    }
}
