// Stands in for the native fieldbus stack: its library manager (behind IBLLibManager5). It has no
// device descriptions and talks to no device: it answers from the identification it is given.

namespace RENNELIX
{
    /// <summary>
    /// The library manager of the stand-in stack.
    /// </summary>
    internal unsafe class DeviceLibrary : StackComponent
    {
        /// <summary>
        /// Gets a device instance for the given identification (manufacturer id, device type,
        /// device and DD revision), connected when online is non-zero. Without device descriptions
        /// every identification is accepted: Success.
        /// </summary>
        internal uint GetDeviceInstance(uint manufacturerId, ushort deviceType, byte deviceRevision, byte ddRevision, byte online)
        {
            return (uint)TAPIError.Success;
        }
    }
}
