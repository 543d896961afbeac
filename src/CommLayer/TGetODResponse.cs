/*
 * Result of a GetOD request. The handle, invoke ID and commRef go to the base, and a more-follows
 * flag, an ODCount byte and a data buffer are stored and returned as received.
 */
namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TGetODResponse : CNotififier, IDisposable
    {
        protected TDataBuffer _data;
        protected bool _moreFollows;
        protected byte _odCount;

        public TGetODResponse(uint handle, uint invokeId, uint commRef, [MarshalAs(UnmanagedType.U1)] bool moreFollows, byte odCount, TDataBuffer data) : base(handle, invokeId, commRef)
        {
            this._moreFollows = moreFollows;
            this._odCount = odCount;
            this._data = data;
        }

        private void Destroy()
        {
        }

        public bool MoreFollows
        {
            // The getter's return value is marshalled as a one-byte boolean, matching the
            // constructor parameter. This matters only when the member is called across interop.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._moreFollows;
            }
        }

        public byte ODCount
        {
            get
            {
                return this._odCount;
            }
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
            // Only the disposing path calls Destroy.
            if (disposing)
            {
                this.Destroy();
            }
        }
    }

}
