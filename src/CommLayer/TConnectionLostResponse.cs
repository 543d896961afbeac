/*
 * Read-only result for a lost connection. The handle, invoke ID and commRef go to the CNotififier
 * base, while the abort detail text, abort identifier and reason code are kept here and returned
 * exactly as given.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TConnectionLostResponse : CNotififier, IDisposable
    {
        /// <summary>
        /// These fields are protected, so a subclass can set them directly, and the get-only
        /// properties then report whatever it stored.
        /// </summary>
        protected string _abortDetail;
        protected byte _abortIdentifier;
        protected byte _reasonCode;

        public TConnectionLostResponse(uint handle, uint invokeId, uint commRef, string abortDetail, byte abortIdentifier, byte reasonCode) : base(handle, invokeId, commRef)
        {
            this._abortDetail = abortDetail;
            this._abortIdentifier = abortIdentifier;
            this._reasonCode = reasonCode;
        }

        private void Destroy()
        {
        }

        public string AbortDetail
        {
            get
            {
                return this._abortDetail;
            }
        }

        public byte AbortIdentifier
        {
            get
            {
                return this._abortIdentifier;
            }
        }

        public byte ReasonCode
        {
            get
            {
                return this._reasonCode;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path does anything, and all it does is call Destroy; a call with
            // false is a no-op.
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
