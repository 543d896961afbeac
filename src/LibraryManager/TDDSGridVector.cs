/*
 * Owns one reference to a native DDS vector and gives it back through the dispose pattern. Both
 * disposing paths end in __Finalize, and __Dispose adds nothing of its own.
 */
using System;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager;

namespace RENNELIX.LibraryManager
{
    public partial class TDDSGridVector : IDisposable
    {
        /// <summary>
        /// Null once released; it is cast to IBLBase only to call Release.
        /// </summary>
        protected unsafe IBLDDSVector* _iblddsVector;
        private void __Dispose()
        {
            this.__Finalize();
        }

        /// <summary>
        /// Releases the native vector once; later calls do nothing.
        /// </summary>
        private unsafe void __Finalize()
        {
            if (this._iblddsVector != null)
            {
                ((IBLBase*)this._iblddsVector)->Release();
                this._iblddsVector = null;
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
