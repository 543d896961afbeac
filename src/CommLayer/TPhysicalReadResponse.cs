/*
 * Result of a physical read. The handle, invoke ID and commRef go to the base, and the read data
 * is held as a TDataBuffer reference that Data returns unchanged.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TPhysicalReadResponse : CNotififier, IDisposable
    {
        protected TDataBuffer _data;

        public TPhysicalReadResponse(uint handle, uint invokeId, uint commRef, TDataBuffer data) : base(handle, invokeId, commRef)
        {
            // The reference is stored as passed, so a null buffer stays null and Data returns it.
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
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
