// Stands in for the native fieldbus stack: interface IBLFFTypeInfo.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLFFTypeInfo of the stand-in stack.
    /// </summary>
    public struct IBLFFTypeInfo
    {
    }
}
