// Stands in for the native fieldbus stack: the interface of the device information response it
// hands to the device information callback (no interface name for it appears in the library;
// named here).

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLDeviceInformationResponse of the stand-in stack: what the stack read
    /// from a device for a device information request.
    /// </summary>
    public unsafe struct IBLDeviceInformationResponse
    {
        internal nint _object;

        public uint GetProvidedInformation(byte* pProvidedInformation)
        {
            return StandInObject.Of<DeviceInformationResponse>(_object).GetProvidedInformation(pProvidedInformation);
        }

        public uint GetCapabilityLevel(byte* pCapabilityLevel)
        {
            return StandInObject.Of<DeviceInformationResponse>(_object).GetCapabilityLevel(pCapabilityLevel);
        }

        public uint GetCompatibilityRevision(byte* pCompatibilityRevision)
        {
            return StandInObject.Of<DeviceInformationResponse>(_object).GetCompatibilityRevision(pCompatibilityRevision);
        }

        public uint GetManufacturerId(uint* pManufacId)
        {
            return StandInObject.Of<DeviceInformationResponse>(_object).GetManufacturerId(pManufacId);
        }

        public uint GetDeviceType(ushort* pType)
        {
            return StandInObject.Of<DeviceInformationResponse>(_object).GetDeviceType(pType);
        }

        public uint GetDeviceRevision(byte* pDevRev)
        {
            return StandInObject.Of<DeviceInformationResponse>(_object).GetDeviceRevision(pDevRev);
        }

        public uint GetDdRevision(byte* pDDRev)
        {
            return StandInObject.Of<DeviceInformationResponse>(_object).GetDdRevision(pDDRev);
        }

        /// <summary>
        /// The errors met while reading the device, as an enumerator of IBLFFErrorInfo items;
        /// *ppErrors gets it with one reference.
        /// </summary>
        public uint GetErrors(IBLEnumerator** ppErrors)
        {
            return StandInObject.Of<DeviceInformationResponse>(_object).GetErrors(ppErrors);
        }
    }
}
