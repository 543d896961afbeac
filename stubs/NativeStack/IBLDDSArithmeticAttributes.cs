// Stands in for the native fieldbus stack: interface IBLDDSArithmeticAttributes.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDDSArithmeticAttributes of the stand-in stack.
    /// </summary>
    public struct IBLDDSArithmeticAttributes
    {
    }
}
