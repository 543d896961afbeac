// Stands in for the native fieldbus stack: interface IBLCFFCapabilityLevel.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLCFFCapabilityLevel of the stand-in stack.
    /// </summary>
    public struct IBLCFFCapabilityLevel
    {
    }
}
