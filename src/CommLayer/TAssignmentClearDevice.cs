/*
 * Result notification carrying only the handle and invoke ID it hands to its CNotififier base.
 * Disposing with true calls Destroy, and a call with false does nothing.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TAssignmentClearDevice : CNotififier, IDisposable
    {
        public TAssignmentClearDevice(uint handle, uint invokeId) : base(handle, invokeId)
        {
        }

        private void Destroy()
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Once the object is disposed, no finalizer needs to run for it.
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
