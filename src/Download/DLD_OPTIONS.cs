namespace RENNELIX.Download
{
    /// <summary>
    /// Download options.
    /// </summary>
    public enum DLD_OPTIONS
    {
    }
}
