using System;
using RENNELIX.LibraryManager.Interop.Standard;

namespace RENNELIX.LibraryManager
{
    public partial class TCFFVFDCapability : IDisposable
    {
        #region Constructor & Destructor

        /// <summary>
        /// Either path ends in cwf, releasing the native VFD capability.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (!disposing) {
                cwf();
            } else {
                ReleaseManagedObjects();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from calling cwf again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        private void ReleaseManagedObjects()
        {
            cwf();
        }

        /// <summary>
        /// Releases the native VFD capability once; later calls do nothing.
        /// </summary>
        private unsafe void cwf()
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
