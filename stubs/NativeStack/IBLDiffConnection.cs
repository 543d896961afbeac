// Stands in for the native fieldbus stack: interface IBLDiffConnection.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDiffConnection of the stand-in stack.
    /// </summary>
    public struct IBLDiffConnection
    {
    }
}
