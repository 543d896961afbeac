/*
 * Base for the alarm notification objects. It keeps the handle and ID it is built with behind two
 * read-only properties, and it follows the dispose pattern so that subclasses can chain their own
 * Dispose(bool) overrides onto it.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.Alarms
{
    using RENNELIX.Common;

    public class CNotififier : IDisposable
    {
        private uint _hCLHandle;
        private uint _ulID;

        public CNotififier(uint hCLHandle, uint ulID)
        {
            this._hCLHandle = hCLHandle;
            this._ulID = ulID;
        }

        private void Destroy()
        {
        }

        public uint hCLHandle
        {
            get
            {
                return this._hCLHandle;
            }
        }

        public uint ulID
        {
            get
            {
                return this._ulID;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only a call with disposing true reaches Destroy; a call with false does nothing here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
