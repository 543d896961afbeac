namespace RENNELIX.Common
{
    /// <summary>
    /// Category of a message the native stack reports.
    /// </summary>
    public enum TCITMessageCategory
    {
        error,
        warning,
        informational
    }
}
