using System;
using System.Collections.Generic;

using libde4fffdlnagdll;
using System.Runtime.CompilerServices;
using a;

namespace RENNELIX.LiveList
{
    /// <summary>
    /// Represents methods provided by the interface 'RENNELIX::IBLDeviceReplacementCallback'.
    /// </summary> 
    internal class TDeviceReplacementDelegates
    {
        /// <summary>
        /// Both delegates match the native replacement callback; the enumerator and address
        /// pointers are only valid during the call.
        /// </summary>
        unsafe public delegate void TOnReplacementDevicesDelegate(UInt32 ulInvokeId, IBLEnumerator *pEnum);
        public TOnReplacementDevicesDelegate OnReplacementDevices = null;
        unsafe public delegate void TOnDeviceReplaceableDelegate(UInt32 ulInvokeId, LL_DEVICE_REPLACEABLE deviceReplaceable, UInt32 iidAddressSpec, IBLBase *pIAddress);
        public TOnDeviceReplaceableDelegate OnDeviceReplaceable = null;
    }

    public partial class TCITDeviceReplacementNotifier : IDisposable
    {
        #region Private member variables

        TDeviceReplacementNotificationHandler _deviceReplacementNotificationEvent = null;
        unsafe TDeviceReplacementCallback *_iblDeviceReplacementCb;
        Boolean _disposed = false;
        #endregion// Private member variables

        #region Events

        /// <summary>
        /// Synchronized accessors keep concurrent subscribe and unsubscribe from losing handlers.
        /// </summary>
        public event TDeviceReplacementNotificationHandler DeviceReplacementNotificationEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _deviceReplacementNotificationEvent = (TDeviceReplacementNotificationHandler)Delegate.Combine(_deviceReplacementNotificationEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _deviceReplacementNotificationEvent = (TDeviceReplacementNotificationHandler)Delegate.Remove(_deviceReplacementNotificationEvent, value); }
        }

        protected void raise_DeviceReplacementNotificationEvent(TLiveListEvent value0)
        {
            TDeviceReplacementNotificationHandler eventHandler = null;
            // The handler is copied to a local so a concurrent unsubscribe cannot null it between
            // the test and the call.
            eventHandler = this._deviceReplacementNotificationEvent;
            if (eventHandler != null)
                eventHandler(value0);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Same cleanup on both paths, so the native callback is released even when only the
        /// finalizer runs.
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
        /// Releases the native device replacement callback object once: clears its slots,
        /// frees its GC root and deletes it. A second call does nothing.
        /// </summary>
        unsafe private void DisposeOwn()
        {
            if (_iblDeviceReplacementCb != null)
            {
                Module1.Reset(_iblDeviceReplacementCb);
                Module1.GcRootFree((hu*)((nint)_iblDeviceReplacementCb + 8 * Module1.PointerScale));
                Module1.delete(_iblDeviceReplacementCb);
                _iblDeviceReplacementCb = null;
            }
        }

        /// <summary>
        /// Throws InvalidPointer while no native callback object is attached.
        /// </summary>
        unsafe public IBLBase *GetBase()
        {
            if (_iblDeviceReplacementCb == null) throw new TAPIException(TAPIError.InvalidPointer);

            IBLBase *ret = Module1.GetBase(_iblDeviceReplacementCb);
            return ret;
        }

        public void Notify(TLiveListEvent message)
        {
            raise_DeviceReplacementNotificationEvent(message);
        }
        
        private void CheckDisposed()
        {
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
