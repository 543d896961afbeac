namespace a
{
    /// <summary>
    /// Type of the module's first global native object (start-up block). Opaque.
    /// </summary>
    internal struct ac
    {
    }
}
