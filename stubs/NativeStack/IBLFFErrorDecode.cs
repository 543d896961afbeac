// Stands in for the native fieldbus stack: interface IBLFFErrorDecode.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLFFErrorDecode of the stand-in stack.
    /// </summary>
    public struct IBLFFErrorDecode
    {
    }
}
