// Stands in for the native fieldbus stack: interface IBLCFFCheckCapabilityStatus.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLCFFCheckCapabilityStatus of the stand-in stack.
    /// </summary>
    public struct IBLCFFCheckCapabilityStatus
    {
    }
}
