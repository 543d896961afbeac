// Stands in for the native fieldbus stack: interface IBLPCBlockCache.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLPCBlockCache of the stand-in stack.
    /// </summary>
    public struct IBLPCBlockCache
    {
    }
}
