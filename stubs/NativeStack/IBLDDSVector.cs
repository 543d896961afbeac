// Stands in for the native fieldbus stack: interface IBLDDSVector.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDDSVector of the stand-in stack.
    /// </summary>
    public struct IBLDDSVector
    {
    }
}
