// Stands in for the native fieldbus stack: interface IBLLMStandardDeviceType.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLMStandardDeviceType of the stand-in stack.
    /// </summary>
    public struct IBLLMStandardDeviceType
    {
    }
}
