namespace RENNELIX.Download
{
    /// <summary>
    /// Download options.
    /// </summary>
    [System.Flags]
    public enum DLD_OPTIONS
    {
    }
}
