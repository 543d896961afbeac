/*
 * One entry of an identify result. It holds a linkId, a nodeId and a version alongside the handle
 * and invoke ID it hands to its base, and all of them are fixed after construction and exposed
 * read-only.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.CommLayer
{
    using RENNELIX.Common;

    public class TIdentifyResponseEntry : CNotififier, IDisposable
    {
        protected byte _nodeId;
        protected byte _version;
        protected ushort _linkId;

        /// <summary>
        /// The parameters come in the order linkId, nodeId, version; none of the values is checked.
        /// </summary>
        public TIdentifyResponseEntry(uint handle, uint invokeId, ushort linkId, byte nodeId, byte version) : base(handle, invokeId)
        {
            this._linkId = linkId;
            this._nodeId = nodeId;
            this._version = version;
        }

        private void Destroy()
        {
        }

        public ushort LinkId
        {
            get
            {
                return this._linkId;
            }
        }

        public byte NodeId
        {
            get
            {
                return this._nodeId;
            }
        }

        public byte Version
        {
            get
            {
                return this._version;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only a call with true reaches Destroy. TIdentifyResponse never disposes its entries,
            // so they are disposed only if whoever holds them calls Dispose.
            if (disposing)
            {
                this.Destroy();
            }
        }
    }
}
