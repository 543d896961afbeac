using System;
using RENNELIX.LibraryManager.Interop.Standard;

namespace RENNELIX.LibraryManager
{
    public partial class TCFFCheckCapabilityStatus : IDisposable
    {
        #region Constructor & Destructor

        /// <summary>
        /// Both paths call ReleaseNativeObject, so the native object is released on Dispose and on finalization
        /// alike.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) {
                ReleaseNativeObject();
            } else {
                ReleaseManagedObjects();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from calling ReleaseNativeObject again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        private void ReleaseManagedObjects()
        {
            ReleaseNativeObject();
        }

        /// <summary>
        /// Releases the native check status object once; later calls do nothing.
        /// </summary>
        private unsafe void ReleaseNativeObject()
        {
            if (_iblcffCheckCapabilityStatus != null) {
                ((IBLBase*)_iblcffCheckCapabilityStatus)->Release();
                _iblcffCheckCapabilityStatus = null;
            }
        }
        #endregion

        #region Public Attributes

        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        protected unsafe IBLCFFCheckCapabilityStatus* _iblcffCheckCapabilityStatus;
        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
