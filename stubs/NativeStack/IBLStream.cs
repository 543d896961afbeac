// Stands in for the native fieldbus stack: interface IBLStream.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLStream of the stand-in stack.
    /// </summary>
    public struct IBLStream
    {
    }
}
