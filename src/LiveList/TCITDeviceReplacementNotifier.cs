/*
 * Receives device replacement replies from the native stack and raises them as
 * DeviceReplacementNotificationEvent. The constructor builds a native callback object holding
 * function pointers to HandleOnReplacementDevices and HandleOnDeviceReplaceable, and roots their
 * delegate holder, so GetBase() can be given to native code. The first handler turns an enumerator
 * of addresses into a TGetReplacementDevicesResponse. The second turns a replaceability answer
 * into a TIsDeviceReplaceableResponse. Both pass the reply through Notify synchronously and
 * swallow any exception, and after Dispose frees the native object, GetBase throws InvalidPointer.
 */
using System;
using System.Collections.Generic;

using libde4fffdlnagdll;
using RENNELIX.Common;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using a;

namespace RENNELIX.LiveList
{
    /// <summary>
    /// Represents methods provided by the interface 'RENNELIX::IBLDeviceReplacementCallback'.
    /// </summary> 
    internal class TDeviceReplacementDelegates
    {
        /// <summary>
        /// Receives the enumerator of replacement addresses for one invoke ID.
        /// </summary>
        unsafe public delegate void TOnReplacementDevicesDelegate(UInt32 ulInvokeId, IBLEnumerator *pEnum);
        public TOnReplacementDevicesDelegate OnReplacementDevices = null;
        /// <summary>
        /// Both delegate signatures must match what the native slots call, since their function
        /// pointers are taken from these delegates.
        /// </summary>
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

        /// <summary>
        /// Creates the native device replacement callback object that the stack reports through:
        /// its slots call the Handle methods, and its GC root keeps their delegates.
        /// </summary>
        unsafe public TCITDeviceReplacementNotifier()
        {
            TDeviceReplacementDelegates delegates = new TDeviceReplacementDelegates();
            delegates.OnReplacementDevices = new TDeviceReplacementDelegates.TOnReplacementDevicesDelegate(HandleOnReplacementDevices);
            delegates.OnDeviceReplaceable = new TDeviceReplacementDelegates.TOnDeviceReplaceableDelegate(HandleOnDeviceReplaceable);
            // Allocates 20 PointerScale units with fields at 0, 4, 8, 12 and 16 units:
            // OnReplacementDevices is written at 12 and OnDeviceReplaceable at 16.
            _iblDeviceReplacementCb = (TDeviceReplacementCallback*)Module1.@new((nuint)(20 * Module1.PointerScale));
            *(nint*)_iblDeviceReplacementCb = 0;
            *(int*)((nint)_iblDeviceReplacementCb + 4 * Module1.PointerScale) = 1;
            // Rooting comes before the pointers are written, because the delegates must stay alive
            // for as long as native code can call through them.
            Module1.GcRootCreate((DeviceReplacementDelegatesGcRoot*)((nint)_iblDeviceReplacementCb + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_iblDeviceReplacementCb + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnReplacementDevices);
            *(nint*)((nint)_iblDeviceReplacementCb + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnDeviceReplaceable);
        }

        #region Events

        public event TDeviceReplacementNotificationHandler DeviceReplacementNotificationEvent
        {
            // Synchronized accessors lock the instance, so concurrent subscriptions do not
            // overwrite each other.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _deviceReplacementNotificationEvent = (TDeviceReplacementNotificationHandler)Delegate.Combine(_deviceReplacementNotificationEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _deviceReplacementNotificationEvent = (TDeviceReplacementNotificationHandler)Delegate.Remove(_deviceReplacementNotificationEvent, value); }
        }

        protected void raise_DeviceReplacementNotificationEvent(TLiveListEvent value0)
        {
            TDeviceReplacementNotificationHandler eventHandler = null;
            // Local copy, so a concurrent remove cannot null the handler between the check and the
            // call.
            eventHandler = this._deviceReplacementNotificationEvent;
            if (eventHandler != null)
                eventHandler(value0);
        }

        /// <summary>
        /// Runs on the native callback thread: the enumerator's addresses become the list of
        /// replacement devices. Any exception, including one thrown by a subscriber, is swallowed.
        /// </summary>
        unsafe protected virtual void HandleOnReplacementDevices(UInt32 ulInvokeId, IBLEnumerator *pEnum)
        {
            TGetReplacementDevicesResponse csObj = null;

            try
            {
                // ToList calls the delegate once per enumerator item, reading each item as an
                // address interface and converting it with TCLAddressSpec.FromNative.
                List<TCLAddressSpec> addressList = TNativeEnumerator.ToList<TCLAddressSpec>(pEnum, delegate(IntPtr pAddress)
                {
                    return TCLAddressSpec.FromNative((IBLBase *)pAddress);
                });
                csObj = new TGetReplacementDevicesResponse(ulInvokeId, addressList);
                // Subscribers run on this native thread; an exception from them or from the
                // conversion ends in the empty catch.
                this.Notify(csObj);
            }
            catch (Exception)
            {
            }
        }

        unsafe protected virtual void HandleOnDeviceReplaceable(UInt32 ulInvokeId, LL_DEVICE_REPLACEABLE deviceReplaceable, UInt32 iidAddressSpec, IBLBase *pIAddress)
        {
            TIsDeviceReplaceableResponse csObj = null;

            try
            {
                // The native replaceability value is converted to DeviceReplaceable by its number.
                csObj = new TIsDeviceReplaceableResponse(ulInvokeId, (DeviceReplaceable)deviceReplaceable, TCLAddressSpec.FromNative(pIAddress));
                this.Notify(csObj);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both branches call DisposeOwn, so either path frees the native object.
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
                // Slots are cleared first. The root lives inside the block, so it is freed before
                // the block is deleted, and the field is nulled last.
                Module1.Reset(_iblDeviceReplacementCb);
                Module1.GcRootFree((DeviceReplacementDelegatesGcRoot*)((nint)_iblDeviceReplacementCb + 8 * Module1.PointerScale));
                Module1.delete(_iblDeviceReplacementCb);
                _iblDeviceReplacementCb = null;
            }
        }

        /// <summary>
        /// Throws InvalidPointer once disposed, so unregistering from a native interface has to
        /// happen before Dispose.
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
