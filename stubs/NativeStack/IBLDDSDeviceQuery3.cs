// Stands in for the native fieldbus stack: interface IBLDDSDeviceQuery3.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDDSDeviceQuery3 of the stand-in stack.
    /// </summary>
    public struct IBLDDSDeviceQuery3
    {
    }
}
