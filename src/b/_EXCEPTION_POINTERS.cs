namespace b
{
    /// <summary>
    /// Win32 exception record pair passed to the C runtime unwind filter. Opaque.
    /// </summary>
    internal struct _EXCEPTION_POINTERS
    {
    }
}
