// Stands in for the native fieldbus stack: what its library manager keeps about a device type
// (behind IBLLMDevicePersistence). It reads no files: it holds the values it was created with.

namespace RENNELIX
{
    /// <summary>
    /// A device type's identification and file paths, as the stand-in library manager gives them.
    /// The paths are native copies that live as long as the object, handed out with the library's
    /// own two-call copy (Module1.CopyString).
    /// </summary>
    internal unsafe class DevicePersistence : StandInObject
    {
        private readonly uint _manufacturerId;
        private readonly ushort _deviceType;
        private readonly byte _deviceRevision;
        private readonly byte _ddRevision;
        private readonly byte _cffRevision;
        private sbyte* _capabilityFilePath;
        private sbyte* _ddBinaryFilePath;
        private sbyte* _ddSymbolFilePath;
        private sbyte* _xmlCapabilityFilePath;
        private sbyte* _xmlDDFilePath;

        /// <summary>
        /// Holds the given values; a null path is reported as missing (InvalidPointer).
        /// </summary>
        internal DevicePersistence(uint manufacturerId, ushort deviceType, byte deviceRevision, byte ddRevision, byte cffRevision,
            string capabilityFilePath, string ddBinaryFilePath, string ddSymbolFilePath, string xmlCapabilityFilePath, string xmlDDFilePath)
        {
            _manufacturerId = manufacturerId;
            _deviceType = deviceType;
            _deviceRevision = deviceRevision;
            _ddRevision = ddRevision;
            _cffRevision = cffRevision;
            _capabilityFilePath = Module1.NewString(capabilityFilePath);
            _ddBinaryFilePath = Module1.NewString(ddBinaryFilePath);
            _ddSymbolFilePath = Module1.NewString(ddSymbolFilePath);
            _xmlCapabilityFilePath = Module1.NewString(xmlCapabilityFilePath);
            _xmlDDFilePath = Module1.NewString(xmlDDFilePath);
        }

        internal uint GetDeviceIdentification(uint* pManufacId, ushort* pDevType, byte* pDevRev, byte* pDDRev, byte* pCFFRev)
        {
            if (pManufacId == null || pDevType == null || pDevRev == null || pDDRev == null || pCFFRev == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            *pManufacId = _manufacturerId;
            *pDevType = _deviceType;
            *pDevRev = _deviceRevision;
            *pDDRev = _ddRevision;
            *pCFFRev = _cffRevision;
            return (uint)TAPIError.Success;
        }

        internal uint GetCapabilityFilePath(sbyte* pszOut, uint* pSize)
        {
            return Module1.CopyString(_capabilityFilePath, pszOut, pSize);
        }

        internal uint GetDDBinaryFilePath(sbyte* pszOut, uint* pSize)
        {
            return Module1.CopyString(_ddBinaryFilePath, pszOut, pSize);
        }

        internal uint GetDDSymbolFilePath(sbyte* pszOut, uint* pSize)
        {
            return Module1.CopyString(_ddSymbolFilePath, pszOut, pSize);
        }

        internal uint GetXMLCapabilityFilePath(sbyte* pszOut, uint* pSize)
        {
            return Module1.CopyString(_xmlCapabilityFilePath, pszOut, pSize);
        }

        internal uint GetXMLDDFilePath(sbyte* pszOut, uint* pSize)
        {
            return Module1.CopyString(_xmlDDFilePath, pszOut, pSize);
        }

        /// <summary>
        /// Frees the native copies of the paths.
        /// </summary>
        protected override void Destroy()
        {
            Module1.delete(_capabilityFilePath);
            Module1.delete(_ddBinaryFilePath);
            Module1.delete(_ddSymbolFilePath);
            Module1.delete(_xmlCapabilityFilePath);
            Module1.delete(_xmlDDFilePath);
            _capabilityFilePath = null;
            _ddBinaryFilePath = null;
            _ddSymbolFilePath = null;
            _xmlCapabilityFilePath = null;
            _xmlDDFilePath = null;
        }
    }
}
