// Stands in for the native fieldbus stack: interface IBLLoader2.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLoader2 of the stand-in stack.
    /// </summary>
    public struct IBLLoader2
    {
    }
}
