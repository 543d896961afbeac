using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RENNELIX {
    
    unsafe public partial class TStream : IDisposable
    {
        
        private IBLStream* _iblStream;
        
        /// <summary>
        /// Wraps a native stream and takes over one reference of it, which Dispose releases.
        /// </summary>
        internal TStream(IBLStream* stream)
        {
            _iblStream = stream;
        }
        
        private void ReleaseResources()
        {
            ReleaseUnmanagedResources();
        }

        /// <summary>
        /// Releases the native stream once; later calls do nothing.
        /// </summary>
        private void ReleaseUnmanagedResources()
        {
            if (_iblStream != null) {
                ((IBLBase*)_iblStream)->Release();
                _iblStream = null;
            }
        }
        
        /// <summary>
        /// The unmanaged release runs on both paths, because ReleaseResources itself calls
        /// ReleaseUnmanagedResources.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                this.ReleaseResources();
            }
            else {
                this.ReleaseUnmanagedResources();
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
