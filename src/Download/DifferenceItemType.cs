namespace RENNELIX.Download
{
    /// <summary>
    /// Kind of a difference item.
    /// </summary>
    public enum DifferenceItemType
    {
        Block,
        Device,
        Connection,
        ConnectionSource,
        ConnectionSink,
        H1Link,
        Parameter
    }
}
