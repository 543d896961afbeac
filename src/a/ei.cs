namespace a
{
    /// <summary>
    /// Type of the module's third global native object (start-up block). Opaque.
    /// </summary>
    internal struct ei
    {
    }
}
