// Stands in for the native fieldbus stack: interface IBLDiffItemBase.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDiffItemBase of the stand-in stack.
    /// </summary>
    public struct IBLDiffItemBase
    {
    }
}
