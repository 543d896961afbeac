// Stands in for the native fieldbus stack: interface IBLCFFResourceLimit.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLCFFResourceLimit of the stand-in stack.
    /// </summary>
    public struct IBLCFFResourceLimit
    {
    }
}
