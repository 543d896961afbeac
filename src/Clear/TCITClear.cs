/*
 * Builds a native callback block whose five function-pointer slots lead back into this class's
 * Handle methods. It turns each native callback into a CNotifier subclass and raises it through
 * MessageEvent. TClear registers the pointer from GetBase with the native clear interface and
 * unregisters it before disposing this object. The handlers catch every exception, so none goes
 * back into native code. ReleaseUnmanaged resets the slots, frees the GC root and deletes the
 * block, and after that GetBase throws InvalidPointer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using RENNELIX.Common;
using a;

namespace RENNELIX.Clear
{
    public partial class TCITClear : IDisposable
    {
        /// <summary>
        /// Creates the native clear callback object that the stack reports through: its slots call
        /// the Handle methods, and its GC root keeps their delegates.
        /// </summary>
        public unsafe TCITClear()
        {
            // The delegates bind this instance's virtual Handle methods, so native callbacks reach
            // a subclass's overrides.
            TClearDelegates delegates = new TClearDelegates();
            delegates.OnClearHSEDevice = new TClearDelegates.TOnClearHSEDeviceDelegate(HandleOnClearHSEDevice);
            delegates.OnClearPort = new TClearDelegates.TOnClearPortDelegate(HandleOnClearPort);
            delegates.OnClearH1Device = new TClearDelegates.TOnClearH1DeviceDelegate(HandleOnClearH1Device);
            delegates.OnClearError = new TClearDelegates.TOnClearErrorDelegate(HandleOnClearError);
            delegates.CLGetHandle = new TClearDelegates.TCLGetHandleDelegate(HandleCLGetHandle);
            // The block size and every offset below are multiples of Module1.PointerScale. The
            // GC-root offset used here must match the one ReleaseUnmanaged frees.
            _iblClearCBImpl = (TClearCBImpl*)Module1.@new((nuint)(32 * Module1.PointerScale));
            *(nint*)_iblClearCBImpl = 0;
            *(int*)((nint)_iblClearCBImpl + 4 * Module1.PointerScale) = 1;
            // GetFunctionPointerForDelegate does not keep a delegate alive, so the root is created
            // and set before any slot is filled.
            Module1.GcRootCreate((ClearDelegatesGcRoot*)((nint)_iblClearCBImpl + 8 * Module1.PointerScale));
            Module1.GcRootSet((ClearDelegatesGcRoot*)((nint)_iblClearCBImpl + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_iblClearCBImpl + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnClearHSEDevice);
            *(nint*)((nint)_iblClearCBImpl + 16 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnClearPort);
            *(nint*)((nint)_iblClearCBImpl + 20 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnClearH1Device);
            *(nint*)((nint)_iblClearCBImpl + 24 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnClearError);
            *(nint*)((nint)_iblClearCBImpl + 28 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.CLGetHandle);
        }

        public unsafe IBLBase* GetBase()
        {
            if (_iblClearCBImpl == null)
            {
                throw new TAPIException(TAPIError.InvalidPointer);
            }

            // Throws InvalidPointer once ReleaseUnmanaged has nulled the block. Otherwise
            // Module1.GetBase returns the IBLBase pointer that TClear gives to AddListener and
            // later to RemoveListener.
            return Module1.GetBase(_iblClearCBImpl);
        }

        /// <summary>
        /// The notification goes synchronously to every MessageEvent subscriber, on whichever
        /// thread called Notify; for the Handle methods that is the thread native code calls on.
        /// </summary>
        public void Notify(CNotifier n) { raise_MessageEvent(n); }

        public event TCITClearHandler MessageEvent
        {
            // Synchronized add and remove both lock this instance, so two concurrent subscriptions
            // cannot lose each other's Delegate.Combine result.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { this.OnMessageEvent = (TCITClearHandler)Delegate.Combine(this.OnMessageEvent, value); }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { this.OnMessageEvent = (TCITClearHandler)Delegate.Remove(this.OnMessageEvent, value); }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void raise_MessageEvent(CNotifier value0)
        {
            // Copying the handler to a local means that a remove which empties the list after the
            // null check cannot make Invoke run on null.
            TCITClearHandler temp = OnMessageEvent;
            if (temp != null) temp.Invoke(value0);
        }

        /// <summary>
        /// Any exception from building or raising the notification, including one thrown by a
        /// subscriber, is caught and dropped, so it never unwinds into the native caller.
        /// Subscribers after a throwing one are skipped.
        /// </summary>
        protected virtual void HandleOnClearHSEDevice(uint ulInvokeID)
        {
            TOnClearHSEDevice notification = null;

            try
            {
                notification = new TOnClearHSEDevice(ulInvokeID);
                this.Notify(notification);
            }
            catch (Exception)
            {
            }
        }

        protected virtual void HandleOnClearPort(uint ulInvokeID)
        {
            TOnClearPort notification = null;

            try
            {
                notification = new TOnClearPort(ulInvokeID);
                this.Notify(notification);
            }
            catch (Exception)
            {
            }
        }

        protected virtual void HandleOnClearH1Device(uint ulInvokeID)
        {
            TOnClearH1Device notification = null;

            try
            {
                notification = new TOnClearH1Device(ulInvokeID);
                this.Notify(notification);
            }
            catch (Exception)
            {
            }
        }

        protected unsafe virtual void HandleOnClearError(uint ulInvokeID, IBLFFErrorInfo* pErrorInfo)
        {
            TOnClearError notification = null;

            try
            {
                // TErrorInfo is built from pErrorInfo inside the callback. If that throws, it is
                // caught like any other exception and no notification is raised.
                notification = new TOnClearError(ulInvokeID, new TErrorInfo(pErrorInfo));
                this.Notify(notification);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes a handle of 0 through phCLHandle and returns 0. If the write throws, it returns
        /// 11 instead. No notification is raised.
        /// </summary>
        protected unsafe virtual uint HandleCLGetHandle(uint* phCLHandle)
        {
            uint result = 0;

            try
            {
                *phCLHandle = 0;
            }
            catch (Exception)
            {
                result = 11u;
            }

            return result;
        }

        private void DisposeManaged()
        {
            ReleaseUnmanaged();
        }

        /// <summary>
        /// Releases the native clear callback object once: clears its slots, frees its GC root and
        /// deletes it. A second call does nothing.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            if (_iblClearCBImpl != null)
            {
                // GcRootFree uses the same offset as GcRootCreate in the constructor. Nulling the
                // field afterwards makes GetBase throw InvalidPointer.
                Module1.Reset(_iblClearCBImpl);
                Module1.GcRootFree((ClearDelegatesGcRoot*)((nint)_iblClearCBImpl + 8 * Module1.PointerScale));
                Module1.delete(_iblClearCBImpl);
                _iblClearCBImpl = null;
            }
        }

        /// <summary>
        /// Both branches end in ReleaseUnmanaged. The MessageEvent subscriber list is left as it
        /// is.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeManaged();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private TCITClearHandler OnMessageEvent;
        private unsafe TClearCBImpl* _iblClearCBImpl;

    }
}
