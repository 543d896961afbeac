// Stands in for the native fieldbus stack: interface IBLDDSItem.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDDSItem of the stand-in stack.
    /// </summary>
    public struct IBLDDSItem
    {
    }
}
