// Stands in for the native fieldbus stack: interface IBLFFErrorInfo.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLFFErrorInfo of the stand-in stack.
    /// </summary>
    public struct IBLFFErrorInfo
    {
    }
}
