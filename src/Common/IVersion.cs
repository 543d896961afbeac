namespace RENNELIX.Common {
    /// <summary>
    /// Implemented by components that carry version information (TVersion).
    /// </summary>
    public interface IVersion
    {
    }
}
