namespace a
{
    /// <summary>
    /// Type of the module's second global native object (start-up block). Opaque.
    /// </summary>
    internal struct dj
    {
    }
}
