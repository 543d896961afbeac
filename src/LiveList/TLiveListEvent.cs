/*
 * Base of the live list reply types. It stores the invoke ID that ties a reply to its request and
 * supplies the dispose pattern that derived replies override.
 */
using System;
using libde4fffdlnagdll;
using RENNELIX.Common;

namespace RENNELIX.LiveList
{
    public class TLiveListEvent : IDisposable
    { 
        protected uint _invokeId;

        public TLiveListEvent(uint invokeId)
        {
            _invokeId = invokeId;    
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
                DisposeOwn();
        }

        private void DisposeOwn()
        {
        }

        /// <summary>
        /// Always true in this class; it is virtual so a derived reply can judge its own invoke ID.
        /// </summary>
        public virtual Boolean IsInvokeIdValid()
        {
            Boolean ret = true;
            return ret;
        }

        public uint InvokeID
        {
            get
            {
                uint ret = _invokeId;
                return ret;
            }
        } // End InvokeID

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
