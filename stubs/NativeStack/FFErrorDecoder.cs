// Stands in for the native fieldbus stack: the FF error decoder behind IBLFFErrorDecode.

namespace RENNELIX
{
    /// <summary>
    /// The stand-in stack's FF error decoder. The library calls none of its members; it is only
    /// held and released.
    /// </summary>
    internal class FFErrorDecoder : StandInObject
    {
    }
}
