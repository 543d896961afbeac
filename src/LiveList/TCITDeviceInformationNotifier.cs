using System;
using System.Collections.Generic;

using libde4fffdlnagdll;
using System.Runtime.CompilerServices;
using a;

namespace RENNELIX.LiveList
{
    /// <summary>
    /// Delegate shape matching the native device information callback; the pointer arguments are
    /// only valid during the call.
    /// </summary>
    internal class TDeviceInformationDelegates
    {
        unsafe public delegate void TOnDeviceInformationDelegate(UInt32 ulInvokeId, UInt32 iidAddressSpec, IBLBase *pIAddress, UInt32 iid, IBLBase *pDeviceInformationResponse, UInt32 ulStatus);
        public TOnDeviceInformationDelegate OnDeviceInformation = null;
    }

    public partial class TCITDeviceInformationNotifier : IDisposable
    {
        #region Private member variables

        TDeviceInformationNotificationHandler _deviceInformationNotificationEvent = null;
        unsafe TDeviceInformationCallback *_iblDeviceInformationCb;
        #endregion// Private member variables

        #region Events

        /// <summary>
        /// Synchronized accessors keep concurrent subscribe and unsubscribe from losing handlers.
        /// </summary>
        public event TDeviceInformationNotificationHandler DeviceInformationNotificationEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _deviceInformationNotificationEvent = (TDeviceInformationNotificationHandler)Delegate.Combine(_deviceInformationNotificationEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _deviceInformationNotificationEvent = (TDeviceInformationNotificationHandler)Delegate.Remove(_deviceInformationNotificationEvent, value); }
        }
        protected void raise_DeviceInformationNotificationEvent(TLiveListEvent value0)
        {
            TDeviceInformationNotificationHandler eventHandler = null;
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null test and the call cannot cause a null call.
            eventHandler = this._deviceInformationNotificationEvent;
            if (eventHandler != null)
                eventHandler(value0);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both paths run the same cleanup, so the native callback is released whether disposal
        /// comes from Dispose or from the finalizer.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                DisposeOwn();
            }
            else
            {
                DisposeOwn();
            }
        }

        /// <summary>
        /// Releases the native device information callback object once: clears its slots,
        /// frees its GC root and deletes it. A second call does nothing.
        /// </summary>
        unsafe private void DisposeOwn()
        {
            if (_iblDeviceInformationCb != null)
            {
                Module1.Reset(_iblDeviceInformationCb);
                Module1.GcRootFree((ha*)((nint)_iblDeviceInformationCb + 8 * Module1.PointerScale));
                Module1.delete(_iblDeviceInformationCb);
                _iblDeviceInformationCb = null;
            }
        }

        /// <summary>
        /// Throws InvalidPointer while no native callback object is attached.
        /// </summary>
        unsafe public IBLBase *GetBase()
        {
            if (_iblDeviceInformationCb == null) throw new TAPIException(TAPIError.InvalidPointer);

            IBLBase *ret = Module1.GetBase(_iblDeviceInformationCb);
            return ret;
        }

        public void Notify(TLiveListEvent notification)
        {
            raise_DeviceInformationNotificationEvent(notification);
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }


}
