/*
 * Write result that carries nothing beyond the handle, invoke ID and commRef it passes to its
 * base.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TWriteResponse : CNotififier, IDisposable
    {
        public TWriteResponse(uint handle, uint invokeId, uint commRef) : base(handle, invokeId, commRef)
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
            // A call with false does nothing; Dispose() runs Destroy and then suppresses
            // finalization.
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
