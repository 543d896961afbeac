// Stands in for the native fieldbus stack: interface IBLLibManager5.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLibManager5 of the stand-in stack.
    /// </summary>
    public unsafe struct IBLLibManager5
    {
        internal nint _object;

        /// <summary>
        /// Registers a listener (the IBLBase* of a callback object) with the component.
        /// </summary>
        public uint AddListener(IBLBase* pListener)
        {
            return StandInObject.Of<StackComponent>(_object).AddListener(pListener);
        }

        /// <summary>
        /// Unregisters a listener registered with AddListener.
        /// </summary>
        public uint RemoveListener(IBLBase* pListener)
        {
            return StandInObject.Of<StackComponent>(_object).RemoveListener(pListener);
        }

        /// <summary>
        /// Gets a device instance for the given device identification, connected when bOnline is
        /// non-zero.
        /// </summary>
        public uint GetDeviceInstance(uint ulManufacId, ushort unDevType, byte uchDevRev, byte uchDDRev, byte bOnline)
        {
            return StandInObject.Of<DeviceLibrary>(_object).GetDeviceInstance(ulManufacId, unDevType, uchDevRev, uchDDRev, bOnline);
        }
    }
}
