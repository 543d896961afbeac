// Stands in for the native fieldbus stack: interface IBLPCEntry.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLPCEntry of the stand-in stack.
    /// </summary>
    public struct IBLPCEntry
    {
    }
}
