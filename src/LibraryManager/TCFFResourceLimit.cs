using System;
using RENNELIX.LibraryManager.Interop.Standard;

namespace RENNELIX.LibraryManager
{
    public partial class TCFFResourceLimit : IDisposable
    {
        #region Constructor & Destructor

        /// <summary>
        /// Both paths end in ReleaseNativeObject, so the native object is released whether disposed or finalized.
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
            // Suppressing finalization after an explicit Dispose stops ReleaseNativeObject being run a second time
            // by the finalizer.
            GC.SuppressFinalize(this);
        }

        private void ReleaseManagedObjects()
        {
            ReleaseNativeObject();
        }

        /// <summary>
        /// Releases the native resource limit once; later calls do nothing.
        /// </summary>
        private unsafe void ReleaseNativeObject()
        {
            if (_iblcffResourceLimit != null) {
                ((IBLBase*)_iblcffResourceLimit)->Release();
                _iblcffResourceLimit = null;
            }
        }
        #endregion

        #region Public Attributes

        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        protected unsafe IBLCFFResourceLimit* _iblcffResourceLimit;
        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
