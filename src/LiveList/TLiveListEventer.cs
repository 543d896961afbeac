using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RENNELIX.LiveList
{
    public partial class TLiveListEventer : IDisposable
    {
        /// <summary>
        /// Throws InvalidPointer when the native observer is missing or already released.
        /// </summary>
        public unsafe IBLBase* GetBase()
        {
            if (_observer == null)
            {
                throw new TAPIException(TAPIError.InvalidPointer);
            }

            IBLBase* result2 = Module1.GetBase(_observer);
            return result2;
        }

        /// <summary>
        /// Called from native code; subscriber exceptions are swallowed so none crosses into the
        /// native stack.
        /// </summary>
        protected virtual void HandleOnUpdateLinkUnpollRangeComplete(uint ulInvokeID)
        {
            TUpdateLinkPollRangeResponse response = null;

            try
            {
                response = null;
                response = new TUpdateLinkPollRangeResponse(ulInvokeID);
                this.Notify(response);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Wraps one response in a one-item list so completions and live-list changes share the
        /// same event signature.
        /// </summary>
        protected void Notify(TUpdateLinkPollRangeResponse response)
        {
            List<CNotififier> nominated = null;
            nominated = null;
            nominated = new List<CNotififier>();
            nominated.Add(response);
            raise_LiveListChangedEvent(nominated);
        }

        protected void Notify(List<CNotififier> list)
        {
            raise_LiveListChangedEvent(list);
        }

        /// <summary>
        /// The accessors lock the instance so concurrent subscribe and unsubscribe do not lose
        /// handlers.
        /// </summary>
        public event TLiveListEventHandler LiveListChangedEvent
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { this._liveListChangedEvent = (TLiveListEventHandler)Delegate.Combine(this._liveListChangedEvent, value); }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { this._liveListChangedEvent = (TLiveListEventHandler)Delegate.Remove(this._liveListChangedEvent, value); }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_LiveListChangedEvent(List<CNotififier> value0)
        {
            // Local copy keeps the null check and the call on the same delegate even if it is
            // removed meanwhile.
            TLiveListEventHandler temp = _liveListChangedEvent;
            if (temp != null) temp.Invoke(value0);
        }

        /// <summary>
        /// Both paths only release the native observer; no disposed flag is kept.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeManaged();
            }
            else
            {
                cta();
            }
        }

        private void DisposeManaged()
        {
            cta();
        }

        /// <summary>
        /// Drops this notifier's reference to the native observer once; the last reference clears
        /// its slots, frees its GC root and deletes it. A second call does nothing.
        /// </summary>
        private unsafe void cta()
        {
            if (_observer != null)
            {
                Module1.Release(_observer);
                _observer = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private TLiveListEventHandler _liveListChangedEvent;
        private unsafe TLiveListObserver* _observer;
    }
}
