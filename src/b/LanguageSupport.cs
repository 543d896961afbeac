namespace b
{
    /// <summary>
    /// The module's language support object (start-up block): its first field is the GC root of its failure message. Opaque.
    /// </summary>
    internal struct LanguageSupport
    {
    }
}
