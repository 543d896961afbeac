/*
 * Copies a device's identification and five file paths out of a native device persistence object
 * at construction, then serves them as read-only properties. The constructor calls one setter per
 * value, and each setter asks the native object. A failing call leaves its field null instead of
 * throwing, so one property can be null while the others are filled. The native pointer is not
 * stored, so nothing here holds or releases it, and disposing releases nothing.
 */
using System;

namespace RENNELIX.LibraryManager
{
    public partial class TDevicePersistence : IDisposable
    {
        #region Constructor & Destructor

        /// <summary>
        /// Each read is independent. A nonzero result from one leaves only that field null, and the
        /// remaining reads still run.
        /// </summary>
        public unsafe TDevicePersistence(IBLLMDevicePersistence* pDevicePersistence)
        {
            SetDeviceIdentification(pDevicePersistence);
            SetCapabilityFilePath(pDevicePersistence);
            SetDDBinaryFilePath(pDevicePersistence);
            SetDDSymbolFilePath(pDevicePersistence);
            SetXMLCapabilityFilePath(pDevicePersistence);
            SetXMLDDFilePath(pDevicePersistence);
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) {
                // Both branches end in the empty ReleaseUnmanagedObjects, so Dispose and
                // finalization alike release nothing.
                ReleaseUnmanagedObjects();
            } else {
                ReleaseManagedObjects();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void ReleaseManagedObjects()
        {
            ReleaseUnmanagedObjects();
        }

        private void ReleaseUnmanagedObjects()
        {
        }
        #endregion

        #region Public Attributes

        /// <summary>
        /// Null when GetDeviceIdentification did not return 0 during construction.
        /// </summary>
        public TDeviceIdentification DeviceIdentification
        {
            get
            {
                TDeviceIdentification temp = _deviceIdentification;
                return temp;
            }
        }

        /// <summary>
        /// Null when either native call failed. Each path property below follows the same rule.
        /// </summary>
        public string CapabilityFilePath
        {
            get
            {
                string temp = _capabilityFilePath;
                return temp;
            }
        }

        public string DDBinaryFilePath
        {
            get
            {
                string temp = _ddBinaryFilePath;
                return temp;
            }
        }

        public string DDSymbolFilePath
        {
            get
            {
                string temp = _ddSymbolFilePath;
                return temp;
            }
        }

        public string XMLCapabilityFilePath
        {
            get
            {
                string temp = _xmlCapabilityFilePath;
                return temp;
            }
        }

        public string XMLDDFilePath
        {
            get
            {
                string temp = _xmlDDFilePath;
                return temp;
            }
        }
        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        protected TDeviceIdentification _deviceIdentification;
        protected string _capabilityFilePath;
        protected string _ddBinaryFilePath;
        protected string _ddSymbolFilePath;
        protected string _xmlCapabilityFilePath;
        protected string _xmlDDFilePath;
        #endregion

        #region Protected Methods

        /// <summary>
        /// Reads manufacturer id, device type and the device, DD and CFF revisions.
        /// </summary>
        private unsafe void SetDeviceIdentification(IBLLMDevicePersistence* pDevicePersistence)
        {
            uint ulManufacId = 0;
            ushort unDevType = 0;
            byte DevRev = 0;
            byte DDRev = 0;
            byte CFFRev = 0;
            // Only a zero result counts as success. The out values are wrapped only then, so the
            // zero defaults above are never published.
            if (pDevicePersistence->GetDeviceIdentification(&ulManufacId, &unDevType, &DevRev, &DDRev, &CFFRev) == 0) {
                _deviceIdentification = new TDeviceIdentification(ulManufacId, unDevType, DevRev, DDRev, CFFRev);
            }
        }

        /// <summary>
        /// Reads the capability file path: first its size, then the string.
        /// </summary>
        private unsafe void SetCapabilityFilePath(IBLLMDevicePersistence* pDevicePersistence)
        {
            uint size = 0;
            // The first call passes a null buffer to learn the size. For example, a reported size
            // of 40 reserves 40 bytes on the stack, which the second call fills.
            if (pDevicePersistence->GetCapabilityFilePath(null, &size) == 0) {
                // new string(sbyte*) reads up to the first zero byte, so the buffer filled by the
                // second call must contain one within its size.
                sbyte* buffer = stackalloc sbyte[(int)size];
                if (pDevicePersistence->GetCapabilityFilePath(buffer, &size) == 0) {
                    // The text is copied here because the stack buffer ends when this method
                    // returns.
                    _capabilityFilePath = new string(buffer);
                }
            }
        }

        /// <summary>
        /// Reads the DD binary file path: first its size, then the string.
        /// </summary>
        private unsafe void SetDDBinaryFilePath(IBLLMDevicePersistence* pDevicePersistence)
        {
            uint size = 0;
            if (pDevicePersistence->GetDDBinaryFilePath(null, &size) == 0) {
                sbyte* buffer = stackalloc sbyte[(int)size];
                if (pDevicePersistence->GetDDBinaryFilePath(buffer, &size) == 0) {
                    _ddBinaryFilePath = new string(buffer);
                }
            }
        }

        /// <summary>
        /// Reads the DD symbol file path: first its size, then the string.
        /// </summary>
        private unsafe void SetDDSymbolFilePath(IBLLMDevicePersistence* pDevicePersistence)
        {
            uint size = 0;
            if (pDevicePersistence->GetDDSymbolFilePath(null, &size) == 0) {
                sbyte* buffer = stackalloc sbyte[(int)size];
                if (pDevicePersistence->GetDDSymbolFilePath(buffer, &size) == 0) {
                    _ddSymbolFilePath = new string(buffer);
                }
            }
        }

        /// <summary>
        /// Reads the XML capability file path: first its size, then the string.
        /// </summary>
        private unsafe void SetXMLCapabilityFilePath(IBLLMDevicePersistence* pDevicePersistence)
        {
            uint size = 0;
            if (pDevicePersistence->GetXMLCapabilityFilePath(null, &size) == 0) {
                sbyte* buffer = stackalloc sbyte[(int)size];
                if (pDevicePersistence->GetXMLCapabilityFilePath(buffer, &size) == 0) {
                    _xmlCapabilityFilePath = new string(buffer);
                }
            }
        }

        /// <summary>
        /// Reads the XML DD file path: first its size, then the string.
        /// </summary>
        private unsafe void SetXMLDDFilePath(IBLLMDevicePersistence* pDevicePersistence)
        {
            uint size = 0;
            if (pDevicePersistence->GetXMLDDFilePath(null, &size) == 0) {
                sbyte* buffer = stackalloc sbyte[(int)size];
                if (pDevicePersistence->GetXMLDDFilePath(buffer, &size) == 0) {
                    _xmlDDFilePath = new string(buffer);
                }
            }
        }
        #endregion
        // End Class
    }
}
