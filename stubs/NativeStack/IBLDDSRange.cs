// Stands in for the native fieldbus stack: interface IBLDDSRange.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDDSRange of the stand-in stack.
    /// </summary>
    public struct IBLDDSRange
    {
    }
}
