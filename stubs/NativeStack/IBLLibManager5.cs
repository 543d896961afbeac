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
        /// Gets a device instance (its device query, with one reference) for the given device
        /// identification (a DevIdentification), bus address (a CLAddressSpec, may be null) and
        /// block connection information (ulBlockConnInfoCount BlockConnectionInfo objects),
        /// connected when bOnline is non-zero, with its state-change and version-change notifiers
        /// registered when bRegisterNotifiers is non-zero.
        /// </summary>
        public uint GetDeviceInstance(IBLBase* pDevIdent, IBLBase* pAddress, uint ulBlockConnInfoCount, IBLBase** ppBlockConnInfo, byte bOnline, byte bRegisterNotifiers, IBLDDSDeviceQuery3** ppDevice)
        {
            return StandInObject.Of<DeviceLibrary>(_object).GetDeviceInstance(pDevIdent, pAddress, ulBlockConnInfoCount, ppBlockConnInfo, bOnline, bRegisterNotifiers, ppDevice);
        }
    }
}
