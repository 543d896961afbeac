/*
 * Result that pairs two TCLAddressSpec values with a ushort status. The handle and invoke ID go to
 * the base, and the status and both addresses are stored and returned as given.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TRedundantDevicesResponse : CNotififier, IDisposable
    {
        protected TCLAddressSpec _address1;
        protected TCLAddressSpec _address2;
        protected ushort _status;

        /// <summary>
        /// There is no commRef here, unlike most responses. The two addresses are kept in the order
        /// passed, so Address1 and Address2 follow the caller's ordering.
        /// </summary>
        public TRedundantDevicesResponse(uint handle, uint invokeId, ushort status, TCLAddressSpec address1, TCLAddressSpec address2) : base(handle, invokeId)
        {
            this._status = status;
            this._address1 = address1;
            this._address2 = address2;
        }

        private void Destroy()
        {
        }

        public ushort status
        {
            get
            {
                return this._status;
            }
        }

        public TCLAddressSpec Address1
        {
            get
            {
                return this._address1;
            }
        }

        public TCLAddressSpec Address2
        {
            get
            {
                return this._address2;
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
                // Only the disposing path calls Destroy.
                this.Destroy();
            }
        }
    }

}
