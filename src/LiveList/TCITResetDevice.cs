/*
 * Receives the results of a device reset from the native stack and raises them as MessageEvent.
 * The constructor builds a native callback object holding function pointers to
 * HandleOnResetDeviceComplete and HandleOnResetDeviceError. TResetDevice hands this object's
 * GetBase() to the native reset interface as its listener, and disposes this object only after
 * removing it. Each handler wraps its arguments in a CNotififier-derived reply and raises it
 * synchronously on the native thread.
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
    /// Holder rooted in the native object; it keeps both delegates alive while their function
    /// pointers are in use.
    /// </summary>
    internal class TResetDeviceDelegates
    {
        /// <summary>
        /// Takes only plain values, so unlike the error delegate it needs no unsafe context.
        /// </summary>
        public delegate void TOnResetDeviceCompleteDelegate(UInt32 ulInvokeId, UInt16 unErrors);
        public TOnResetDeviceCompleteDelegate OnResetDeviceComplete = null;
        unsafe public delegate void TOnResetDeviceErrorDelegate(UInt32 ulInvokeId, IBLFFErrorInfo *pErrorInfo);
        public TOnResetDeviceErrorDelegate OnResetDeviceError = null;
    }
    /// <summary>
    /// Represents methods provided by the interface 'RENNELIX::IBLResetDeviceCallback'.
    /// </summary> 
    public partial class TCITResetDevice : IDisposable
    {
        #region Private member variables

        TResetDeviceHandler _Event = null;
        unsafe TResetDeviceCallback *_iblResetDeviceCb;
        #endregion

        /// <summary>
        /// Creates the native reset device callback object that the stack reports through: its
        /// slots call the Handle methods, and its GC root keeps their delegates.
        /// </summary>
        unsafe public TCITResetDevice()
        {
            TResetDeviceDelegates delegates = new TResetDeviceDelegates();
            delegates.OnResetDeviceComplete = new TResetDeviceDelegates.TOnResetDeviceCompleteDelegate(HandleOnResetDeviceComplete);
            delegates.OnResetDeviceError = new TResetDeviceDelegates.TOnResetDeviceErrorDelegate(HandleOnResetDeviceError);
            // Allocates 20 PointerScale units; the fields below sit at 0, 4, 8, 12 and 16 units,
            // with the complete and error function pointers in the last two.
            _iblResetDeviceCb = (TResetDeviceCallback*)Module1.@new((nuint)(20 * Module1.PointerScale));
            *(nint*)_iblResetDeviceCb = 0;
            *(int*)((nint)_iblResetDeviceCb + 4 * Module1.PointerScale) = 1;
            // The root is created empty and then set to the delegates holder before either
            // function pointer is written.
            Module1.GcRootCreate((ResetDeviceDelegatesGcRoot*)((nint)_iblResetDeviceCb + 8 * Module1.PointerScale));
            Module1.GcRootSet((ResetDeviceDelegatesGcRoot*)((nint)_iblResetDeviceCb + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_iblResetDeviceCb + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnResetDeviceComplete);
            *(nint*)((nint)_iblResetDeviceCb + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnResetDeviceError);
        }

        unsafe public IBLBase *GetBase()
        {
            if (_iblResetDeviceCb == null) throw new TAPIException(TAPIError.InvalidPointer);

            IBLBase *ret = Module1.GetBase(_iblResetDeviceCb);
            return ret;
        }

        /// <summary>
        /// Public entry to the event; any reply derived from CNotififier can be raised through it.
        /// </summary>
        public void Notify(CNotififier r)
        {
            raise_MessageEvent(r);
        }

        #region Events

        public event TResetDeviceHandler MessageEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _Event = (TResetDeviceHandler)Delegate.Combine(_Event, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _Event = (TResetDeviceHandler)Delegate.Remove(_Event, value); }
        }

        protected void raise_MessageEvent(CNotififier value0)
        {
            // Local copy, so a concurrent remove cannot null the handler between the check and the
            // call.
            TResetDeviceHandler eventHandler = null;
            eventHandler = this._Event;
            if (eventHandler != null)
                eventHandler(value0);
        }

        protected virtual void HandleOnResetDeviceComplete(UInt32 ulInvokeId, UInt16 unErrors)
        {
            TResetDeviceCompleteResponse csObj = null;

            try
            {
                csObj = new TResetDeviceCompleteResponse(ulInvokeId, unErrors);
                this.Notify(csObj);
            }
            // we catch all exceptions because in case we want to notify the error, this function will be called from
            // we do not want to have CIT crashing.
            catch (Exception)
            {
            }
        }

        unsafe protected virtual void HandleOnResetDeviceError(UInt32 ulInvokeId, IBLFFErrorInfo *pErrorInfo)
        {
            TErrorInfo errorInfo = null;
            TResetDeviceErrorResponse csObj = null;

            try
            {
                // The four error values are copied out of the native error info into a
                // TErrorResponse, so the event carries no native pointer;
                // TResetDeviceErrorResponse.ErrorInfo rebuilds a TErrorInfo from them.
                errorInfo = new TErrorInfo(pErrorInfo);
                csObj = new TResetDeviceErrorResponse(ulInvokeId, new TErrorResponse(errorInfo.ErrorClass, errorInfo.ErrorCode, errorInfo.AdditionalCode, errorInfo.AdditionalDescription));
                this.Notify(csObj);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both branches do the same, so the native object is freed on either path.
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
        /// Releases the native reset device callback object once: clears its slots, frees its GC
        /// root and deletes it. A second call does nothing.
        /// </summary>
        unsafe private void DisposeOwn()
        {
            if (_iblResetDeviceCb != null)
            {
                // Slots are cleared first, then the root inside the block is freed before the
                // block itself is deleted. Nulling the field makes a second call and GetBase treat
                // the object as gone.
                Module1.Reset(_iblResetDeviceCb);
                Module1.GcRootFree((ResetDeviceDelegatesGcRoot*)((nint)_iblResetDeviceCb + 8 * Module1.PointerScale));
                Module1.delete(_iblResetDeviceCb);
                _iblResetDeviceCb = null;
            }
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
