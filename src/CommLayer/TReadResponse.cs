/*
 * Read result that keeps the handle, invoke ID and commRef in its base and the returned data as a
 * TDataBuffer reference exposed through Data.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TReadResponse : CNotififier, IDisposable
    {
        protected TDataBuffer _data;

        public TReadResponse(uint handle, uint invokeId, uint commRef, TDataBuffer data) : base(handle, invokeId, commRef)
        {
            // Stored without a null check; Data returns the same buffer instance the caller
            // passed.
            this._data = data;
        }

        private void Destroy()
        {
        }

        public TDataBuffer Data
        {
            get
            {
                return this._data;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Disposing does not dispose the data buffer.
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
