// Stands in for the native fieldbus stack: interface IBLLMDevicePersistence.

namespace RENNELIX
{
    /// <summary>
    /// Native interface IBLLMDevicePersistence of the stand-in stack: what the library manager
    /// keeps about a device type (identification and file paths).
    /// </summary>
    public unsafe struct IBLLMDevicePersistence
    {
        internal nint _object;

        /// <summary>
        /// Gets manufacturer id, device type, device, DD and CFF revision.
        /// </summary>
        public uint GetDeviceIdentification(uint* pManufacId, ushort* pDevType, byte* pDevRev, byte* pDDRev, byte* pCFFRev)
        {
            return StandInObject.Of<DevicePersistence>(_object).GetDeviceIdentification(pManufacId, pDevType, pDevRev, pDDRev, pCFFRev);
        }

        /// <summary>
        /// Copies the capability file path into pszOut; with *pSize 0 or no buffer it gives the
        /// size needed in *pSize.
        /// </summary>
        public uint GetCapabilityFilePath(sbyte* pszOut, uint* pSize)
        {
            return StandInObject.Of<DevicePersistence>(_object).GetCapabilityFilePath(pszOut, pSize);
        }

        /// <summary>
        /// Copies the DD binary file path, sized as GetCapabilityFilePath.
        /// </summary>
        public uint GetDDBinaryFilePath(sbyte* pszOut, uint* pSize)
        {
            return StandInObject.Of<DevicePersistence>(_object).GetDDBinaryFilePath(pszOut, pSize);
        }

        /// <summary>
        /// Copies the DD symbol file path, sized as GetCapabilityFilePath.
        /// </summary>
        public uint GetDDSymbolFilePath(sbyte* pszOut, uint* pSize)
        {
            return StandInObject.Of<DevicePersistence>(_object).GetDDSymbolFilePath(pszOut, pSize);
        }

        /// <summary>
        /// Copies the XML capability file path, sized as GetCapabilityFilePath.
        /// </summary>
        public uint GetXMLCapabilityFilePath(sbyte* pszOut, uint* pSize)
        {
            return StandInObject.Of<DevicePersistence>(_object).GetXMLCapabilityFilePath(pszOut, pSize);
        }

        /// <summary>
        /// Copies the XML DD file path, sized as GetCapabilityFilePath.
        /// </summary>
        public uint GetXMLDDFilePath(sbyte* pszOut, uint* pSize)
        {
            return StandInObject.Of<DevicePersistence>(_object).GetXMLDDFilePath(pszOut, pSize);
        }
    }
}
