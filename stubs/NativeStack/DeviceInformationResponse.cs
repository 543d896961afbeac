// Stands in for the native fieldbus stack: a device information response (behind
// IBLDeviceInformationResponse). It holds the values it was created with; it reads no device.

namespace RENNELIX
{
    /// <summary>
    /// A device information response: the information bytes, the device identification and the
    /// errors (IBLFFErrorInfo items, borrowed: whoever made them keeps them alive while the
    /// response is read).
    /// </summary>
    internal unsafe class DeviceInformationResponse : StandInObject
    {
        private readonly byte _providedInformation;
        private readonly byte _capabilityLevel;
        private readonly byte _compatibilityRevision;
        private readonly uint _manufacturerId;
        private readonly ushort _deviceType;
        private readonly byte _deviceRevision;
        private readonly byte _ddRevision;
        private readonly nint[] _errors;

        internal DeviceInformationResponse(byte providedInformation, byte capabilityLevel, byte compatibilityRevision, uint manufacturerId, ushort deviceType, byte deviceRevision, byte ddRevision, params nint[] errors)
        {
            _providedInformation = providedInformation;
            _capabilityLevel = capabilityLevel;
            _compatibilityRevision = compatibilityRevision;
            _manufacturerId = manufacturerId;
            _deviceType = deviceType;
            _deviceRevision = deviceRevision;
            _ddRevision = ddRevision;
            _errors = errors;
        }

        internal uint GetProvidedInformation(byte* pProvidedInformation)
        {
            return Copy(_providedInformation, pProvidedInformation);
        }

        internal uint GetCapabilityLevel(byte* pCapabilityLevel)
        {
            return Copy(_capabilityLevel, pCapabilityLevel);
        }

        internal uint GetCompatibilityRevision(byte* pCompatibilityRevision)
        {
            return Copy(_compatibilityRevision, pCompatibilityRevision);
        }

        internal uint GetManufacturerId(uint* pManufacId)
        {
            return Copy(_manufacturerId, pManufacId);
        }

        internal uint GetDeviceType(ushort* pType)
        {
            return Copy(_deviceType, pType);
        }

        internal uint GetDeviceRevision(byte* pDevRev)
        {
            return Copy(_deviceRevision, pDevRev);
        }

        internal uint GetDdRevision(byte* pDDRev)
        {
            return Copy(_ddRevision, pDDRev);
        }

        internal uint GetErrors(IBLEnumerator** ppErrors)
        {
            if (ppErrors == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *ppErrors = new Enumerator(_errors).Interface<IBLEnumerator>();
            return (uint)TAPIError.Success;
        }
    }
}
