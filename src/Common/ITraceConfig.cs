namespace RENNELIX.Common {
    /// <summary>
    /// Implemented by components whose tracing can be configured (TComponentBase).
    /// </summary>
    public interface ITraceConfig
    {
    }
}
