// Stands in for the native fieldbus stack: interface IBLPCValue.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLPCValue of the stand-in stack.
    /// </summary>
    public struct IBLPCValue
    {
    }
}
