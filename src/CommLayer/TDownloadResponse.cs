/*
 * Result of a download. It passes the handle, invoke ID and commRef to its base and keeps the
 * one-byte final result, which FinalResult returns unchanged.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TDownloadResponse : CNotififier, IDisposable
    {
        /// <summary>
        /// Stored as received; its value is not checked here.
        /// </summary>
        protected byte _finalResult;

        public TDownloadResponse(uint handle, uint invokeId, uint commRef, byte finalResult) : base(handle, invokeId, commRef)
        {
            this._finalResult = finalResult;
        }

        private void Destroy()
        {
        }

        public byte FinalResult
        {
            get
            {
                return this._finalResult;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // A call with false skips Destroy, so only an explicit Dispose reaches it.
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
