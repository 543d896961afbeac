/*
 * Owns one reference to a native DDS data item and gives it back through the dispose pattern. Both
 * the explicit and the finalizer path end in __Finalize, and __Dispose adds no managed step of its
 * own.
 */
using System;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager;

namespace RENNELIX.LibraryManager
{
    public partial class TDDSDataItem : IDisposable
    {
        /// <summary>
        /// Null once released; it is cast to IBLBase because Release is called through that
        /// interface.
        /// </summary>
        protected unsafe IBLDDSDataItem* _iblddsDataItem;

        private void __Dispose()
        {
            this.__Finalize();
        }

        /// <summary>
        /// Releases the native data item once; later calls do nothing.
        /// </summary>
        private unsafe void __Finalize()
        {
            if (this._iblddsDataItem != null)
            {
                ((IBLBase*)this._iblddsDataItem)->Release();
                this._iblddsDataItem = null;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.__Dispose();
            }
            else
            {
                this.__Finalize();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
