/*
 * Keeps a fixed set of VCR limits: the maximum and permanent entry counts and the maximum numbers
 * of client, server, publisher, subscriber, source and sink VCRs. They are set once in the
 * constructor and exposed through read-only properties. The dispose pattern is present but has no
 * native resource behind it, so disposing only runs an empty step and suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using RENNELIX.LibraryManager;

namespace RENNELIX.LibraryManager
{
    public class TCFFVCRCharacteristics : IDisposable
    {
        protected UInt32 _ulMaxEntries;
        protected UInt32 _ulNumPermanentEntries;
        protected UInt32 _ulMaxNumberOfClientVcrs;
        protected UInt32 _ulMaxNumberOfServerVcrs;
        protected UInt32 _ulMaxNumberOfPublisherVcrs;
        protected UInt32 _ulMaxNumberOfSubscriberVcrs;
        protected UInt32 _ulMaxNumberOfSourceVcrs;
        protected UInt32 _ulMaxNumberOfSinkVcrs;

        /// <summary>
        /// Each argument is stored as given, in the same order as the fields; no value is checked
        /// or compared with another.
        /// </summary>
        public TCFFVCRCharacteristics(UInt32 ulMaxEntries, UInt32 ulNumPermanentEntries, UInt32 ulMaxNumberOfClientVcrs, UInt32 ulMaxNumberOfServerVcrs, UInt32 ulMaxNumberOfPublisherVcrs, UInt32 ulMaxNumberOfSubscriberVcrs, UInt32 ulMaxNumberOfSourceVcrs, UInt32 ulMaxNumberOfSinkVcrs)
        {
            this._ulMaxEntries = ulMaxEntries;
            this._ulNumPermanentEntries = ulNumPermanentEntries;
            this._ulMaxNumberOfClientVcrs = ulMaxNumberOfClientVcrs;
            this._ulMaxNumberOfServerVcrs = ulMaxNumberOfServerVcrs;
            this._ulMaxNumberOfPublisherVcrs = ulMaxNumberOfPublisherVcrs;
            this._ulMaxNumberOfSubscriberVcrs = ulMaxNumberOfSubscriberVcrs;
            this._ulMaxNumberOfSourceVcrs = ulMaxNumberOfSourceVcrs;
            this._ulMaxNumberOfSinkVcrs = ulMaxNumberOfSinkVcrs;
        }
        /// <summary>
        /// Has nothing to release; it is only the step that Dispose(true) calls.
        /// </summary>
        private void __Dispose()
        {
        }
        public UInt32 ulMaxEntries
        {
            get { return this._ulMaxEntries; }
        }
        public UInt32 ulNumPermanentEntries
        {
            get { return this._ulNumPermanentEntries; }
        }

        public UInt32 ulMaxNumberOfClientVcrs
        {
            get { return this._ulMaxNumberOfClientVcrs; }
        }
        public UInt32 ulMaxNumberOfServerVcrs
        {
            get { return this._ulMaxNumberOfServerVcrs; }
        }
        public UInt32 ulMaxNumberOfPublisherVcrs
        {
            get { return this._ulMaxNumberOfPublisherVcrs; }
        }

        public UInt32 ulMaxNumberOfSubscriberVcrs
        {
            get { return this._ulMaxNumberOfSubscriberVcrs; }
        }
        public UInt32 ulMaxNumberOfSourceVcrs
        {
            get { return this._ulMaxNumberOfSourceVcrs; }
        }
        public UInt32 ulMaxNumberOfSinkVcrs
        {
            get { return this._ulMaxNumberOfSinkVcrs; }
        }

        /// <summary>
        /// With disposing false nothing runs at all, since only plain integers are held.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.__Dispose();
            }
        }

        /// <summary>
        /// Runs the disposing path, then keeps the GC from finalizing this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
