// Stands in for the native fieldbus stack: interface IBLDDSDataItem.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDDSDataItem of the stand-in stack.
    /// </summary>
    public struct IBLDDSDataItem
    {
    }
}
