namespace RENNELIX.Download
{
    /// <summary>
    /// How a difference item changed.
    /// </summary>
    public enum ChangeKind
    {
        NotChanged,
        Added,
        Removed,
        Changed
    }
}
