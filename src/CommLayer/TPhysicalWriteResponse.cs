/*
 * Result of a physical write that carries no data of its own, only the handle, invoke ID and
 * commRef it passes to its base.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TPhysicalWriteResponse : CNotififier, IDisposable
    {
        public TPhysicalWriteResponse(uint handle, uint invokeId, uint commRef) : base(handle, invokeId, commRef)
        {
        }

        private void Destroy()
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Disposing with true calls Destroy; a call with false does nothing.
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
