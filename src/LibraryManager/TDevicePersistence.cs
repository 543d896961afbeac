using System;

namespace RENNELIX.LibraryManager
{
    public partial class TDevicePersistence : IDisposable
    {
        #region Constructor & Destructor

        /// <summary>
        /// Values are read once into managed fields here; the native pointer is not kept, so later
        /// changes on the native side are not seen.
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

        /// <summary>
        /// Both paths end in ReleaseUnmanagedObjects, which does nothing at present, so disposal
        /// frees nothing.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) {
                ReleaseUnmanagedObjects();
            } else {
                ReleaseManagedObjects();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization is harmless here because no cleanup is left for the
            // finalizer.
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
        /// Set only by the constructor; there are no setters, so the snapshot is read-only to
        /// callers.
        /// </summary>
        public TDeviceIdentification DeviceIdentification
        {
            get
            {
                TDeviceIdentification temp = _deviceIdentification;
                return temp;
            }
        }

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

        #endregion
        // End Class
    }
}
