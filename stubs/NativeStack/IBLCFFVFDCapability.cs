// Stands in for the native fieldbus stack: interface IBLCFFVFDCapability.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLCFFVFDCapability of the stand-in stack.
    /// </summary>
    public struct IBLCFFVFDCapability
    {
    }
}
