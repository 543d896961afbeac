using System;
using RENNELIX.LibraryManager.Interop.Standard;

namespace RENNELIX.LibraryManager
{
    public partial class TCFFVFDCapability : IDisposable
    {
        #region Constructor & Destructor

        /// <summary>
        /// Either path ends in ReleaseNativeObject, releasing the native VFD capability.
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
        /// Releases the native VFD capability once; later calls do nothing.
        /// </summary>
        private unsafe void ReleaseNativeObject()
        {
            if (_iblcffVFDCapability != null) {
                ((IBLBase*)_iblcffVFDCapability)->Release();
                _iblcffVFDCapability = null;
            }
        }
        #endregion

        #region Public Attributes

        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        protected unsafe IBLCFFVFDCapability* _iblcffVFDCapability;
        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
