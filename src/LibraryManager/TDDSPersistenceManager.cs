using System;
using RENNELIX.LibraryManager.Interop.Standard;

namespace RENNELIX.LibraryManager
{
    public partial class TDDSPersistenceManager : IDisposable
    {
        #region Constructor & Destructor
        /// <summary>
        /// Either path ends in ReleaseNativeObject, releasing the native persistence manager.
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
        /// Releases the native persistence manager once; later calls do nothing.
        /// </summary>
        private unsafe void ReleaseNativeObject()
        {
            if (_iblDDSPersistenceManager != null) {
                ((IBLBase*)_iblDDSPersistenceManager)->Release();
                _iblDDSPersistenceManager = null;
            }
        }
        #endregion

        #region Public Attributes

        #endregion

        #region Public Methods

        #endregion

        #region Protected Attributes

        private unsafe IBLDDSPersistenceManager* _iblDDSPersistenceManager;
        #endregion

        #region Protected Methods

        #endregion
        // End Class
    }
}
