using System;
using RENNELIX.LibraryManager.Interop.Standard;

namespace RENNELIX.LibraryManager
{
    public partial class TCFFBlockTypeCapability : IDisposable
    {
        #region Constructor & Destructor

        /// <summary>
        /// Either path ends in ReleaseNativeObject, releasing the native capability object.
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
        /// Releases the native capability object once; later calls do nothing.
        /// </summary>
        private unsafe void ReleaseNativeObject()
        {
            if (_iblcffBlockTypeCapability != null) {
                ((IBLBase*)_iblcffBlockTypeCapability)->Release();
                _iblcffBlockTypeCapability = null;
            }
        }
        #endregion

        #region Public Attributes

        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        protected unsafe IBLCFFBlockTypeCapability* _iblcffBlockTypeCapability;
        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
