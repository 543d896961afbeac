// Stands in for the native fieldbus stack: interface IBLDiffBlock.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDiffBlock of the stand-in stack.
    /// </summary>
    public struct IBLDiffBlock
    {
    }
}
