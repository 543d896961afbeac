// Stands in for the native fieldbus stack: a value of a block's parameter cache (behind
// IBLPCValue). It talks to no device and holds no data: the library only passes it on.

namespace RENNELIX
{
    /// <summary>
    /// A value of the stand-in stack's parameter cache.
    /// </summary>
    internal class ParameterCacheValue : StandInObject
    {
    }
}
