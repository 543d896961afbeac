/*
 * Status result. The handle, invoke ID and commRef go to the base, and the logical and physical
 * status bytes plus a detail buffer are stored and returned unchanged.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TFMSStatusResponse : CNotififier, IDisposable
    {
        protected TDataBuffer _detail;
        protected byte _logicalStatus;
        protected byte _physicalStatus;

        public TFMSStatusResponse(uint handle, uint invokeId, uint commRef, byte logicalStatus, byte physicalStatus, TDataBuffer detail) : base(handle, invokeId, commRef)
        {
            this._logicalStatus = logicalStatus;
            this._physicalStatus = physicalStatus;
            // The buffer reference is assigned as passed, so Detail returns the same instance the
            // caller gave, null included.
            this._detail = detail;
        }

        private void Destroy()
        {
        }

        public byte LogicalStatus
        {
            get
            {
                return this._logicalStatus;
            }
        }

        public byte PhysicalStatus
        {
            get
            {
                return this._physicalStatus;
            }
        }

        public TDataBuffer Detail
        {
            get
            {
                return this._detail;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Destroy runs only when disposing is true, and it leaves the detail buffer alone.
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
