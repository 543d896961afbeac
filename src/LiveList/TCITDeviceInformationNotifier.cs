/*
 * Receives device information replies from the native stack and turns them into managed events.
 * The constructor builds a native callback object through Module1, stores a function pointer to
 * HandleOnDeviceInformation in it and roots the delegate holder, so GetBase() can be handed to
 * native code. Each callback reads the reply into a TDeviceInformationResponse and passes it
 * through Notify to the subscribers of DeviceInformationNotificationEvent, on the calling thread.
 * After Dispose frees the native object, GetBase throws InvalidPointer, so native code has to stop
 * using the object first.
 */
using System;
using System.Collections.Generic;

using libde4fffdlnagdll;
using RENNELIX.Common;
using RENNELIX.LibraryManager;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using a;

namespace RENNELIX.LiveList
{
    /// <summary>
    /// Holds the delegate whose function pointer goes into the native object; the GC root keeps
    /// this holder, and so the delegate, alive while that pointer is in use.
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

        /// <summary>
        /// Creates the native device information callback object that the stack reports through:
        /// its slot calls HandleOnDeviceInformation, and its GC root keeps the delegate.
        /// </summary>
        unsafe public TCITDeviceInformationNotifier()
        {
            TDeviceInformationDelegates delegates = new TDeviceInformationDelegates();
            delegates.OnDeviceInformation = new TDeviceInformationDelegates.TOnDeviceInformationDelegate(HandleOnDeviceInformation);
            // Allocates 16 PointerScale units; the fields written below sit at offsets 0, 4, 8 and
            // 12 units, with the function pointer last.
            _iblDeviceInformationCb = (TDeviceInformationCallback*)Module1.@new((nuint)(16 * Module1.PointerScale));
            *(nint*)_iblDeviceInformationCb = 0;
            *(int*)((nint)_iblDeviceInformationCb + 4 * Module1.PointerScale) = 1;
            // The root is set before the function pointer is published, because a delegate
            // collected while native code still holds its pointer would leave the slot pointing at
            // nothing.
            Module1.GcRootCreate((DeviceInformationDelegatesGcRoot*)((nint)_iblDeviceInformationCb + 8 * Module1.PointerScale), delegates);
            *(nint*)((nint)_iblDeviceInformationCb + 12 * Module1.PointerScale) = Marshal.GetFunctionPointerForDelegate(delegates.OnDeviceInformation);
        }

        #region Events

        public event TDeviceInformationNotificationHandler DeviceInformationNotificationEvent
        {
            // Synchronized locks the instance for add and remove, so concurrent subscriptions do
            // not lose each other's handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _deviceInformationNotificationEvent = (TDeviceInformationNotificationHandler)Delegate.Combine(_deviceInformationNotificationEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _deviceInformationNotificationEvent = (TDeviceInformationNotificationHandler)Delegate.Remove(_deviceInformationNotificationEvent, value); }
        }
        protected void raise_DeviceInformationNotificationEvent(TLiveListEvent value0)
        {
            // Copies the field first, so a concurrent remove cannot leave it null between the
            // check and the call.
            TDeviceInformationNotificationHandler eventHandler = null;
            eventHandler = this._deviceInformationNotificationEvent;
            if (eventHandler != null)
                eventHandler(value0);
        }

        /// <summary>
        /// Runs on the native callback thread: reads the device information response (its
        /// information bytes, the device identification and its errors as FMS error descriptions)
        /// and the address. Any exception, including one thrown by a subscriber, is swallowed.
        /// </summary>
        unsafe protected virtual void HandleOnDeviceInformation(UInt32 ulInvokeId, UInt32 iidAddressSpec, IBLBase *pIAddress, UInt32 iid, IBLBase *pDeviceInformationResponse, UInt32 ulStatus)
        {
            TDeviceInformationResponse csObj = null;
            IBLDeviceInformationResponse *response = (IBLDeviceInformationResponse *)pDeviceInformationResponse;
            IBLEnumerator *pErrors = null;

            try
            {
                // Each value starts at 0, and 0 is what gets reported for any getter that does not
                // write its output.
                Byte providedInformation = 0;
                Byte capabilityLevel = 0;
                Byte compatibilityRevision = 0;
                response->GetProvidedInformation(&providedInformation);
                response->GetCapabilityLevel(&capabilityLevel);
                response->GetCompatibilityRevision(&compatibilityRevision);
                UInt32 manufacturerId = 0;
                UInt16 deviceType = 0;
                Byte deviceRevision = 0;
                Byte ddRevision = 0;
                response->GetManufacturerId(&manufacturerId);
                response->GetDeviceType(&deviceType);
                response->GetDeviceRevision(&deviceRevision);
                response->GetDdRevision(&ddRevision);
                response->GetErrors(&pErrors);
                // TNativeEnumerator.ToList calls the delegate once per enumerator item; each item
                // is read as an FF error info and wrapped with its additional description as text.
                List<TErrorDescription> errors = TNativeEnumerator.ToList<TErrorDescription>(pErrors, delegate(IntPtr pError)
                {
                    TErrorInfo errorInfo = new TErrorInfo((IBLFFErrorInfo *)pError);
                    return new TErrorDescription(errorInfo.AdditionalDescription, true, errorInfo);
                });
                // The identification uses the four-argument constructor, so its IsCFFRevAvailable
                // is false; CompatibilityRevision is kept separately on the response.
                csObj = new TDeviceInformationResponse(ulInvokeId, providedInformation, capabilityLevel, compatibilityRevision, errors, new TDeviceIdentification(manufacturerId, deviceType, deviceRevision, ddRevision), TCLAddressSpec.FromNative(pIAddress), ulStatus);
                // Subscribers run synchronously here, so an exception they throw ends in the empty
                // catch below and the native caller never sees it.
                this.Notify(csObj);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs after ToList has walked the enumerator, and only when GetErrors set it, so
                // a failure before that call releases nothing.
                if (pErrors != null)
                    ((IBLBase *)pErrors)->Release();
            }
        }

        #endregion

        #region Methods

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
                // The order matters: the slots are cleared first, the root lives inside the block
                // so it is freed before the block is deleted, and the field is nulled last so that
                // GetBase throws afterwards.
                Module1.Reset(_iblDeviceInformationCb);
                Module1.GcRootFree((DeviceInformationDelegatesGcRoot*)((nint)_iblDeviceInformationCb + 8 * Module1.PointerScale));
                Module1.delete(_iblDeviceInformationCb);
                _iblDeviceInformationCb = null;
            }
        }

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
